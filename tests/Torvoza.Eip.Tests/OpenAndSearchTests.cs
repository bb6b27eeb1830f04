/*
 * Checks the first tab: the defaults on opening, the order search over the picked warehouse,
 * quota, stores and goods, and a warehouse code typed by hand. It also covers the quota's effect
 * on the store list and ticking orders with the select-all box or the grid's popup menu. Input
 * goes through the inner WinForms controls and focus changes, and through reflection where only a
 * protected handler raises the event.
 */
using System;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid;
using Torvoza.Controls;
using Xunit;

namespace Torvoza.Eip.Tests
{
    public class OpenAndSearchTests
    {
        [Fact]
        public void OpensOnTheFirstTabWithItsDefaults()
        {
            using (Screen screen = new Screen())
            {
                // The sorting date defaults to today and the order-from date to a month back; the
                // order type starts at futures.
                Assert.Equal(DateTime.Today, screen.Get<DateEdit>("deSorting_Date").DateTime.Date);
                Assert.Equal("期货", screen.Get<ComboBoxEdit>("cboOrderType").Text);
                Assert.Equal(DateTime.Today.AddMonths(-1), screen.Get<DateEdit>("deOrderFrom").DateTime.Date);
                DataTable warehouses = (DataTable)screen.Get<SelectControl>("sltWarehouse").DataSource;
                Assert.Equal(new[] { "W01", "W02" }, warehouses.Rows.Cast<DataRow>().Select(r => (string)r["Warehouse_No"]));
                ButtonEditCheckedMultiSelect items = screen.Get<ButtonEditCheckedMultiSelect>("bcsOtherInfoItem");
                // Six figure items are offered, and two of them are ticked by default.
                Assert.Equal(6, items.SelectProperties.DataSource.Rows.Count);
                Assert.Equal("销售,待发", items.Text);
                // Only the first panel of the split is shown at the start.
                Assert.Equal(SplitPanelVisibility.Panel1, screen.Get<SplitContainerControl>("splitContainerControl5").PanelVisibility);
            }
        }

        [Fact]
        public void SearchFindsTheOrdersOfThePickedStoresAndGoods()
        {
            using (Screen screen = new Screen())
            {
                screen.FindAndTick("W01", new[] { "C01", "C02", "C03", "C04", "C05" }, new[] { "G001" });
                Assert.Equal("W01/总仓", screen.Get<SelectControl>("sltWarehouse").Text);
                DataTable orders = (DataTable)screen.View("dgMain").DataSource;
                Assert.Equal(new[] { "DD0001", "DD0002", "DD0003", "DD0004" }, orders.Rows.Cast<DataRow>().Select(r => (string)r["OrderID"]));
                // NoSortingQuantity is the count still owed per order, for example 20 for DD0001.
                Assert.Equal(new[] { 20, 15, 6, 6 }, orders.Rows.Cast<DataRow>().Select(r => (int)r["NoSortingQuantity"]));
                Assert.Equal("A01", orders.Rows[0]["AssignScalarID"]);
                Assert.Equal("订单号", screen.View("dgMain").Columns["OrderID"].Caption);
            }
        }

        [Fact]
        public void TypedWarehouseCodeIsTakenAsAPickAndSearched()
        {
            using (Screen screen = new Screen())
            {
                SelectControl warehouse = screen.Get<SelectControl>("sltWarehouse");
                warehouse.Focus();
                // The code is typed into the control's inner TextBox. Moving the focus to
                // txtManual_ID makes it take the code as a pick, shown as code/name.
                warehouse.Controls.OfType<TextBox>().Single().Text = "W01";
                screen.Get<Control>("txtManual_ID").Focus();
                Assert.Equal("W01/总仓", warehouse.Text);
                screen.PickQuota("A01");
                screen.PickStores("C01");
                screen.PickGoods("G001");
                // With the from-date set here, the search returns DD0001 alone.
                screen.Get<DateEdit>("deOrderFrom").DateTime = new DateTime(2026, 11, 1);
                screen.Click("btnSearchOrder");
                Assert.Equal(new[] { "DD0001" }, ((DataTable)screen.View("dgMain").DataSource).Rows.Cast<DataRow>().Select(r => (string)r["OrderID"]));
            }
        }

