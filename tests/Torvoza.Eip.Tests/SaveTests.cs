/*
 * Checks saving with btnSaveSorting. A saved allocation lowers the owed and usable figures on the
 * next screen. A quantity that another screen has already saved is refused with the difference
 * window. A store over its credit can be saved only by a user with the right. DetailOf opens a
 * Screen for one store and order and moves to the detail, and the caller disposes it.
 */
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid;
using Xunit;

namespace Torvoza.Eip.Tests
{
    public class SaveTests
    {
        /// <summary>
        /// Pass freshData false where a screen must see what earlier screens in the same test
        /// saved.
        /// </summary>
        private static Screen DetailOf(string orderID, string customerID, string userID = "U01", bool freshData = true)
        {
            Screen screen = new Screen(userID, freshData);
            screen.FindAndTick("W01", new[] { customerID }, new[] { "G001" }, orderID);
            screen.Click("btnNext");
            return screen;
        }

        [Fact]
        public void SavedAllocationLowersTheNextSearchsOwedFigures()
        {
            using (Screen screen = new Screen())
            {
                // DD0002's store C02 is over its credit limit but gets nothing, so it is not checked.
                screen.FindAndTick("W01", new[] { "C01", "C02" }, new[] { "G001" }, "DD0001", "DD0002");
                screen.Get<CheckEdit>("chkCustomerHorz").Checked = true;
                screen.Click("btnNext");
                // 3 goes into S2 for DD0001 only.
                Screen.SetCell(screen.View("dgDetailHorz"), 1, "DD0001", 3);
                screen.Click("btnSaveSorting", screen.Reply());
                Assert.Equal(new[] { "配货成功" }, screen.Messages);
                // A successful save closes the form.
                Assert.True(screen.Form.IsDisposed);
            }
            using (Screen screen = DetailOf("DD0001", "C01", freshData: false))
            {
                // DD0001 now shows 3 allocated and 17 still owed of 20. S2's owed figure falls
                // from 4 to 1, and usable stock from 10 to 7.
                Assert.Equal(new object[] { 3, 17 }, new[] { "SortingQuantity", "NoSortingQuantity" }.Select(f => Screen.Row(screen.View("dgMain"), "OrderID = 'DD0001'")[f]));
                Assert.Equal(1, screen.View("dgOtherInfo").GetRowCellValue(1, "S2"));
                Assert.Equal(7, screen.View("dgOtherInfo").GetRowCellValue(0, "S2"));
            }
        }

        [Fact]
        public void QuantityOverTheFreshOwedFigureShowsTheDiffWindowAndSavesNothing()
        {
            using (Screen first = DetailOf("DD0001", "C01"))
            {
                Screen.SetCell(first.View("dgDetail"), 0, "S2", 4);
                // Both screens type 4, all of DD0001's owed S2. The second one saves first, so the
                // first screen's 4 is more than what is now owed.
                using (Screen second = DetailOf("DD0001", "C01", freshData: false))
                {
                    Screen.SetCell(second.View("dgDetail"), 0, "S2", 4);
                    second.Click("btnSaveSorting", second.Reply());
                }
                // The difference window is closed rather than a message box answered. The form
                // stays open and nothing more is saved, so the next read shows 4, not 8.
                first.Click("btnSaveSorting", first.CloseWindow());
                Assert.Equal(new[] { "超出可配数明细" }, first.Messages);
                Assert.False(first.Form.IsDisposed);
            }
            using (Screen screen = DetailOf("DD0001", "C01", freshData: false))
            {
                Assert.Equal(4, Screen.Row(screen.View("dgMain"), "OrderID = 'DD0001'")["SortingQuantity"]);
            }
        }

        [Fact]
        public void OverCreditStoreIsSavedOnlyForAUserWithTheRight()
        {
            using (Screen screen = DetailOf("DD0002", "C02"))
            {
                // Saving with nothing typed is refused first.
                screen.Click("btnSaveSorting", screen.Reply());
                Screen.SetCell(screen.View("dgDetail"), 0, "S2", 3);
                // For U01 the over-credit question is answered Yes. The no-right refusal and the
                // store's credit shortfall follow, and the form stays open.
                screen.Click("btnSaveSorting", screen.Reply(DialogResult.Yes), screen.Reply(), screen.Reply());
                Assert.Equal(new[] { "请输入配货数量", "渠道累计应收已超出信用额度，是否继续保存？", "累计应收超出信用额度，无超信用额度保存权限，不能保存！", "C02/上海店 渠道信用余额不足！" }, screen.Messages);
                Assert.False(screen.Form.IsDisposed);
            }
            using (Screen screen = DetailOf("DD0002", "C02", "U02"))
            {
                Screen.SetCell(screen.View("dgDetail"), 0, "S2", 3);
                // U02 gets the same question, and after Yes the save goes through.
                screen.Click("btnSaveSorting", screen.Reply(DialogResult.Yes), screen.Reply());
                Assert.Equal("配货成功", screen.Messages.Last());
            }
        }
    }
}
