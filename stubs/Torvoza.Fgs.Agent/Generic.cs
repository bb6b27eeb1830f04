// Stand-in for the ERP's application server (the agent classes normally call it): options, warehouses, user
// settings, dictionary tables and user rights, answered from the DataStore.
using System;
using System.Data;
using System.Linq;

namespace Torvoza.Fgs.Agent
{
    public static class Generic
    {
        public static DateTime GetServerDate()
        {
            return DateTime.Now;
        }

        public static DataSet SelectOutSettingData(string userID, string moduleName)
        {
            DataStore store = DataStore.Open();
            return DataStore.InSet(store.Copy("OutSetting",
                store.Rows("OutSetting", "UserNo", userID, "ModuleName", moduleName).OrderBy(row => DataStore.Int(row["OrdLst"]))));
        }

        // The rows replace every stored row of the users and modules they name.
        public static void SaveOutSettingData(DataSet data)
        {
            DataStore store = DataStore.Open();
            foreach (DataRow row in data.Tables[0].Rows)
            {
                store.Remove(store.Rows("OutSetting", "UserNo", DataStore.Str(row, "UserNo"), "ModuleName", DataStore.Str(row, "ModuleName")));
            }
            foreach (DataRow row in data.Tables[0].Rows) store.AddRow("OutSetting", row);
            store.Save();
        }

        public static DataTable SelectTableDataByID(string tableName, string id1, string id2, string id3)
        {
            DataStore store = DataStore.Open();
            string keyColumn = store.Data.Tables[tableName].Columns[0].ColumnName;
            return store.Copy(tableName, store.Rows(tableName).Where(row => id1 == "" || DataStore.Str(row, keyColumn) == id1));
        }

        public static string GetOption(string name)
        {
            return DataStore.Open().Value("SysOption", "Value", "Name", name);
        }

        public static DataTable SelectWarehouseList(string userID, bool onlyRight)
        {
            DataStore store = DataStore.Open();
            return store.Copy("Warehouse", store.Rows("Warehouse").Where(row =>
                !onlyRight || store.Find("UserWarehouse", "UserNo", userID, "Warehouse_No", DataStore.Str(row, "Warehouse_No")) != null));
        }

        public static string GetWarehouseOption(string optionName, string warehouseNo)
        {
            return DataStore.Open().Value("WarehouseOption", "Value", "Warehouse_No", warehouseNo, "Name", optionName);
        }
    }

    public static class Right
    {
        public static bool HasSuperPowerRight(string userID)
        {
            return HasRight(userID, "SuperPower");
        }

        public static bool IsHasOverCreditPower(string userID)
        {
            return HasRight(userID, "OverCreditPower");
        }

        private static bool HasRight(string userID, string column)
        {
            DataRow user = DataStore.Open().Find("Users", "UserNo", userID);
            return user != null && (bool)user[column];
        }
    }
}