        [Fact]
        public void SearchWithoutWarehouseAsksForIt()
        {
            using (Screen screen = new Screen())
            {
                screen.Click("btnSearchOrder", screen.Reply());
                Assert.Equal(new[] { "请输入仓库" }, screen.Messages);
                // A search without a warehouse stops at the message and does not bind the order
                // grid.
                Assert.Null(screen.View("dgMain").DataSource);
            }
        }

        [Fact]
        public void QuotaFiltersTheStoresAndIsLockedOnceStoresArePicked()
        {
            using (Screen screen = new Screen())
            {
                screen.PickWarehouse("W01");
                SelectControl quota = screen.Get<SelectControl>("sltAssignScalar");
                Assert.Equal(new[] { "A01", "A02" }, ((DataTable)quota.DataSource).Rows.Cast<DataRow>().Select(r => (string)r["AssignScalarID"]));
                // Quota A02 narrows the store list to C03, C04 and C05. Once a store is picked,
                // the quota button is disabled.
                screen.PickQuota("A02");
                CustomerTreeButtonEdit stores = screen.Get<CustomerTreeButtonEdit>("customerTreeButtonEdit1");
                screen.PickStores("C03");
                Assert.Equal(new[] { "C03", "C04", "C05" }, stores.SelectProperties.DataSource.Rows.Cast<DataRow>().Select(r => (string)r["Customer_ID"]));
                Assert.False(quota.Properties.Buttons[0].Enabled);

                ComboBoxEdit orderType = screen.Get<ComboBoxEdit>("cboOrderType");
                orderType.Focus();
                // Changing the order type through the inner ComboBox and then leaving the field
                // clears the picked stores.
                orderType.Controls.OfType<ComboBox>().Single().SelectedItem = "补货";
                screen.Get<Control>("txtManual_ID").Focus();
                Assert.Equal("", stores.Text);
                Assert.Empty(stores.SelectData.Rows);

                screen.PickStores("C04");
                // Entering and leaving the order type without changing it keeps C04.
                orderType.Focus();
                screen.Get<Control>("txtManual_ID").Focus();
                Assert.Equal("C04", stores.SelectData.Rows[0]["Customer_ID"]);
            }
        }

        [Fact]
        public void SelectAllAndThePopupMenuTickAndUntickEveryOrder()
        {
            using (Screen screen = new Screen())
            {
                screen.FindAndTick("W01", new[] { "C01", "C02", "C04" }, new[] { "G001" });
                DataTable orders = (DataTable)screen.View("dgMain").DataSource;
                // Ticking select-all sets Select on every row of the bound table.
                screen.Get<CheckEdit>("chkSelectAll").Checked = true;
                Assert.All(orders.Rows.Cast<DataRow>(), r => Assert.True((bool)r["Select"]));

                DataGridView grid = screen.Get<Control>("dgMain").Controls.OfType<DataGridView>().Single();
                // A right click on the rows (not on the column headers) opens the popup menu.
                typeof(Control).GetMethod("OnMouseUp", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(grid, new object[] { new MouseEventArgs(MouseButtons.Right, 1, 40, grid.ColumnHeadersHeight + 5, 0) });
                // Single fails the test if no popup form is open, or more than one.
                System.Windows.Forms.Form popup = Application.OpenForms.Cast<System.Windows.Forms.Form>().Single(f => f.GetType().Name == "PopupMenuForm");
                // The clear button unticks every order.
                popup.Controls.OfType<Button>().Single(b => b.Text == "清空").PerformClick();
                Assert.All(orders.Rows.Cast<DataRow>(), r => Assert.False((bool)r["Select"]));
            }
        }
    }
}
