// Stand-in for the ERP's application server (the agent classes normally call it): goods, size classes and
// goods pictures, answered from the DataStore.
using System;
using System.Data;
using System.IO;
using System.Linq;

namespace Torvoza.Fgs.Agent
{
    public static class Goods
    {
        public static string[] GetGoodsSizeList(string goodsNo)
        {
            return DataStore.Open().GoodsSizeNames(goodsNo);
        }

        public static string[] GetSizeClassList(string sizeClass)
        {
            return DataStore.Open().SizeNames(sizeClass);
        }

        public static DataTable FindGoods(string text)
        {
            DataStore store = DataStore.Open();
            DataTable result = store.NewTable("Goods", "Goods_No,Goods_Name,Size_Class,DpPrice:decimal");
            foreach (DataRow goods in store.Rows("Goods").Where(row => Contains(row, "Goods_No", text) || Contains(row, "Goods_Name", text)))
            {
                DataStore.Append(result, goods);
            }
            return result;
        }

        private static bool Contains(DataRow row, string column, string text)
        {
            return DataStore.Str(row, column).IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0;
        }
    }

    public static class GoodsPicture
    {
        public class PictureData
        {
            public string Url { get; set; }
        }

        // The picture of the goods in that colour, else the goods' picture for any colour (ColorID "").
        public static PictureData GetGoodsPictureData(string goodsNo, string colorID, bool flag)
        {
            DataStore store = DataStore.Open();
            DataRow picture = store.Find("GoodsPicture", "Goods_No", goodsNo, "ColorID", colorID)
                ?? store.Find("GoodsPicture", "Goods_No", goodsNo, "ColorID", "");
            if (picture == null) return null;
            return new PictureData { Url = new Uri(Path.Combine(DataStore.AgentDirectory, "pictures", DataStore.Str(picture, "Url"))).AbsoluteUri };
        }
    }
}
