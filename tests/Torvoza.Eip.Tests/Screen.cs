using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using Torvoza.Common;
using Torvoza.Controls;
using Torvoza.Core;
using Torvoza.Fgs.Agent;
using Xunit;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Torvoza.Eip.Tests
{
    /// <summary>
    /// Opens the allocation screen on fresh seed data and drives it as a user does. Modal windows are answered from a
    /// timer, in the order given, and message box texts are kept in Messages.
    /// </summary>
    internal sealed class Screen : IDisposable
    {
        public readonly SmartSortingByAssignScalarForm Form;
        public readonly List<string> Messages = new List<string>();

        public Screen(string userID = "U01", bool freshData = true)
        {
            if (freshData) File.Delete(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ConfigurationManager.AppSettings["FgsDataFile"]));
            GlobalObject.UserID = userID;
            Form = new SmartSortingByAssignScalarForm();
            Form.Show();
            Application.DoEvents();
        }

        public T Get<T>(string name) where T : Control
        {
            return (T)Form.Controls.Find(name, true)[0];
        }

        public GridView View(string gridName)
        {
            return (GridView)Get<GridControl>(gridName).MainView;
        }

        public void Click(string buttonName, params Func<System.Windows.Forms.Form, bool>[] answers)
        {
            Answer(() => Get<SimpleButton>(buttonName).PerformClick(), answers);
        }

        public void ClickEditButton(string editName, int index, params Func<System.Windows.Forms.Form, bool>[] answers)
        {
            ButtonEdit edit = Get<ButtonEdit>(editName);
            edit.Focus();
            Answer(() => edit.PerformClick(edit.Properties.Buttons[index]), answers);
        }

        /// <summary>
        /// Runs action; each answer is given the open modal window until it returns true, then the next one.
        /// </summary>
        public void Answer(Action action, params Func<System.Windows.Forms.Form, bool>[] answers)
        {
            Queue<Func<System.Windows.Forms.Form, bool>> pending = new Queue<Func<System.Windows.Forms.Form, bool>>(answers);
            Timer timer = new Timer();
            timer.Interval = 50;
            timer.Tick += delegate
            {
                System.Windows.Forms.Form dialog = Application.OpenForms.Cast<System.Windows.Forms.Form>()
                    .LastOrDefault(f => f.Modal && f.Visible);
                if (dialog == null) return;
                // A window that no answer expects is noted and closed, so the test fails instead of waiting.
                if (pending.Count == 0)
                {
                    Messages.Add(dialog.Text);
                    dialog.Close();
                }
                else if (pending.Peek()(dialog)) pending.Dequeue();
            };
            timer.Start();
            try
            {
                action();
            }
            finally
            {
                timer.Dispose();
            }
            Assert.Empty(pending);
        }

        /// <summary>
        /// Presses the button that opens a popup menu, then the menu's item.
        /// </summary>
        public void ChooseMenuItem(string buttonName, string item)
        {
            Click(buttonName);
            System.Windows.Forms.Form popup = Application.OpenForms.Cast<System.Windows.Forms.Form>().Single(f => f.GetType().Name == "PopupMenuForm");
            Press(popup, b => b.Text == item);
        }

        /// <summary>
        /// A message box: keeps its text and presses the button of result.
        /// </summary>
        public Func<System.Windows.Forms.Form, bool> Reply(DialogResult result = DialogResult.OK)
        {
            return dialog =>
            {
                Messages.Add(dialog.Controls.Find("lblMessage", true)[0].Text);
                if (!Press(dialog, b => b.DialogResult == result)) dialog.Close();
                return true;
            };
        }

        /// <summary>
        /// A pick list (SelectForm): focuses the row whose field is value and presses OK.
        /// </summary>
        public static Func<System.Windows.Forms.Form, bool> PickRow(string field, string value)
        {
            return dialog =>
            {
                GridView view = (GridView)dialog.Controls.OfType<GridControl>().First().MainView;
                view.FocusedRowHandle = RowOf(view, field, value);
                return Press(dialog, b => b.Name == "btnOK");
            };
        }

        /// <summary>
        /// A multi-select dialog: optionally finds goods by text first, ticks the rows whose field is one of values, OK.
        /// </summary>
        public static Func<System.Windows.Forms.Form, bool> TickRows(string field, string[] values, string findText = null)
        {
            return dialog =>
            {
                if (findText != null)
                {
                    dialog.Controls.Find("txtGoods", true)[0].Text = findText;
                    ((Button)dialog.Controls.Find("btnFind", true)[0]).PerformClick();
                }
                GridView view = (GridView)dialog.Controls.OfType<GridControl>().First().MainView;
                foreach (string value in values) SetCell(view, RowOf(view, field, value), "IsSelect", true);
                return Press(dialog, b => b.Name == "btnOK");
            };
        }

        /// <summary>
        /// Any other window (the diff grid): keeps its title and presses its OK button.
        /// </summary>
        public Func<System.Windows.Forms.Form, bool> CloseWindow()
        {
            return dialog =>
            {
                Messages.Add(dialog.Text);
                return Press(dialog, b => b.DialogResult == DialogResult.OK);
            };
        }

        public void PickWarehouse(string warehouseNo)
        {
            ClickEditButton("sltWarehouse", 0, PickRow("Warehouse_No", warehouseNo));
            Get<Control>("txtManual_ID").Focus();
        }

        public void PickQuota(string assignScalarID)
        {
            ClickEditButton("sltAssignScalar", 0, PickRow("AssignScalarID", assignScalarID));
            Get<Control>("txtManual_ID").Focus();
        }

        public void PickStores(params string[] customerIDs)
        {
            ClickEditButton("customerTreeButtonEdit1", 0, TickRows("Customer_ID", customerIDs));
        }

        public void PickGoods(params string[] goodsNos)
        {
            ClickEditButton("bmsGoods", 0, TickRows("Goods_No", goodsNos, ""));
        }

        /// <summary>
        /// Warehouse, stores and goods picked, searched between the seed data's order dates, orders ticked.
        /// </summary>
        public void FindAndTick(string warehouseNo, string[] customerIDs, string[] goodsNos, params string[] orderIDs)
        {
            PickWarehouse(warehouseNo);
            PickStores(customerIDs);
            PickGoods(goodsNos);
            Get<DateEdit>("deOrderFrom").DateTime = new DateTime(2026, 11, 1);
            Get<DateEdit>("deOrderTo").DateTime = new DateTime(2026, 12, 31);
            Click("btnSearchOrder");
            GridView orders = View("dgMain");
            foreach (string orderID in orderIDs) SetCell(orders, RowOf(orders, "OrderID", orderID), "Select", true);
        }

        /// <summary>
        /// Types value into a cell through the grid's editor, as a user does.
        /// </summary>
        public static void SetCell(GridView view, int rowHandle, string field, object value)
        {
            view.FocusedRowHandle = rowHandle;
            view.FocusedColumn = view.Columns[field];
            view.ShowEditor();
            view.ActiveEditor.EditValue = value;
            view.CloseEditor();
        }

        public static int RowOf(GridView view, string field, string value)
        {
            for (int i = 0; i < view.RowCount; i++)
            {
                if (Convert.ToString(view.GetRowCellValue(i, field)) == value) return i;
            }
            throw new ArgumentException(field + " = " + value + " not found");
        }

        public static DataRow Row(GridView view, string filter)
        {
            return ((DataTable)view.DataSource).Select(filter).Single();
        }

        /// <summary>
        /// Usable stock of one size as a fresh server query gives it (the query the form repeats at save time).
        /// </summary>
        public static int FreshUsableStock(string assignScalarID, string orderID, string goodsNo, string colorID, string fieldName)
        {
            DataSet ds = ScalarSmartSorting.SelectSortingDataForCustomerHorizontal("W01", OneValue("OrderID", orderID), OneValue("Goods_No", goodsNo), assignScalarID, "期货");
            return (int)ds.Tables[0].Select(string.Format("ColorID = '{0}' AND FieldName = '{1}'", colorID, fieldName)).Single()["UsableStockQuantity"];
        }

        public void Dispose()
        {
            Form.Dispose();
        }

        private static DataSet OneValue(string column, string value)
        {
            DataTable table = new DataTable();
            table.Columns.Add(column);
            table.Rows.Add(value);
            return table.GetDataTableDataSet();
        }

        private static bool Press(System.Windows.Forms.Form dialog, Func<Button, bool> which)
        {
            Button button = AllControls(dialog).OfType<Button>().FirstOrDefault(which);
            if (button == null) return false;
            button.PerformClick();
            return true;
        }

        private static IEnumerable<Control> AllControls(Control parent)
        {
            foreach (Control child in parent.Controls)
            {
                yield return child;
                foreach (Control inner in AllControls(child)) yield return inner;
            }
        }
    }
}
