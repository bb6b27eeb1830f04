/*
 * Drives the allocation screen through Screen to check how quantities land in the detail grids:
 * typed cells, and the automatic, per-store and pack menu items, in both the vertical and the
 * horizontal layout. Each test searches warehouse W01, ticks orders and moves on with btnNext. It
 * then changes quantities and reads back the grid cells, the fresh usable stock and the credit
 * rows. The expected numbers share one set of stock: colour 01 has 6 in S3 and 10 in S2.
 */
using System.Data;
using System.Linq;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid;
using Xunit;

namespace Torvoza.Eip.Tests
{
    public class AllocationTests
    {
        /// <summary>
        /// Finds the customer-credit row that matches both the store and the item caption and
        /// returns its ItemValue. The cast expects the cell to hold a decimal.
        /// </summary>
        private static decimal Credit(Screen screen, string customerID, string item)
        {
            return (decimal)Screen.Row(screen.View("dgCustomerCredit"), string.Format("Customer_ID = '{0}' AND ItemName = '{1}'", customerID, item))["ItemValue"];
        }

        [Fact]
        public void TypedQuantityIsCheckedKeptReservedAndChargedToTheFocusedStore()
        {
            using (Screen screen = new Screen())
            {
                screen.FindAndTick("W01", new[] { "C01", "C02" }, new[] { "G001" }, "DD0001", "DD0002");
                screen.Click("btnNext");
                GridView detail = screen.View("dgDetail");
                // Looks up DD0002's row handle by its OrderID, so the edits below go to C02's
                // order.
                int c02 = Screen.RowOf(detail, "OrderID", "DD0002");

                Screen.SetCell(detail, c02, "S2", 3);
                Assert.Equal(3, detail.GetRowCellValue(c02, "S2"));
                // A typed quantity is reserved at once: usable S2 stock drops from 10 to 7.
                Assert.Equal(7, Screen.FreshUsableStock("A01", "DD0002", "G001", "01", "S2"));
                // C02's available credit is written term by term. 50000 less 60000 is the -10000
                // balance the credit-detail tab shows for C02. Taking 585 and adding back 117 for
                // the typed quantity gives -10468. C01 stays at 70000 because only the focused
                // store is charged.
                Assert.Equal(50000m - 60000m - 585m + 117m, Credit(screen, "C02", "可用信用"));
                Assert.Equal(70000m, Credit(screen, "C01", "可用信用"));

                // Each bad value is typed through Answer with a reply ready, so the message box it
                // raises is answered and its text is kept in Messages.
                screen.Answer(() => Screen.SetCell(detail, c02, "S1", 4), screen.Reply());
                screen.Answer(() => Screen.SetCell(detail, c02, "S1", -1), screen.Reply());
                // DD0001 takes 4 of the 6 in S3, which leaves 2, so the 3 typed next for DD0002 is
                // more than usable stock.
                Screen.SetCell(detail, Screen.RowOf(detail, "OrderID", "DD0001"), "S3", 4);
                screen.Answer(() => Screen.SetCell(detail, c02, "S3", 3), screen.Reply());
                // Order of refusals: more than owed, negative, and more than usable stock.
                Assert.Equal(new[] { "配货数不能大于欠数", "配货数不能为负数", "配货数不能大于可用库存" }, screen.Messages);
                // Refused values do not stick: both cells read 0 afterwards.
                Assert.Equal(0, detail.GetRowCellValue(c02, "S1"));
                Assert.Equal(0, detail.GetRowCellValue(c02, "S3"));
            }
        }

        /// <summary>
        /// Reads the six size quantities S1..S6 of one order and colour. The vertical grid has a
        /// row per order and colour with columns S1..S6, so a single row is read. The horizontal
        /// grid has a row per colour and size, named by FieldName, with a column per order, so six
        /// rows are read and the order's column is taken from each.
        /// </summary>
        private static int[] Sizes(GridView detail, string orderID, string colorID, bool horizontal = false)
        {
            if (horizontal)
            {
                return Enumerable.Range(1, 6).Select(i => (int)Screen.Row(detail, string.Format("ColorID = '{0}' AND FieldName = 'S{1}'", colorID, i))[orderID]).ToArray();
            }
            DataRow row = Screen.Row(detail, string.Format("OrderID = '{0}' AND ColorID = '{1}'", orderID, colorID));
            return Enumerable.Range(1, 6).Select(i => (int)row["S" + i]).ToArray();
        }

