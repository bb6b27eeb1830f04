// Stand-in for the ERP's application server (the agent classes normally call it): the allocation screen's
// stock reservations, against a quota (AssignScalarOccupyStock) or plain stock (OccupyStock), kept in the DataStore.
using System.Data;

namespace Torvoza.Fgs.Agent
{
    public static class AssignScalarOccupyStock
    {
        // data.Tables[0]: rows with Goods_No, ColorID, Long and the sizes laid across S1..Sn.
        public static void SaveSortingOccupyByHorizontal(string currentID, string warehouseNo, string billType, string assignScalarID, DataSet data)
        {
            new Reservations("Scalar", currentID, warehouseNo, assignScalarID, "").Replace(data, false);
        }

        // data.Tables[0]: one row per size: Goods_No, ColorID, Long, Size (the size name), Quantity.
        public static void SaveSortingOccupyByVertical(string currentID, string warehouseNo, string billType, string assignScalarID, DataSet data)
        {
            new Reservations("Scalar", currentID, warehouseNo, assignScalarID, "").Replace(data, true);
        }

        public static void SaveSortingOccupyByFieldName(string currentID, string warehouseNo, string billType, string assignScalarID,
            string goodsNo, string colorID, string longValue, string fieldName, int quantity)
        {
            new Reservations("Scalar", currentID, warehouseNo, assignScalarID, "").Set(goodsNo, colorID, longValue, fieldName, quantity);
        }

        public static void Delete(string currentID)
        {
            new Reservations("Scalar", currentID, "", "", "").Delete();
        }
    }

    public static class OccupyStock
    {
        public static void SaveSortingOccupyByHorizontal(string currentID, string warehouseNo, string billType, string assignScalarID, DataSet data, string userID)
        {
            new Reservations("Stock", currentID, warehouseNo, "", userID).Replace(data, false);
        }

        public static void SaveSortingOccupyByVertical(string currentID, string warehouseNo, string billType, string assignScalarID, DataSet data, string userID)
        {
            new Reservations("Stock", currentID, warehouseNo, "", userID).Replace(data, true);
        }

        public static void SaveSortingOccupyByFieldName(string currentID, string warehouseNo, string billType,
            string goodsNo, string colorID, string longValue, string fieldName, int quantity, string userID)
        {
            new Reservations("Stock", currentID, warehouseNo, "", userID).Set(goodsNo, colorID, longValue, fieldName, quantity);
        }

        public static void Delete(string currentID)
        {
            new Reservations("Stock", currentID, "", "", "").Delete();
        }
    }

    // The reservations of one screen (currentID) of one kind: one Occupy row per goods, colour, length and size.
    internal class Reservations
    {
        private readonly DataStore _Store = DataStore.Open();
        private readonly string _Kind;
        private readonly string _CurrentID;
        private readonly string _WarehouseNo;
        private readonly string _AssignScalarID;
        private readonly string _UserNo;

        public Reservations(string kind, string currentID, string warehouseNo, string assignScalarID, string userNo)
        {
            _Kind = kind;
            _CurrentID = currentID;
            _WarehouseNo = warehouseNo;
            _AssignScalarID = assignScalarID;
            _UserNo = userNo;
        }

        // Replaces all of them with the per-key-and-size sums of the rows.
        public void Replace(DataSet data, bool bySizeName)
        {
            _Store.Remove(_Store.Rows("Occupy", "CurrentID", _CurrentID, "Kind", _Kind));
            foreach (DataRow row in data.Tables[0].Rows)
            {
                string goodsNo = DataStore.Str(row, "Goods_No");
                string colorID = DataStore.Str(row, "ColorID");
                string longValue = DataStore.Str(row, "Long");
                if (bySizeName)
                {
                    Add(goodsNo, colorID, longValue, _Store.FieldName(goodsNo, DataStore.Str(row, "Size")), DataStore.Int(row["Quantity"]));
                    continue;
                }
                for (int i = 1; i <= _Store.SizeCount; i++) Add(goodsNo, colorID, longValue, "S" + i, DataStore.Int(row["S" + i]));
            }
            _Store.Save();
        }

        public void Set(string goodsNo, string colorID, string longValue, string fieldName, int quantity)
        {
            _Store.Remove(_Store.Rows("Occupy", "CurrentID", _CurrentID, "Kind", _Kind,
                "Goods_No", goodsNo, "ColorID", colorID, "Long", longValue, "FieldName", fieldName));
            Add(goodsNo, colorID, longValue, fieldName, quantity);
            _Store.Save();
        }

        public void Delete()
        {
            _Store.Remove(_Store.Rows("Occupy", "CurrentID", _CurrentID, "Kind", _Kind));
            _Store.Save();
        }

        private void Add(string goodsNo, string colorID, string longValue, string fieldName, int quantity)
        {
            if (quantity == 0) return;
            DataRow reserved = _Store.Find("Occupy", "CurrentID", _CurrentID, "Kind", _Kind,
                "Goods_No", goodsNo, "ColorID", colorID, "Long", longValue, "FieldName", fieldName);
            if (reserved != null) reserved["Quantity"] = DataStore.Int(reserved["Quantity"]) + quantity;
            else _Store.Data.Tables["Occupy"].Rows.Add(_CurrentID, _Kind, _WarehouseNo, _AssignScalarID, goodsNo, colorID, longValue, fieldName, quantity, _UserNo);
        }
    }
}
