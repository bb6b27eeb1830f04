// Torvoza client common helpers: conversions, DataTable and grid helpers, business rules shared by the ERP's
// screens, and the language texts.
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Net;
using System.Windows.Forms;
using System.Xml.Linq;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using Torvoza.Core;
using Torvoza.Fgs.Agent;

namespace Torvoza.Common
{
    public static class ConvertService
    {
        /// <summary>
        /// Null and DBNull both give an empty string; other values are formatted with the invariant
        /// culture, so 1.5m becomes "1.5" whatever the machine's regional settings are.
        /// </summary>
        public static string ConvertToString(object value)
        {
            if (value == null || value == DBNull.Value) return "";
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Null, DBNull and unparseable text all give 0. Text is parsed with NumberStyles.Any in
        /// the invariant culture, so "1,234.5" gives 1234.5. Non-string values go through
        /// Convert.ToDecimal, which throws for types it cannot convert.
        /// </summary>
        public static decimal ConvertToDecimal(object value)
        {
            if (value == null || value == DBNull.Value) return 0;
            if (value is string)
            {
                decimal d;
                return decimal.TryParse((string)value, NumberStyles.Any, CultureInfo.InvariantCulture, out d) ? d : 0;
            }
            return Convert.ToDecimal(value, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The decimal cast truncates toward zero, so "2.7" gives 2 and "-2.7" gives -2. A value
        /// outside the int range throws OverflowException.
        /// </summary>
        public static int ConvertToInt(object value)
        {
            return (int)ConvertToDecimal(value);
        }

        /// <summary>
        /// Accepts booleans and the "1"/"0" flags that drafts store.
        /// </summary>
        public static bool ConvertToBool(object value)
        {
            // Only "1" and a case-insensitive "true", after trimming, count as true; "0", "yes",
            // "2", null and DBNull all give false.
            if (value is bool) return (bool)value;
            string text = ConvertToString(value).Trim();
            return text == "1" || text.Equals("true", StringComparison.OrdinalIgnoreCase);
        }
    }

    public static class GenericCommon
    {
        /// <summary>
        /// Returns the first row matching a DataTable.Select filter expression, or null when
        /// nothing matches. A malformed filter throws.
        /// </summary>
        public static DataRow GetDataRowByDataTableSelect(this DataTable table, string filter)
        {
            if (table == null) return null;
            DataRow[] rows = table.Select(filter);
            return rows.Length > 0 ? rows[0] : null;
        }

        public static DataSet GetDataTableDataSet(this DataTable table)
        {
            if (table == null) return null;
            DataSet ds = new DataSet();
            // A DataTable can belong to only one DataSet, so a table that already has one is
            // copied. A table without one is added itself, and from then on belongs to the
            // returned DataSet.
            ds.Tables.Add(table.DataSet == null ? table : table.Copy());
            return ds;
        }

        /// <summary>
        /// The rows whose bool field selectField is ticked, in a table of the same columns.
        /// </summary>
        public static DataTable GetDataTableSelectData(this DataTable table, string selectField)
        {
            if (table == null) return null;
            // Clone copies only the columns, and ImportRow then copies each ticked row's values
            // into the new table. The original table is left unchanged.
            DataTable selected = table.Clone();
            foreach (DataRow row in table.Rows)
            {
                if (ConvertService.ConvertToBool(row[selectField])) selected.ImportRow(row);
            }
            return selected;
        }

        public static void GridViewBestFitColumns(this GridView view)
        {
            view.BestFitColumns();
        }

        /// <summary>
        /// Puts a tick column "Select" in front of the bound table; it is the only column the user edits.
        /// </summary>
        public static void GridViewAppendSelectField(GridView view, string caption)
        {
            // The view's DataSource must be a DataTable; anything else makes this cast throw.
            DataTable table = (DataTable)view.DataSource;
            if (!table.Columns.Contains("Select"))
            {
                // DefaultValue is set only after the column has been added, so rows that already
                // exist hold DBNull; the loop below sets them to false explicitly.
                table.Columns.Add("Select", typeof(bool)).DefaultValue = false;
                table.Columns["Select"].SetOrdinal(0);
                foreach (DataRow row in table.Rows) row["Select"] = false;
            }
            // PopulateColumns rebuilds the grid columns from the table, which is what makes the
            // new column appear in first position.
            view.PopulateColumns();
            foreach (GridColumn col in view.Columns) col.OptionsColumn.AllowEdit = col.FieldName == "Select";
            if (caption != "") view.Columns["Select"].Caption = caption;
        }

        public static Image GetPictureFromWebUrl(string url)
        {
            if (string.IsNullOrEmpty(url)) return null;
            try
            {
                using (WebResponse response = WebRequest.Create(url).GetResponse())
                using (Stream stream = response.GetResponseStream())
                using (Image image = Image.FromStream(stream))
                {
                    // Image.FromStream needs its stream for as long as the image lives, so the
                    // picture is copied into a new Bitmap that stays valid after the response and
                    // stream are disposed.
                    return new Bitmap(image);
                }
            }
            catch (Exception)
            {
                // A missing or broken picture leaves the picture box empty.
                return null;
            }
        }

        public static bool IsHasRow(DataTable table)
        {
            return table != null && table.Rows.Count > 0;
        }

        public static void SetDataTableFieldValue(string fieldName, object value, DataTable table)
        {
            if (table == null) return;
            foreach (DataRow row in table.Rows) row[fieldName] = value;
        }

        public static object GetValueFromDataTableByKey(DataTable table, string valueField, string[] keyFields, object[] keyValues)
        {
            // Key values are compared as strings, so 5 and "5" match. The first row whose every
            // key field matches returns its valueField; null means no row matched. keyValues needs
            // at least as many entries as keyFields.
            foreach (DataRow row in table.Rows)
            {
                int i = 0;
                while (i < keyFields.Length && ConvertService.ConvertToString(row[keyFields[i]]) == ConvertService.ConvertToString(keyValues[i])) i++;
                if (i == keyFields.Length) return row[valueField];
            }
            return null;
        }

        /// <summary>
        /// A read-only picker also has its buttons disabled, so it can't be changed at all.
        /// </summary>
        public static void SetButtonEditReadOnly(ButtonEdit edit, bool readOnly)
        {
            edit.Properties.ReadOnly = readOnly;
            foreach (EditorButton button in edit.Properties.Buttons) button.Enabled = !readOnly;
        }
    }

    public static class LanguageManager
    {
        /// <summary>
        /// Lazily filled cache of every text in Language.xml, keyed as "Form|Key".
        /// </summary>
        private static Dictionary<string, string> _Texts;

        /// <summary>
        /// The text of formName/key from Language.xml, or defaultText when there is none.
        /// </summary>
        public static string GetLanguage(string formName, string key, string defaultText)
        {
            string text;
            return GetTexts().TryGetValue(formName + "|" + key, out text) ? text : defaultText;
        }

        public static string GetLanguage(string formName, string key)
        {
            // When Language.xml has no entry for the key, the key itself is the text.
            return GetLanguage(formName, key, key);
        }

        /// <summary>
        /// Sets the captions of the listed columns, matched by position; fields the view lacks are skipped.
        /// </summary>
        public static void GridViewSetCaption(this GridView view, string formName, string[] fieldNames, string[] captions)
        {
            // captions needs at least as many entries as fieldNames; the i-th caption is the
            // fallback for the i-th field.
            for (int i = 0; i < fieldNames.Length; i++)
            {
                GridColumn col = view.Columns[fieldNames[i]];
                if (col != null) col.Caption = GetLanguage(formName, fieldNames[i], captions[i]);
            }
        }

        private static Dictionary<string, string> GetTexts()
        {
            if (_Texts == null)
            {
                _Texts = new Dictionary<string, string>();
                XDocument doc = XDocument.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Language.xml"));
                foreach (XElement text in doc.Root.Elements("Text"))
                {
                    // A later element with the same Form and Key overwrites an earlier one.
                    _Texts[(string)text.Attribute("Form") + "|" + (string)text.Attribute("Key")] = (string)text.Attribute("Value");
                }
            }
            return _Texts;
        }
    }

    public static class BusinessCommon
    {
        /// <summary>
        /// One style handler per view, so drawing a view again replaces its handler instead of
        /// adding a second one. Being static, it keeps every view it has seen referenced.
        /// </summary>
        private static readonly Dictionary<GridView, RowCellStyleEventHandler> _SizeCancelStyles = new Dictionary<GridView, RowCellStyleEventHandler>();

        public static DataTable GetWarehouseList(string userID, bool onlyRight)
        {
            return Generic.SelectWarehouseList(userID, onlyRight);
        }

        public static void ShowMessage(string text, string caption)
        {
            // An empty caption is replaced with a fixed default caption.
            XtraMessageBox.Show(text, caption == "" ? "提示" : caption, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// A filter DataSet: Tables[0] holds one Name/Value row per condition; a list is several rows of one name.
        /// </summary>
        public static DataSet GetFilterDataSet()
        {
            DataSet ds = new DataSet();
            DataTable filter = ds.Tables.Add("Filter");
            filter.Columns.Add("Name", typeof(string));
            // Value is typed as object, so a condition can carry a value of any type.
            filter.Columns.Add("Value", typeof(object));
            return ds;
        }

        public static void AddFilter(string name, object value, DataTable filterTable)
        {
            filterTable.Rows.Add(name, value);
        }

        public static void AddFilterFromDataTable(DataTable filterTable, string filterName, string columnName, DataTable source)
        {
            if (source == null) return;
            // Each source row adds its own row under the same name; for example, three source rows
            // add three filterName conditions.
            foreach (DataRow row in source.Rows) AddFilter(filterName, row[columnName], filterTable);
        }

        public static bool IsSizeColumn(string fieldName)
        {
            int index;
            // Only "S" followed by a number from 1 to MaxSizeCount counts. With MaxSizeCount 20,
            // "S12" is a size column, while "S0", "S21", "S" and "Size" are not.
            return fieldName.StartsWith("S") && int.TryParse(fieldName.Substring(1), out index) && index >= 1 && index <= CacheManager.MaxSizeCount;
        }

        public static string GetSizeTotalExpression(int maxSizeCount)
        {
            string[] sizes = new string[maxSizeCount];
            // For 3 sizes the result is "IsNull(S1, 0) + IsNull(S2, 0) + IsNull(S3, 0)". IsNull
            // stops one empty size from making the whole sum null. A count of 0 gives an empty
            // expression.
            for (int i = 1; i <= maxSizeCount; i++) sizes[i - 1] = "IsNull(S" + i + ", 0)";
            return string.Join(" + ", sizes);
        }

        public static string[] GetSizeList(string sizeClass)
        {
            return CacheManager.GetGoodsSizeList(sizeClass);
        }

        /// <summary>
        /// Captions S1..Sn with the size names; a size column past the list gets an empty caption.
        /// </summary>
        public static void SetGridViewSizeFieldCaption(GridView view, string[] sizeList, int maxSizeCount, bool hideEmptySize)
        {
            for (int i = 1; i <= maxSizeCount; i++)
            {
                GridColumn col = view.Columns["S" + i];
                // Size columns the view lacks are skipped.
                if (col == null) continue;
                col.Caption = i <= sizeList.Length ? sizeList[i - 1] : "";
            }
        }

        /// <summary>
        /// Whether size sizeField of the order line is cancelled (sizes laid across S1..Sn).
        /// </summary>
        public static bool IsCancelSizeColBySizeHorizontal(string sizeField, DataRow detailRow, DataTable goodsSizeCancel)
        {
            // detailRow needs OrderID, Goods_No, ColorID, Long columns; a cancellation must match
            // all of them plus the size field.
            return FindSizeCancel(goodsSizeCancel, detailRow, sizeField, ConvertService.ConvertToString(detailRow["OrderID"])) != null;
        }

        /// <summary>
        /// Whether the size of a one-size row is cancelled for any order.
        /// </summary>
        public static bool IsCancelSizeColBySizeVertical(DataRow detailRow, DataTable goodsSizeCancel)
        {
            // Passing no order ID makes FindSizeCancel accept a cancellation of any order.
            return FindSizeCancel(goodsSizeCancel, detailRow, ConvertService.ConvertToString(detailRow["FieldName"]), null) != null;
        }

        public static void SizeDetailGridSetting(GridView view)
        {
            for (int i = 1; i <= CacheManager.MaxSizeCount; i++)
            {
                // The column is not null-checked, so the view must contain every column S1 to
                // MaxSizeCount.
                GridColumn col = view.Columns["S" + i];
                col.Width = 45;
                col.SummaryItem.SummaryType = DevExpress.Data.SummaryItemType.Sum;
            }
        }

        /// <summary>
        /// Marks the cancelled size cells: size columns of the order lines, or (isHorizontal) order columns of the size
        /// rows, all columns but excludeColumns.
        /// </summary>
        public static void GridViewDrawCellByGoodsSizeCancel(GridView view, DataTable goodsSizeCancel, bool isHorizontal, List<string> excludeColumns, Color? cancelColor)
        {
            RowCellStyleEventHandler handler;
            if (_SizeCancelStyles.TryGetValue(view, out handler)) view.RowCellStyle -= handler;
            handler = delegate(object sender, RowCellStyleEventArgs e)
            {
                DataRow row = view.GetDataRow(e.RowHandle);
                // In the isHorizontal case, the row's FieldName is the size and the column's field
                // name is treated as the order ID; excludeColumns must then be non-null. Otherwise
                // only size columns are tested, against the row's own OrderID. The test runs for
                // each cell on each paint and scans goodsSizeCancel linearly, so later changes to
                // that table show on repaint.
                bool cancelled = isHorizontal
                    ? !excludeColumns.Contains(e.Column.FieldName) && FindSizeCancel(goodsSizeCancel, row, ConvertService.ConvertToString(row["FieldName"]), e.Column.FieldName) != null
                    : IsSizeColumn(e.Column.FieldName) && IsCancelSizeColBySizeHorizontal(e.Column.FieldName, row, goodsSizeCancel);
                if (cancelled) e.Appearance.BackColor = Color.LightGray;
            };
            _SizeCancelStyles[view] = handler;
            view.RowCellStyle += handler;
        }

        public static DataTable GetAccountingDataByBatchForSorting(string billType, string warehouseNo, DataTable customerOrder, string orderType)
        {
            return Customer.GetAccountingDataByBatch(billType, warehouseNo, customerOrder, orderType);
        }

        /// <summary>
        /// Stores paying cash on delivery need no credit check.
        /// </summary>
        public static bool IsCheck(string customerMethod)
        {
            return customerMethod == "现款";
        }

        public static string GetWarehouseOption(string optionName, string warehouseNo)
        {
            return Generic.GetWarehouseOption(optionName, warehouseNo);
        }

        public static DataTable GetAssignScalarList(string warehouseNo)
        {
            return ScalarSmartSorting.SelectAssignScalarList(warehouseNo);
        }

        /// <summary>
        /// Returns the first cancellation that matches goods, colour, Long and size field; a null
        /// orderID skips the order comparison. A null table means nothing is cancelled.
        /// </summary>
        private static DataRow FindSizeCancel(DataTable goodsSizeCancel, DataRow row, string fieldName, string orderID)
        {
            if (goodsSizeCancel == null) return null;
            foreach (DataRow cancel in goodsSizeCancel.Rows)
            {
                if (Same(cancel, row, "Goods_No") && Same(cancel, row, "ColorID") && Same(cancel, row, "Long")
                    && ConvertService.ConvertToString(cancel["FieldName"]) == fieldName
                    && (orderID == null || ConvertService.ConvertToString(cancel["OrderID"]) == orderID))
                    return cancel;
            }
            return null;
        }

        private static bool Same(DataRow a, DataRow b, string field)
        {
            return ConvertService.ConvertToString(a[field]) == ConvertService.ConvertToString(b[field]);
        }
    }
}
