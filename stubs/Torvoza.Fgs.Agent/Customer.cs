// Stand-in for the ERP's application server (the agent classes normally call it): stores, the store picker's
// list and the stores' account figures at allocation time, answered from the DataStore.
using System;
using System.Data;
using System.Linq;

namespace Torvoza.Fgs.Agent
{
    public static class Customer
    {
        internal const string AccountingColumns =
            "Customer_ID,OrderID,BillType,Warehouse_No,Type,CreditAmount:decimal,AllCustomerAccount:decimal,DepositRate:decimal";

        public static string GetCustomerMathod(string customerID)
        {
            return DataStore.Open().Value("Customer", "Method", "Customer_ID", customerID);
        }

        // With a filter (AssignScalarID, CustomerAssignScalarMode): the stores under that quota in that mode,
        // and every store under no quota at all.
        public static DataTable SelectCustomerList(DataSet appendFilter)
        {
            DataStore store = DataStore.Open();
            DataTable result = store.NewTable("Customer", "Customer_ID,Abbrev,Customer_Na");
            foreach (DataRow customer in store.Rows("Customer"))
            {
                string customerID = DataStore.Str(customer, "Customer_ID");
                if (appendFilter == null || store.Find("AssignScalarCustomer", "Customer_ID", customerID) == null
                    || store.Find("AssignScalarCustomer", "Customer_ID", customerID,
                        "AssignScalarID", Convert.ToString(DataStore.FilterValues(appendFilter, "AssignScalarID").First()),
                        "Mode", Convert.ToString(DataStore.FilterValues(appendFilter, "CustomerAssignScalarMode").First())) != null)
                {
                    DataStore.Append(result, customer);
                }
            }
            return result;
        }

        public static DataTable GetAccountingDataByBatch(string billType, string warehouseNo, DataTable customerOrder, string orderType)
        {
            DataStore store = DataStore.Open();
            DataTable result = store.NewTable("AccountingData", AccountingColumns);
            foreach (DataRow row in customerOrder.Rows)
            {
                DataRow customer = store.Find("Customer", "Customer_ID", DataStore.Str(row, "Customer_ID"));
                result.Rows.Add(customer["Customer_ID"], row["OrderID"], billType, warehouseNo, orderType,
                    customer["CreditAmount"], DataStore.Receivable(customer), customer["DepositRate"]);
            }
            return result;
        }
    }
}
