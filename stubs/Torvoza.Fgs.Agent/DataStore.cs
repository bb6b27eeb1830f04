// Stand-in for the ERP's application server (the agent classes normally call it): its data store, a DataSet
// read afresh from the working XML file by every call and written back by the calls that change it.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.IO;
using System.Linq;
using System.Xml;

namespace Torvoza.Fgs.Agent
{
    internal class DataStore
    {
        private static readonly object FileLock = new object();
        private static readonly Dictionary<string, Type> ColumnTypes = new Dictionary<string, Type>
        {
            { "int", typeof(int) }, { "decimal", typeof(decimal) }, { "DateTime", typeof(DateTime) }, { "bool", typeof(bool) }
        };

        private DataStore(int sizeCount)
        {
            SizeCount = sizeCount;
            Data = new DataSet("FgsData");
            AddTable("SysOption", "Name,Value");
            AddTable("Users", "UserNo,UserName,SuperPower:bool,OverCreditPower:bool");
            AddTable("UserWarehouse", "UserNo,Warehouse_No");
            AddTable("Warehouse", "Warehouse_No,Warehouse_Na");
            AddTable("WarehouseOption", "Warehouse_No,Name,Value");
            AddTable("SizeClass", "Size_Class,OrdLst:int,Size");
            AddTable("Goods", "Goods_No,Goods_Name,Size_Class,Definition1,DpPrice:decimal");
            AddTable("GoodsColor", "Goods_No,ColorID,Color");
            AddTable("GoodsPicture", "Goods_No,ColorID,Url");
            AddTable("dictBoxDetail", "BoxType,S*");
            AddTable("Customer", "Customer_ID,Abbrev,Customer_Na,Method,CreditAmount:decimal,PreviousStockAmount:decimal,"
                + "CurrentHappentAmount:decimal,CurrentBackAmount:decimal,BackForWayAmount:decimal,DepositRate:decimal,BackGoodsOccQt:int,"
                + "BackGoodsOccAmount:decimal,OccDepositAmount:decimal,DepositBalanceAmount:decimal,OutAmountJzb:decimal");
            AddTable("AssignScalar", "AssignScalarID,Remark,Warehouse_No");
            AddTable("AssignScalarCustomer", "AssignScalarID,Customer_ID,Mode");
            AddTable("AssignScalarDetail", "AssignScalarID,Goods_No,ColorID,Long,S*");
            AddTable("Orders", "OrderID,Manual_ID,Customer_ID,Order_Date:DateTime,Type,Warehouse_No,Operator,Remark,AssignScalarID");
            AddTable("OrderDetail", "OrderID,Goods_No,ColorID,Long,S*,DpPrice:decimal,Discount:decimal,UnitPrice:decimal");
            AddTable("OrderSizeCancel", "OrderID,Goods_No,ColorID,Long,FieldName");
            AddTable("Stock", "Warehouse_No,Goods_No,ColorID,Long,S*");
            AddTable("GoodsInfo", "Customer_ID,Goods_No,ColorID,Long,ItemKey,S*");
            AddTable("Occupy", "CurrentID,Kind,Warehouse_No,AssignScalarID,Goods_No,ColorID,Long,FieldName,Quantity:int,UserNo");
            AddTable("Sorting", "SortingID,Warehouse_No,BillDate:DateTime,Operator,Manual_ID,Remark,Input_Time:DateTime");
            AddTable("SortingDetail", "SortingID,OrderID,Customer_ID,Goods_No,ColorID,Long,AssignScalarID,S*,UnitPrice:decimal,Quantity:int,Amount:decimal");
            AddTable("SortingAccounting", "SortingID," + Customer.AccountingColumns);
            AddTable("SmartSorting", "SmartSortingID,Warehouse_No,BillDate:DateTime,Manual_ID,Remark,OrderBeginDate:DateTime,"
                + "OrderEndDate:DateTime,Type,Operator,Input_Time:DateTime");
            AddTable("SmartSortingOptions", "SmartSortingID,Name,Data");
            AddTable("SmartSortingFilter", "SmartSortingID,FieldName,Data");
            AddTable("SmartSortingDetail", "SmartSortingID,Goods_No,ColorID,Long,Customer_ID,OrderID,S*");
            AddTable("OutSetting", "UserNo,ModuleName,Caption,OrdLst:int");
        }

        public DataSet Data { get; private set; }

        public int SizeCount { get; private set; }

