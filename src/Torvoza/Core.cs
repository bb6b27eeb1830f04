// Torvoza client core: the signed-in user and the client-side cache of server settings.
using System.Collections.Generic;
using Torvoza.Common;
using Torvoza.Fgs.Agent;

namespace Torvoza.Core
{
    public static class GlobalObject
    {
        public static string UserID { get; set; }
    }

    public static class CacheManager
    {
        private static int _MaxSizeCount;
        private static readonly Dictionary<string, string[]> _SizeLists = new Dictionary<string, string[]>();

        /// <summary>
        /// Number of size columns S1..Sn, a server setting read once.
        /// </summary>
        public static int MaxSizeCount
        {
            get
            {
                if (_MaxSizeCount == 0) _MaxSizeCount = ConvertService.ConvertToInt(Generic.GetOption("MaxSizeCount"));
                return _MaxSizeCount;
            }
        }

        public static string GetOption(string optionName)
        {
            return Generic.GetOption(optionName);
        }

        public static string[] GetGoodsSizeList(string sizeClass)
        {
            string[] sizeList;
            if (!_SizeLists.TryGetValue(sizeClass, out sizeList))
            {
                sizeList = Goods.GetSizeClassList(sizeClass);
                _SizeLists[sizeClass] = sizeList;
            }
            return sizeList;
        }
    }
}