        [Fact]
        public void AutomaticAllocationGivesOwedCappedByStockAndReservesIt()
        {
            using (Screen screen = new Screen())
            {
                screen.FindAndTick("W01", new[] { "C01", "C02" }, new[] { "G001" }, "DD0001", "DD0002");
                screen.Click("btnNext");
                // Automatic allocation gives each order what it owes, capped by stock. In S3
                // DD0001 gets 4 and DD0002 2, which uses all 6. In S2, 4 plus 5 leaves 1 of 10.
                // The two FreshUsableStock checks confirm both reservations.
                screen.ChooseMenuItem("btnSorting", "自动配货");
                GridView detail = screen.View("dgDetail");
                Assert.Equal(new[] { 2, 4, 4, 2, 1, 1 }, Sizes(detail, "DD0001", "01"));
                Assert.Equal(new[] { 3, 5, 2, 2, 0, 0 }, Sizes(detail, "DD0002", "01"));
                // Colour 02 belongs only to DD0001, so it is filled without competition.
                Assert.Equal(new[] { 1, 2, 2, 1, 0, 0 }, Sizes(detail, "DD0001", "02"));
                Assert.Equal(0, Screen.FreshUsableStock("A01", "DD0002", "G001", "01", "S3"));
                Assert.Equal(1, Screen.FreshUsableStock("A01", "DD0002", "G001", "01", "S2"));
            }
        }

        [Fact]
        public void AutomaticAllocationInTheHorizontalLayoutFillsTheOrderColumnsInTurn()
        {
            using (Screen screen = new Screen())
            {
                screen.FindAndTick("W01", new[] { "C01", "C02" }, new[] { "G001" }, "DD0001", "DD0002");
                screen.Get<CheckEdit>("chkCustomerHorz").Checked = true;
                screen.Click("btnNext");
                screen.ChooseMenuItem("btnSorting", "自动配货");
                // In the horizontal layout, colour 01's S3 row has one column per order: DD0001
                // gets 4, DD0002 the remaining 2, and SumAssignQuantity adds them to 6.
                DataRow large = Screen.Row(screen.View("dgDetailHorz"), "ColorID = '01' AND FieldName = 'S3'");
                Assert.Equal(new object[] { 4, 2, 6 }, new[] { "DD0001", "DD0002", "SumAssignQuantity" }.Select(f => large[f]));
                Assert.Equal(0, Screen.FreshUsableStock("A01", "DD0002", "G001", "01", "S3"));
            }
        }

        [Fact]
        public void PacksInTheHorizontalLayoutRoundEachOrderColumnDownToWholeBoxes()
        {
            using (Screen screen = new Screen())
            {
                screen.FindAndTick("W01", new[] { "C01" }, new[] { "G001" }, "DD0001");
                screen.Get<CheckEdit>("chkCustomerHorz").Checked = true;
                screen.Click("btnNext");
                // Pack allocation rounds down to whole boxes. Colour 01 gets 1,2,2,1 and colour 02
                // nothing, so S3 stock falls only from 6 to 4.
                screen.ChooseMenuItem("btnSorting", "按手数配货");
                GridView detail = screen.View("dgDetailHorz");
                Assert.Equal(new[] { 1, 2, 2, 1, 0, 0 }, Sizes(detail, "DD0001", "01", horizontal: true));
                Assert.Equal(new int[6], Sizes(detail, "DD0001", "02", horizontal: true));
                Assert.Equal(2, Screen.Row(detail, "ColorID = '01' AND FieldName = 'S3'")["SumAssignQuantity"]);
                Assert.Equal(4, Screen.FreshUsableStock("A01", "DD0002", "G001", "01", "S3"));
            }
        }