        public static string AgentDirectory
        {
            // CodeBase, not Location: a test runner may run a shadow copy that has no seed data beside it.
            get { return Path.GetDirectoryName(new Uri(typeof(DataStore).Assembly.CodeBase).LocalPath); }
        }

        private static string FilePath
        {
            get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ConfigurationManager.AppSettings["FgsDataFile"] ?? "FgsData.xml"); }
        }

        public static DataStore Open()
        {
            lock (FileLock)
            {
                if (!File.Exists(FilePath)) File.Copy(Path.Combine(AgentDirectory, "SeedData.xml"), FilePath);
                XmlDocument document = new XmlDocument();
                document.Load(FilePath);
                DataStore store = new DataStore(int.Parse(document.SelectSingleNode("//SysOption[@Name='MaxSizeCount']/@Value").Value));
                store.Data.ReadXml(new XmlNodeReader(document), XmlReadMode.IgnoreSchema);
                store.FillDefaults();
                return store;
            }
        }

        public void Save()
        {
            lock (FileLock)
            {
                Data.WriteXml(FilePath);
            }
        }

        private void AddTable(string name, string columns)
        {
            DataTable table = AddColumns(new DataTable(name), columns);
            // One attribute per value keeps a row on one line; the defaults stand for left-out values.
            foreach (DataColumn column in table.Columns)
            {
                column.ColumnMapping = MappingType.Attribute;
                if (column.DataType == typeof(string)) column.DefaultValue = "";
                else if (column.DataType != typeof(DateTime)) column.DefaultValue = Convert.ChangeType(0, column.DataType);
            }
            Data.Tables.Add(table);
        }

        // ReadXml leaves the values of missing attributes null; they get the column's default ("" or 0).
        private void FillDefaults()
        {
            foreach (DataTable table in Data.Tables)
            {
                foreach (DataRow row in table.Rows)
                {
                    foreach (DataColumn column in table.Columns)
                    {
                        if (row.IsNull(column) && column.DefaultValue != DBNull.Value) row[column] = column.DefaultValue;
                    }
                }
            }
        }

        public DataTable NewTable(string name, string columns)
        {
            return AddColumns(new DataTable(name), columns);
        }

        // Columns are "Name" (string) or "Name:type" (int, decimal, DateTime, bool); "S*" stands for the int size columns S1..Sn.
        public DataTable AddColumns(DataTable table, string columns)
        {
            string sizes = string.Join(",", Enumerable.Range(1, SizeCount).Select(i => "S" + i + ":int"));
            foreach (string column in columns.Replace("S*", sizes).Split(','))
            {
                string[] parts = column.Split(':');
                DataColumn added = table.Columns.Add(parts[0], parts.Length == 1 ? typeof(string) : ColumnTypes[parts[1]]);
                if (added.DataType == typeof(DateTime)) added.DateTimeMode = DataSetDateTime.Unspecified;
            }
            return table;
        }

        public static DataSet InSet(params DataTable[] tables)
        {
            DataSet set = new DataSet();
            foreach (DataTable table in tables.Where(table => table != null)) set.Tables.Add(table);
            return set;
        }

        public static string Str(DataRow row, string column)
        {
            return Convert.ToString(row[column]);
        }

        public static int Int(object value)
        {
            return value is DBNull ? 0 : Convert.ToInt32(value);
        }

        public static decimal Dec(object value)
        {
            return value is DBNull ? 0 : Convert.ToDecimal(value);
        }

        public static IEnumerable<string> Column(DataSet data, string column)
        {
            return data.Tables[0].AsEnumerable().Select(row => Str(row, column));
        }

        // The values of one name in a client filter table (Name/Value rows; a list has one row per value).
        public static IEnumerable<object> FilterValues(DataSet filter, string name)
        {
            return filter.Tables[0].AsEnumerable().Where(row => Str(row, "Name") == name).Select(row => row["Value"]);
        }

        // Copies the values of the columns that both rows have.
        public static void Fill(DataRow target, DataRow source)
        {
            foreach (DataColumn column in source.Table.Columns)
            {
                if (target.Table.Columns.Contains(column.ColumnName)) target[column.ColumnName] = source[column];
            }
        }

        public static DataRow Append(DataTable table, DataRow source)
        {
            DataRow row = table.NewRow();
            Fill(row, source);
            table.Rows.Add(row);
            return row;
        }

        public static decimal Receivable(DataRow customer)
        {
            return Dec(customer["PreviousStockAmount"]) + Dec(customer["CurrentHappentAmount"]) - Dec(customer["CurrentBackAmount"]);
        }

        // Rows whose columns equal the given values, e.g. Rows("Stock", "Warehouse_No", "W01", "Goods_No", "G001").
        public IEnumerable<DataRow> Rows(string table, params string[] pairs)
        {
            return Data.Tables[table].AsEnumerable().Where(row =>
            {
                for (int i = 0; i < pairs.Length; i += 2)
                {
                    if (Str(row, pairs[i]) != pairs[i + 1]) return false;
                }
                return true;
            });
        }

        public DataRow Find(string table, params string[] pairs)
        {
            return Rows(table, pairs).FirstOrDefault();
        }

        public string Value(string table, string column, params string[] pairs)
        {
            DataRow row = Find(table, pairs);
            return row == null ? "" : Str(row, column);
        }

        // Rows of the same goods, colour and length as key.
        public IEnumerable<DataRow> LineRows(string table, DataRow key, params string[] pairs)
        {
            return Rows(table, pairs.Concat(new[] { "Goods_No", Str(key, "Goods_No"), "ColorID", Str(key, "ColorID"), "Long", Str(key, "Long") }).ToArray());
        }

        public DataRow FindLine(string orderID, DataRow key)
        {
            return LineRows("OrderDetail", key, "OrderID", orderID).FirstOrDefault();
        }

        public DataTable Copy(string table, IEnumerable<DataRow> rows)
        {
            DataTable copy = Data.Tables[table].Clone();
            foreach (DataRow row in rows) copy.ImportRow(row);
            return copy;
        }

        public DataRow AddRow(string table, DataRow source)
        {
            return Append(Data.Tables[table], source);
        }

        public void Remove(IEnumerable<DataRow> rows)
        {
            foreach (DataRow row in rows.ToList()) row.Table.Rows.Remove(row);
        }

        public string NewId(string table, string column, string prefix)
        {
            int last = Rows(table).Select(row => int.Parse(Str(row, column).Substring(prefix.Length))).DefaultIfEmpty(0).Max();
            return prefix + (last + 1).ToString("D6");
        }

        public string OrderCustomer(string orderID)
        {
            return Value("Orders", "Customer_ID", "OrderID", orderID);
        }

        public string[] SizeNames(string sizeClass)
        {
            return Rows("SizeClass", "Size_Class", sizeClass).OrderBy(row => Int(row["OrdLst"])).Select(row => Str(row, "Size")).ToArray();
        }

        public string[] GoodsSizeNames(string goodsNo)
        {
            return SizeNames(Value("Goods", "Size_Class", "Goods_No", goodsNo));
        }

        public string FieldName(string goodsNo, string size)
        {
            return "S" + (Array.IndexOf(GoodsSizeNames(goodsNo), size) + 1);
        }

        // Goods name and colour name of key, and the size class and box type where the target has them.
        public void Describe(DataRow target, DataRow key)
        {
            DataRow goods = Find("Goods", "Goods_No", Str(key, "Goods_No"));
            target["Goods_Name"] = goods["Goods_Name"];
            target["Color"] = Value("GoodsColor", "Color", "Goods_No", Str(key, "Goods_No"), "ColorID", Str(key, "ColorID"));
            if (target.Table.Columns.Contains("Size_Class"))
            {
                target["Size_Class"] = goods["Size_Class"];
                target["Definition1"] = goods["Definition1"];
            }
        }

        // The order lines of those orders and goods, in the grids' order: goods, colour, length, store, order.
        public List<DataRow> OrderLines(IEnumerable<string> orderIDs, IEnumerable<string> goodsNos)
        {
            HashSet<string> orders = new HashSet<string>(orderIDs);
            HashSet<string> goods = new HashSet<string>(goodsNos);
            return Rows("OrderDetail").Where(line => orders.Contains(Str(line, "OrderID")) && goods.Contains(Str(line, "Goods_No")))
                .OrderBy(line => Str(line, "Goods_No"), StringComparer.Ordinal)
                .ThenBy(line => Str(line, "ColorID"), StringComparer.Ordinal)
                .ThenBy(line => Str(line, "Long"), StringComparer.Ordinal)
                .ThenBy(line => OrderCustomer(Str(line, "OrderID")), StringComparer.Ordinal)
                .ThenBy(line => Str(line, "OrderID"), StringComparer.Ordinal)
                .ToList();
        }

        public int[] Sum(IEnumerable<DataRow> rows)
        {
            int[] total = new int[SizeCount];
            foreach (DataRow row in rows)
            {
                for (int i = 0; i < SizeCount; i++) total[i] += Int(row["S" + (i + 1)]);
            }
            return total;
        }

        public void SetSizes(DataRow row, int[] sizes)
        {
            for (int i = 0; i < SizeCount; i++) row["S" + (i + 1)] = sizes[i];
        }

        public int[] Ordered(string orderID, DataRow key)
        {
            return Sum(LineRows("OrderDetail", key, "OrderID", orderID));
        }

        public int[] Allocated(string orderID, DataRow key)
        {
            return Sum(LineRows("SortingDetail", key, "OrderID", orderID));
        }

        // Warehouse stock less its saved allocations and less every reservation in that warehouse.
        public int[] FreeStock(string warehouseNo, DataRow key)
        {
            HashSet<string> bills = new HashSet<string>(Rows("Sorting", "Warehouse_No", warehouseNo).Select(row => Str(row, "SortingID")));
            int[] free = Minus(Sum(LineRows("Stock", key, "Warehouse_No", warehouseNo)),
                Sum(LineRows("SortingDetail", key).Where(row => bills.Contains(Str(row, "SortingID")))));
            return LessReserved(free, LineRows("Occupy", key, "Warehouse_No", warehouseNo));
        }

        // The quota's quantity less its saved allocations and less the reservations against it.
        public int[] RemainScalar(string assignScalarID, DataRow key)
        {
            int[] remain = Minus(Sum(LineRows("AssignScalarDetail", key, "AssignScalarID", assignScalarID)),
                Sum(LineRows("SortingDetail", key, "AssignScalarID", assignScalarID)));
            return LessReserved(remain, LineRows("Occupy", key, "Kind", "Scalar", "AssignScalarID", assignScalarID));
        }

        // The per-size figure of an other-info item for one order line (price items have none: zeros).
        public int[] Figure(string item, string warehouseNo, string assignScalarID, string customerID, string orderID, DataRow key)
        {
            switch (item)
            {
                case "RemainScalar":
                    return RemainScalar(assignScalarID, key);
                case "AutoUsableStock":
                    return FreeStock(warehouseNo, key);
                case "OrderOweDetail":
                    return Minus(Ordered(orderID, key), Allocated(orderID, key));
                case "OrderDetail":
                    return Ordered(orderID, key);
                case "BalanceScalar":
                    return Sum(LineRows("AssignScalarDetail", key, "AssignScalarID", assignScalarID));
                case "FuturesNoSorting":
                    HashSet<string> futures = new HashSet<string>(Rows("Orders", "Customer_ID", customerID, "Type", "期货", "Warehouse_No", warehouseNo)
                        .Select(row => Str(row, "OrderID")));
                    return Minus(Sum(LineRows("OrderDetail", key).Where(row => futures.Contains(Str(row, "OrderID")))),
                        Sum(LineRows("SortingDetail", key).Where(row => futures.Contains(Str(row, "OrderID")))));
                default:
                    return Sum(LineRows("GoodsInfo", key, "Customer_ID", customerID, "ItemKey", item));
            }
        }

        // Turns horizontal grid rows (one per size, FieldName S<i>, one column per order) into per-order-line rows with S1..Sn.
        public DataTable Pivot(DataTable horizontal, IEnumerable<string> orderIDs)
        {
            DataTable lines = NewTable("Lines", "Goods_No,ColorID,Long,Customer_ID,OrderID,S*");
            foreach (DataRow size in horizontal.Rows)
            {
                foreach (string orderID in orderIDs.Distinct())
                {
                    int quantity = Int(size[orderID]);
                    if (quantity == 0) continue;
                    DataRow line = lines.AsEnumerable().FirstOrDefault(row => Str(row, "OrderID") == orderID && Str(row, "Goods_No") == Str(size, "Goods_No")
                        && Str(row, "ColorID") == Str(size, "ColorID") && Str(row, "Long") == Str(size, "Long"));
                    if (line == null)
                    {
                        line = lines.Rows.Add(Str(size, "Goods_No"), Str(size, "ColorID"), Str(size, "Long"), OrderCustomer(orderID), orderID);
                    }
                    string fieldName = Str(size, "FieldName");
                    line[fieldName] = Int(line[fieldName]) + quantity;
                }
            }
            return lines;
        }

        private static int[] Minus(int[] figure, int[] less)
        {
            return figure.Select((value, i) => value - less[i]).ToArray();
        }

        private static int[] LessReserved(int[] figure, IEnumerable<DataRow> reservations)
        {
            foreach (DataRow row in reservations) figure[int.Parse(Str(row, "FieldName").Substring(1)) - 1] -= Int(row["Quantity"]);
            return figure;
        }
    }
}
