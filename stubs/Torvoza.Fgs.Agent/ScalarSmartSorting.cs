// Stand-in for the ERP's application server (the agent classes normally call it): order search, allocation
// detail and per-size figures of the allocation-by-quota screen, and its drafts, computed from the DataStore.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Torvoza.Fgs.Agent
{
    public static class ScalarSmartSorting
    {
        private const string PriceColumns = "DpPrice:decimal,Discount:decimal,BalancePrice:decimal,BalanceAmount:decimal";

        public static DataTable SelectAssignScalarList(string warehouseNo)
        {
            DataStore store = DataStore.Open();
            DataTable result = store.NewTable("AssignScalar", "AssignScalarID,Remark,Warehouse_No,Warehouse_Na");
            foreach (DataRow quota in store.Rows("AssignScalar", "Warehouse_No", warehouseNo))
            {
                DataStore.Append(result, quota)["Warehouse_Na"] = store.Value("Warehouse", "Warehouse_Na", "Warehouse_No", warehouseNo);
            }
            return result;
        }

        // Filter rows: __userno, IsEditRight, m_Customer_ID and m_Goods_No (lists), order_datebegin, order_dateend, Type, Warehouse_No.
        public static DataSet FindOrders(DataSet filter)
        {
            DataStore store = DataStore.Open();
            Func<string, object> value = name => DataStore.FilterValues(filter, name).FirstOrDefault();
            HashSet<string> customers = new HashSet<string>(DataStore.FilterValues(filter, "m_Customer_ID").Select(Convert.ToString));
            HashSet<string> goods = new HashSet<string>(DataStore.FilterValues(filter, "m_Goods_No").Select(Convert.ToString));
            DateTime begin = Convert.ToDateTime(value("order_datebegin")).Date;
            DateTime end = Convert.ToDateTime(value("order_dateend")).Date;
            string warehouseNo = Convert.ToString(value("Warehouse_No"));
            bool mayEdit = Convert.ToString(value("IsEditRight")) != "1"
                || store.Find("UserWarehouse", "UserNo", Convert.ToString(value("__userno")), "Warehouse_No", warehouseNo) != null;

            DataTable result = store.NewTable("Orders", "OrderID,Manual_ID,Customer_ID,Abbrev,Order_Date:DateTime,Type,OrderQuantity:int,"
                + "SortingQuantity:int,NoSortingQuantity:int,Operator,OperatorName,Remark,AssignScalarID,AssignScalarName");
            IEnumerable<DataRow> orders = store.Rows("Orders", "Type", Convert.ToString(value("Type")), "Warehouse_No", warehouseNo)
                .Where(order => mayEdit && customers.Contains(DataStore.Str(order, "Customer_ID"))
                    && ((DateTime)order["Order_Date"]).Date >= begin && ((DateTime)order["Order_Date"]).Date <= end);
            foreach (DataRow order in orders.OrderBy(order => DataStore.Str(order, "OrderID"), StringComparer.Ordinal))
            {
                string orderID = DataStore.Str(order, "OrderID");
                List<DataRow> lines = store.Rows("OrderDetail", "OrderID", orderID).Where(line => goods.Contains(DataStore.Str(line, "Goods_No"))).ToList();
                if (lines.Count == 0) continue;
                int ordered = lines.Sum(line => store.Ordered(orderID, line).Sum());
                int allocated = lines.Sum(line => store.Allocated(orderID, line).Sum());
                DataRow row = DataStore.Append(result, order);
                row["Abbrev"] = store.Value("Customer", "Abbrev", "Customer_ID", DataStore.Str(order, "Customer_ID"));
                row["OrderQuantity"] = ordered;
                row["SortingQuantity"] = allocated;
                row["NoSortingQuantity"] = ordered - allocated;
                row["OperatorName"] = store.Value("Users", "UserName", "UserNo", DataStore.Str(order, "Operator"));
                row["AssignScalarName"] = store.Value("AssignScalar", "Remark", "AssignScalarID", DataStore.Str(order, "AssignScalarID"));
            }
            return DataStore.InSet(result);
        }

        // One row per order line of the ticked orders and chosen goods, sizes to allocate starting at 0.
        public static DataSet SelectSortingData(DataSet orders, DataSet goods)
        {
            DataStore store = DataStore.Open();
            List<DataRow> lines = store.OrderLines(DataStore.Column(orders, "OrderID"), DataStore.Column(goods, "Goods_No"));
            DataTable sorting = store.NewTable("SortingData", "Goods_No,Goods_Name,ColorID,Color,Long,Customer_ID,Abbrev,OrderID,S*,"
                + "Quantity:int,DpPrice:decimal,Discount:decimal,UnitPrice:decimal,Amount:decimal,Size_Class,Definition1");
            foreach (DataRow line in lines)
            {
                DataRow row = DataStore.Append(sorting, line);
                store.Describe(row, line);
                row["Customer_ID"] = store.OrderCustomer(DataStore.Str(line, "OrderID"));
                row["Abbrev"] = store.Value("Customer", "Abbrev", "Customer_ID", DataStore.Str(row, "Customer_ID"));
                store.SetSizes(row, new int[store.SizeCount]);
                row["Quantity"] = 0;
                row["Amount"] = 0m;
            }
            return DataStore.InSet(sorting, CancelledSizes(store, lines));
        }

        // keys.Tables[0]: Goods_No, ColorID, Long, Customer_ID, OrderID; one row per distinct key and item.
        public static DataSet GetGoodsInformationBatchForCustomer(string warehouseNo, DataSet items, DataSet keys, string assignScalarID, string orderType)
        {
            DataStore store = DataStore.Open();
            DataTable result = store.NewTable("GoodsInformation", "ItemKey,ItemName,Goods_No,Goods_Name,ColorID,Color,Long,Customer_ID,OrderID,S*,"
                + "Quantity:int," + PriceColumns);
            foreach (DataRow key in keys.Tables[0].DefaultView.ToTable(true, "Goods_No", "ColorID", "Long", "Customer_ID", "OrderID").Rows)
            {
                string orderID = DataStore.Str(key, "OrderID");
                DataRow line = store.FindLine(orderID, key);
                foreach (DataRow item in items.Tables[0].Rows)
                {
                    int[] sizes = store.Figure(DataStore.Str(item, "ItemName"), warehouseNo, assignScalarID, DataStore.Str(key, "Customer_ID"), orderID, key);
                    DataRow row = DataStore.Append(result, key);
                    store.Describe(row, key);
                    row["ItemKey"] = item["ItemName"];
                    row["ItemName"] = item["ItemCaption"];
                    store.SetSizes(row, sizes);
                    SetPrices(row, line, sizes.Sum());
                }
            }
            return DataStore.InSet(result);
        }

        // One row per goods, colour, length and size of the lines, one int column per order (named by its OrderID).
        public static DataSet SelectSortingDataForCustomerHorizontal(string warehouseNo, DataSet orders, DataSet goods, string assignScalarID, string orderType)
        {
            DataStore store = DataStore.Open();
            List<string> orderIDs = DataStore.Column(orders, "OrderID").Distinct().ToList();
            List<DataRow> lines = store.OrderLines(orderIDs, DataStore.Column(goods, "Goods_No"));
            DataTable sorting = store.NewTable("SortingData", "Goods_No,Goods_Name,ColorID,Color,Long,Size,FieldName,Size_Class,Definition1,"
                + "UsableStockQuantity:int,SumAssignQuantity:int");
            store.AddColumns(sorting, string.Join(",", orderIDs.Select(orderID => orderID + ":int")));
            foreach (DataRow key in Keys(lines))
            {
                string[] sizes = store.GoodsSizeNames(DataStore.Str(key, "Goods_No"));
                int[] usable = assignScalarID != "" ? store.RemainScalar(assignScalarID, key) : store.FreeStock(warehouseNo, key);
                for (int i = 0; i < sizes.Length; i++)
                {
                    DataRow row = sorting.NewRow();
                    row["Goods_No"] = key["Goods_No"];
                    row["ColorID"] = key["ColorID"];
                    row["Long"] = key["Long"];
                    store.Describe(row, key);
                    row["Size"] = sizes[i];
                    row["FieldName"] = "S" + (i + 1);
                    row["UsableStockQuantity"] = usable[i];
                    row["SumAssignQuantity"] = 0;
                    foreach (string orderID in orderIDs) row[orderID] = 0;
                    sorting.Rows.Add(row);
                }
            }
            DataTable orderCustomer = store.NewTable("OrderCustomer", "OrderID,Customer_ID,Abbrev");
            foreach (string orderID in orderIDs)
            {
                string customerID = store.OrderCustomer(orderID);
                orderCustomer.Rows.Add(orderID, customerID, store.Value("Customer", "Abbrev", "Customer_ID", customerID));
            }
            return DataStore.InSet(sorting, orderCustomer, CancelledSizes(store, lines));
        }

        // sortingKeys.Tables[0]: Goods_No, ColorID, Long, Size; one row per distinct key and item, one decimal column per order.
        public static DataSet GetGoodsInformationBatchForCustomerHorizontal(DataSet items, DataSet orders, DataSet sortingKeys,
            string warehouseNo, string assignScalarID, string orderType)
        {
            DataStore store = DataStore.Open();
            List<string> orderIDs = DataStore.Column(orders, "OrderID").Distinct().ToList();
            DataTable result = store.NewTable("GoodsInformation", "ItemKey,ItemName,Goods_No,Goods_Name,ColorID,Color,Long,Size");
            store.AddColumns(result, string.Join(",", orderIDs.Select(orderID => orderID + ":decimal").Concat(new[] { "Quantity:int", PriceColumns })));
            foreach (DataRow key in sortingKeys.Tables[0].DefaultView.ToTable(true, "Goods_No", "ColorID", "Long", "Size").Rows)
            {
                int index = int.Parse(store.FieldName(DataStore.Str(key, "Goods_No"), DataStore.Str(key, "Size")).Substring(1)) - 1;
                foreach (DataRow item in items.Tables[0].Rows)
                {
                    string itemKey = DataStore.Str(item, "ItemName");
                    bool isPrice = itemKey == "DpPrice" || itemKey == "Discount" || itemKey == "BalancePrice";
                    DataRow row = DataStore.Append(result, key);
                    store.Describe(row, key);
                    row["ItemKey"] = itemKey;
                    row["ItemName"] = item["ItemCaption"];
                    int quantity = 0;
                    decimal amount = 0;
                    DataRow firstLine = null;
                    foreach (string orderID in orderIDs)
                    {
                        DataRow line = store.FindLine(orderID, key);
                        row[orderID] = 0;
                        if (line == null) continue;
                        firstLine = firstLine ?? line;
                        if (isPrice)
                        {
                            row[orderID] = line[itemKey == "BalancePrice" ? "UnitPrice" : itemKey];
                            continue;
                        }
                        int figure = store.Figure(itemKey, warehouseNo, assignScalarID, store.OrderCustomer(orderID), orderID, key)[index];
                        row[orderID] = figure;
                        quantity += figure;
                        amount += figure * DataStore.Dec(line["UnitPrice"]);
                    }
                    SetPrices(row, firstLine, quantity);
                    row["BalanceAmount"] = amount;
                }
            }
            return DataStore.InSet(result);
        }

        public static string SaveSmartSorting(DataSet draft)
        {
            return SaveDraft(DataStore.Open(), draft, draft.Tables["SmartSortingDetail"]);
        }

        // The draft's detail is the horizontal grid table; it is stored per order line, as SaveSmartSorting stores it.
        public static string SaveSmartSortingForCustomerHorizontal(DataSet draft, DataSet orderCustomer)
        {
            DataStore store = DataStore.Open();
            return SaveDraft(store, draft, store.Pivot(draft.Tables["SmartSortingDetail"], DataStore.Column(orderCustomer, "OrderID")));
        }

        public static DataSet SelectSmartSortingList(string userID)
        {
            DataStore store = DataStore.Open();
            DataTable result = store.NewTable("SmartSortingList", "SmartSortingID,Manual_ID,BillDate:DateTime,OrderBeginDate:DateTime,"
                + "OrderEndDate:DateTime,Warehouse_No,Warehouse_Na,Remark,Input_Time:DateTime,Operator,UserName,Type");
            foreach (DataRow draft in store.Rows("SmartSorting", "Operator", userID))
            {
                DataRow row = DataStore.Append(result, draft);
                row["Warehouse_Na"] = store.Value("Warehouse", "Warehouse_Na", "Warehouse_No", DataStore.Str(draft, "Warehouse_No"));
                row["UserName"] = store.Value("Users", "UserName", "UserNo", userID);
            }
            return DataStore.InSet(result);
        }

        private static string SaveDraft(DataStore store, DataSet draft, DataTable detail)
        {
            string id = store.NewId("SmartSorting", "SmartSortingID", "LS");
            DataRow header = store.AddRow("SmartSorting", draft.Tables["SmartSorting"].Rows[0]);
            header["SmartSortingID"] = id;
            header["Input_Time"] = DateTime.Now;
            foreach (string table in new[] { "SmartSortingOptions", "SmartSortingFilter" })
            {
                foreach (DataRow row in draft.Tables[table].Rows) store.AddRow(table, row)["SmartSortingID"] = id;
            }
            foreach (DataRow row in detail.Rows)
            {
                if (store.Sum(new[] { row }).Any(quantity => quantity != 0)) store.AddRow("SmartSortingDetail", row)["SmartSortingID"] = id;
            }
            store.Save();
            return id;
        }

        private static IEnumerable<DataRow> Keys(IEnumerable<DataRow> lines)
        {
            return lines.GroupBy(line => DataStore.Str(line, "Goods_No") + "|" + DataStore.Str(line, "ColorID") + "|" + DataStore.Str(line, "Long"))
                .Select(group => group.First());
        }

        private static void SetPrices(DataRow row, DataRow line, int quantity)
        {
            row["Quantity"] = quantity;
            row["DpPrice"] = line["DpPrice"];
            row["Discount"] = line["Discount"];
            row["BalancePrice"] = line["UnitPrice"];
            row["BalanceAmount"] = quantity * DataStore.Dec(line["UnitPrice"]);
        }

        // The sizes cancelled for those order lines, or null when there are none.
        private static DataTable CancelledSizes(DataStore store, IEnumerable<DataRow> lines)
        {
            DataTable cancelled = store.NewTable("GoodsSizeCancelDetail", "OrderID,Customer_ID,Goods_No,ColorID,Long,FieldName");
            foreach (DataRow line in lines)
            {
                string orderID = DataStore.Str(line, "OrderID");
                foreach (DataRow cancel in store.LineRows("OrderSizeCancel", line, "OrderID", orderID))
                {
                    DataStore.Append(cancelled, cancel)["Customer_ID"] = store.OrderCustomer(orderID);
                }
            }
            return cancelled.Rows.Count == 0 ? null : cancelled;
        }
    }
}
