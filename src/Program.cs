using System;
using System.Configuration;
using System.Windows.Forms;
using Torvoza.Core;

namespace Torvoza.Eip
{
    internal static class Program
    {
        [STAThread]
        private static void Main()
        {
            Application.EnableVisualStyles();
            // Stand-in for the ERP's sign-in: the signed-in user comes from the UserID setting.
            GlobalObject.UserID = ConfigurationManager.AppSettings["UserID"];
            Application.Run(new SmartSortingByAssignScalarForm());
        }
    }
}
