/*
 * Checks the credit-detail tab, the saved choice of extra figure rows, and closing while allocated
 * rows are still open. Tests press buttons and edit grids through Screen, then read the message
 * texts and the form state. The second test opens another Screen with freshData false so that it
 * sees what the first one stored.
 */
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Grid;
using Torvoza.Controls;
using Xunit;

namespace Torvoza.Eip.Tests
{
    public class CreditAndClosingTests
    {
        [Fact]
        public void CreditDetailTabListsTheTickedOrdersStores()
        {
            using (Screen screen = new Screen())
            {
                screen.FindAndTick("W01", new[] { "C01", "C02" }, new[] { "G001" }, "DD0001", "DD0002");
                screen.Click("btnNext");
                screen.Click("btnNext");
                screen.Click("btnSearchCredit");
                GridView credit = screen.View("dgCreditDetail");
                // Rows come out per store in order: C01 with 30000 receivable and a 70000 balance,
                // C02 with 60000 and -10000. The LINQ flattens three fields of each row into one
                // sequence.
                Assert.Equal(new object[] { "C01", 30000m, 70000m, "C02", 60000m, -10000m },
                    Enumerable.Range(0, credit.RowCount).SelectMany(i => new[] { "Customer_ID", "AllCustomerAccount", "CreditBalanceAmount" }.Select(f => credit.GetRowCellValue(i, f))));
                Assert.Equal("信用余额", credit.Columns["CreditBalanceAmount"].Caption);
                Assert.False(credit.Columns["OutAmountJzb"].Visible);
            }
        }

        [Fact]
        public void SavedChoiceOfOtherInfoItemsComesBackTicked()
        {
            using (Screen screen = new Screen())
            {
                // DeliveryForWay is ticked through the editor's button 1, then button 0 is
                // clicked. The next screen shows the two default items plus this third one.
                screen.ClickEditButton("bcsOtherInfoItem", 1, Screen.TickRows("ItemName", new[] { "DeliveryForWay" }));
                screen.ClickEditButton("bcsOtherInfoItem", 0);
            }
            using (Screen screen = new Screen(freshData: false))
            {
                Assert.Equal("销售,待发,在途", screen.Get<ButtonEditCheckedMultiSelect>("bcsOtherInfoItem").Text);
            }
        }

        [Fact]
        public void ClosingWithRowsAsksAndDisposingFreesTheReservations()
        {
            using (Screen screen = new Screen())
            {
                screen.FindAndTick("W01", new[] { "C01" }, new[] { "G001" }, "DD0001");
                screen.Click("btnNext");
                // Typing 3 into S2 of the only row reserves it, 10 down to 7.
                Screen.SetCell(screen.View("dgDetail"), 0, "S2", 3);
                Assert.Equal(7, Screen.FreshUsableStock("A01", "DD0001", "G001", "01", "S2"));

                // Answering No to the exit question keeps the form open. Answering Yes disposes it
                // and frees the reservation, so S2 goes back to 10.
                screen.Click("btnCancel", screen.Reply(DialogResult.No));
                Assert.Equal(new[] { "配货未完成，请确认是否退出？" }, screen.Messages);
                Assert.True(screen.Form.Visible);
                screen.Click("btnCancel", screen.Reply(DialogResult.Yes));
                Assert.True(screen.Form.IsDisposed);
                Assert.Equal(10, Screen.FreshUsableStock("A01", "DD0001", "G001", "01", "S2"));
            }
        }
    }
}
