using System;
using System.Data;
using System.Linq;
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
                Assert.Equal(DateTime.Today, screen.Get<DateEdit>("deSorting_Date").DateTime.Date);
                Assert.Equal("期货", screen.Get<ComboBoxEdit>("cboOrderType").Text);
                Assert.Equal(DateTime.Today.AddMonths(-1), screen.Get<DateEdit>("deOrderFrom").DateTime.Date);
                DataTable warehouses = (DataTable)screen.Get<SelectControl>("sltWarehouse").DataSource;
                Assert.Equal(new[] { "W01", "W02" }, warehouses.Rows.Cast<DataRow>().Select(r => (string)r["Warehouse_No"]));
                ButtonEditCheckedMultiSelect items = screen.Get<ButtonEditCheckedMultiSelect>("bcsOtherInfoItem");
                Assert.Equal(6, items.SelectProperties.DataSource.Rows.Count);
                Assert.Equal("销售,待发", items.Text);
            }
        }
    }
}