        [Fact]
        public void PerStoreAllocationTouchesOnlyTheFocusedStoreAndPacksRoundDownToWholeBoxes()
        {
            using (Screen screen = new Screen())
            {
                screen.FindAndTick("W01", new[] { "C01", "C02" }, new[] { "G001" }, "DD0001", "DD0002");
                screen.Click("btnNext");
                GridView detail = screen.View("dgDetail");
                // The focused row decides which store per-store allocation works on.
                detail.FocusedRowHandle = Screen.RowOf(detail, "OrderID", "DD0002");
                screen.ChooseMenuItem("btnSorting", "按店铺配货");
                // DD0002 gets 3,5,4,2 while DD0001 stays at zero.
                Assert.Equal(new[] { 3, 5, 4, 2, 0, 0 }, Sizes(detail, "DD0002", "01"));
                Assert.Equal(new int[6], Sizes(detail, "DD0001", "01"));

                // Pack allocation afterwards leaves DD0002 at zero and gives DD0001 whole boxes.
                // S3 stock reads 4, so DD0002's earlier 4 in S3 is no longer reserved.
                screen.ChooseMenuItem("btnSorting", "按手数配货");
                Assert.Equal(new[] { 1, 2, 2, 1, 0, 0 }, Sizes(detail, "DD0001", "01"));
                Assert.Equal(new int[6], Sizes(detail, "DD0002", "01"));
                Assert.Equal(4, Screen.FreshUsableStock("A01", "DD0002", "G001", "01", "S3"));
            }
        }

        [Fact]
        public void TypedQuantityInTheHorizontalLayoutIsReservedAndChargedToTheOrdersStore()
        {
            using (Screen screen = new Screen())
            {
                screen.FindAndTick("W01", new[] { "C01", "C02" }, new[] { "G001" }, "DD0001", "DD0002");
                screen.Get<CheckEdit>("chkCustomerHorz").Checked = true;
                screen.Click("btnNext");
                GridView detail = screen.View("dgDetailHorz");

                // Row 1 of the horizontal grid is colour 01 size S2, since rows run six sizes per
                // colour. A 3 in DD0002's column gives SumAssignQuantity 3, takes S2 stock from 10
                // to 7 and charges C02 as in the vertical test.
                Screen.SetCell(detail, 1, "DD0002", 3);
                Assert.Equal(3, detail.GetRowCellValue(1, "SumAssignQuantity"));
                Assert.Equal(7, Screen.FreshUsableStock("A01", "DD0002", "G001", "01", "S2"));
                Assert.Equal(50000m - 60000m - 585m + 117m, Credit(screen, "C02", "可用信用"));

                // A 5 in DD0001's column is more than its owed 4 in S2, so it is refused and the
                // cell goes back to 0.
                screen.Answer(() => Screen.SetCell(detail, 1, "DD0001", 5), screen.Reply());
                Assert.Equal(new[] { "配货数不能大于欠数" }, screen.Messages);
                Assert.Equal(0, detail.GetRowCellValue(1, "DD0001"));
            }
            using (Screen screen = new Screen())
            {
                // Both orders are C04's: its figures count both columns, whichever is focused.
                screen.FindAndTick("W01", new[] { "C04" }, new[] { "G002" }, "DD0004", "DD0010");
                screen.Get<CheckEdit>("chkCustomerHorz").Checked = true;
                screen.Click("btnNext");
                GridView detail = screen.View("dgDetailHorz");
                // One unit goes into each of C04's order columns, so this allocation for C04
                // should hold 320 for each.
                Screen.SetCell(detail, 1, "DD0004", 1);
                Screen.SetCell(detail, 2, "DD0010", 1);
                detail.FocusedColumn = detail.Columns["DD0004"];
                Assert.Equal(320m + 320m, Credit(screen, "C04", "本次配货"));
            }
        }
    }
}
