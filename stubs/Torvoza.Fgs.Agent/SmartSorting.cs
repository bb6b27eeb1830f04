// Stand-in for the ERP's application server (the agent classes normally call it): credit figures, saved
// allocation bills and drafts of the allocation screen, kept in the DataStore.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Torvoza.Fgs.Agent
{
    public static class SmartSorting
    {
        private static readonly string[] DraftTables = { "SmartSorting", "SmartSortingOptions", "SmartSortingFilter", "SmartSortingDetail" };

        public static DataSet GetCreditInformationByBatch(DataSet customers)
        {
            return DataStore.InSet(CreditTable(DataStore.Open(), DataStore.Column(customers, "Customer_ID").Distinct()));
        }

        public static DataSet GetCreditInformation(string customerID)
        {
            return DataStore.InSet(CreditTable(DataStore.Open(), new[] { customerID }));
        }

        public static DataSet GetCreditInformationForMultipleCustomer(DataSet customers)
        {
            DataStore store = DataStore.Open();
            DataTable result = store.NewTable("CreditDetail", "Customer_ID,Abbrev,PreviousStockAmount:decimal,CurrentHappentAmount:decimal,"
                + "CurrentBackAmount:decimal,AllCustomerAccount:decimal,BackForWayAmount:decimal,CurrentSortingQt:int,CurrentSortingAmount:decimal,"
                + "BackGoodsOccQt:int,BackGoodsOccAmount:decimal,CurDepositAmount:decimal,OccDepositAmount:decimal,CreditAmount:decimal,"
                + "DepositBalanceAmount:decimal,CreditBalanceAmount:decimal,OutAmountJzb:decimal");
            foreach (string customerID in DataStore.Column(customers, "Customer_ID").Distinct())
            {
                DataRow customer = store.Find("Customer", "Customer_ID", customerID);
                List<DataRow> sorted = store.Rows("SortingDetail", "Customer_ID", customerID).ToList();
                decimal receivable = DataStore.Receivable(customer);
                decimal amount = sorted.Sum(detail => DataStore.Dec(detail["Amount"]));
                DataRow row = DataStore.Append(result, customer);
                row["AllCustomerAccount"] = receivable;
                row["CurrentSortingQt"] = sorted.Sum(detail => DataStore.Int(detail["Quantity"]));
                row["CurrentSortingAmount"] = amount;
                row["CurDepositAmount"] = amount * DataStore.Dec(customer["DepositRate"]);
                row["CreditBalanceAmount"] = DataStore.Dec(customer["CreditAmount"]) - receivable;
            }
            return DataStore.InSet(result);
        }

        // data.Tables[0]: grid rows with Goods_No, ColorID, Long, OrderID, S1..Sn; Tables[1]: the accounting rows.
        public static void Save(string warehouseNo, DateTime sortingDate, DataSet data, string userID, string manualID, string remark)
        {
            DataStore store = DataStore.Open();
            SaveBill(store, warehouseNo, sortingDate, data.Tables[0], data.Tables[1], userID, manualID, remark);
        }

        // data.Tables[0]: horizontal grid rows (FieldName, one column per order of orders.Tables[0]); Tables[1]: accounting.
        public static void SaveForCustomerHorizontal(string warehouseNo, DateTime sortingDate, DataSet orders, DataSet data,
            string userID, string manualID, string remark)
        {
            DataStore store = DataStore.Open();
            DataTable lines = store.Pivot(data.Tables[0], DataStore.Column(orders, "OrderID"));
            SaveBill(store, warehouseNo, sortingDate, lines, data.Tables[1], userID, manualID, remark);
        }

        public static void DeleteByID(string smartSortingID)
        {
            DataStore store = DataStore.Open();
            foreach (string table in DraftTables) store.Remove(store.Rows(table, "SmartSortingID", smartSortingID));
            store.Save();
        }

        // "" gives the empty draft tables to fill; an unknown id gives null.
        public static DataSet SelectSmartSortingByID(string smartSortingID)
        {
            DataStore store = DataStore.Open();
            if (smartSortingID != "" && store.Find("SmartSorting", "SmartSortingID", smartSortingID) == null) return null;
            return DataStore.InSet(DraftTables.Select(table => store.Copy(table, store.Rows(table, "SmartSortingID", smartSortingID))).ToArray());
        }

        private static DataTable CreditTable(DataStore store, IEnumerable<string> customerIDs)
        {
            DataTable credit = store.NewTable("CreditInformation", "Customer_ID,ItemName,ItemValue:decimal");
            foreach (string customerID in customerIDs)
            {
                DataRow customer = store.Find("Customer", "Customer_ID", customerID);
                decimal limit = DataStore.Dec(customer["CreditAmount"]);
                decimal receivable = DataStore.Receivable(customer);
                credit.Rows.Add(customerID, "信用额度", limit);
                credit.Rows.Add(customerID, "累计应收", receivable);
                credit.Rows.Add(customerID, "出货订金代付比例", customer["DepositRate"]);
                credit.Rows.Add(customerID, "本次配货", 0m);
                credit.Rows.Add(customerID, "订金代付", 0m);
                credit.Rows.Add(customerID, "可用信用", limit - receivable);
            }
            return credit;
        }

        // Stores a new bill: one detail per order line with a quantity, priced and tied to its quota by the order.
        private static void SaveBill(DataStore store, string warehouseNo, DateTime sortingDate, DataTable lines, DataTable accounting,
            string userID, string manualID, string remark)
        {
            string sortingID = store.NewId("Sorting", "SortingID", "PH");
            store.Data.Tables["Sorting"].Rows.Add(sortingID, warehouseNo, sortingDate, userID, manualID, remark, DateTime.Now);
            foreach (DataRow line in lines.Rows)
            {
                int quantity = store.Sum(new[] { line }).Sum();
                if (quantity == 0) continue;
                string orderID = DataStore.Str(line, "OrderID");
                DataRow order = store.Find("Orders", "OrderID", orderID);
                decimal unitPrice = DataStore.Dec(store.FindLine(orderID, line)["UnitPrice"]);
                DataRow detail = store.AddRow("SortingDetail", line);
                detail["SortingID"] = sortingID;
                detail["Customer_ID"] = order["Customer_ID"];
                detail["AssignScalarID"] = order["AssignScalarID"];
                detail["UnitPrice"] = unitPrice;
                detail["Quantity"] = quantity;
                detail["Amount"] = quantity * unitPrice;
            }
            foreach (DataRow row in accounting.Rows) store.AddRow("SortingAccounting", row)["SortingID"] = sortingID;
            store.Save();
        }
    }
}
