/*
 * Checks the horizontal detail layout. It has one column per ticked order, captioned store/order,
 * and one row per colour and size. The figure grid follows the focused row, and the credit grid
 * follows the store whose order column has the focus. A second detail search keeps that column
 * focused.
 */
using System.Linq;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid;
using Xunit;

namespace Torvoza.Eip.Tests
{
    public class HorizontalTests
    {
        [Fact]
        public void HorizontalDetailHasAColumnPerOrderAndShowsTheFocusedOrdersCredit()
        {
            using (Screen screen = new Screen())
            {
                screen.FindAndTick("W01", new[] { "C01", "C02" }, new[] { "G001" }, "DD0001", "DD0002");
                screen.Get<CheckEdit>("chkCustomerHorz").Checked = true;
                screen.Click("btnNext");
                GridView detail = screen.View("dgDetailHorz");
                Assert.Equal("北京店/DD0001", detail.Columns["DD0001"].Caption);
                Assert.Equal("上海店/DD0002", detail.Columns["DD0002"].Caption);
                // Twelve rows are two colours by six sizes. The first six show colour 01's usable
                // stock.
                Assert.Equal(12, detail.RowCount);
                Assert.Equal(new object[] { 6, 10, 6, 5, 2, 2 }, Enumerable.Range(0, 6).Select(i => detail.GetRowCellValue(i, "UsableStockQuantity")));
                detail.FocusedRowHandle = 1;
                GridView figures = screen.View("dgOtherInfoHorz");
                Assert.Equal("欠数", figures.GetRowCellValue(0, "ItemName"));
                // On size M the owed figures per order are 4 and 5, and Quantity totals them to 9.
                Assert.Equal(new object[] { "M", 4m, 5m, 9, 1695m }, new[] { "Size", "DD0001", "DD0002", "Quantity", "BalanceAmount" }.Select(f => figures.GetRowCellValue(0, f)));

                detail.FocusedColumn = detail.Columns["DD0002"];
                GridView credit = screen.View("dgCustomerCredit");
                Assert.Equal(5, credit.RowCount);
                // Once DD0002's column is focused, row 4 shows C02's available credit of -10000.
                Assert.Equal(-10000m, credit.GetRowCellValue(4, "ItemValue"));

                // A second search while an order column has the focus.
                screen.Click("btnSerchDetail");
                Assert.Equal("DD0002", screen.View("dgOtherInfoHorz").FocusedColumn.FieldName);
            }
        }
    }
}
