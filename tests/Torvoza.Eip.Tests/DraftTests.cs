/*
 * Saves a draft of a partly allocated detail with btnTempSave, then opens a second Screen over the
 * same data and loads the draft through bteTemp. It checks that the header fields, ticked orders,
 * quantities and layout come back, and that the quantity is reserved again. SaveDraft answers the
 * success message and reads the draft number from it.
 */
using System.Linq;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid;
using Torvoza.Controls;
using Xunit;

namespace Torvoza.Eip.Tests
{
    public class DraftTests
    {
        private static string SaveDraft(Screen screen)
        {
            screen.Click("btnTempSave", screen.Reply());
            Assert.StartsWith("临时保存成功，临时单号为：", screen.Messages.Last());
            // The number is whatever follows the full-width colon in the last message; only the
            // second piece of the split is kept.
            return screen.Messages.Last().Split('：')[1];
        }

        [Fact]
        public void DraftComesBackWithItsQuantitiesReservedAgain()
        {
            // Declared outside the first using block so the second screen can look the draft up.
            string draftID;
            using (Screen screen = new Screen())
            {
                screen.PickWarehouse("W01");
                screen.PickQuota("A01");
                screen.FindAndTick("W01", new[] { "C01" }, new[] { "G001" }, "DD0001");
                screen.Get<MemoEdit>("txtRemark").EditValue = "先配北京";
                screen.Click("btnNext");
                Screen.SetCell(screen.View("dgDetail"), 0, "S2", 3);
                draftID = SaveDraft(screen);
            }
            using (Screen screen = new Screen(freshData: false))
            {
                // Picking the draft row by SmartSortingID restores the header: warehouse, remark
                // and quota. The quota button is left disabled, as it is once stores are set.
                screen.ClickEditButton("bteTemp", 0, Screen.PickRow("SmartSortingID", draftID));
                Assert.Equal("W01", screen.Get<SelectControl>("sltWarehouse").Value);
                Assert.Equal("先配北京", screen.Get<MemoEdit>("txtRemark").Text);
                Assert.Equal("A01", screen.Get<SelectControl>("sltAssignScalar").Value);
                Assert.False(screen.Get<SelectControl>("sltAssignScalar").Properties.Buttons[0].Enabled);
                Assert.True((bool)Screen.Row(screen.View("dgMain"), "OrderID = 'DD0001'")["Select"]);
                GridView detail = screen.View("dgDetail");
                Assert.Equal(3, Screen.Row(detail, "ColorID = '01'")["S2"]);
                // S2 stock reads 7 after the reload: the draft's 3 are reserved again against 10.
                Assert.Equal(7, Screen.FreshUsableStock("A01", "DD0001", "G001", "01", "S2"));
            }
        }

        [Fact]
        public void HorizontalDraftComesBackWithItsOrderColumns()
        {
            string draftID;
            using (Screen screen = new Screen())
            {
                screen.FindAndTick("W01", new[] { "C01", "C02" }, new[] { "G001" }, "DD0001", "DD0002");
                screen.Get<CheckEdit>("chkCustomerHorz").Checked = true;
                screen.Click("btnNext");
                Screen.SetCell(screen.View("dgDetailHorz"), 1, "DD0002", 3);
                draftID = SaveDraft(screen);
            }
            using (Screen screen = new Screen(freshData: false))
            {
                screen.ClickEditButton("bteTemp", 0, Screen.PickRow("SmartSortingID", draftID));
                // The draft also brings back the horizontal layout. Only DD0002's column holds the
                // 3; DD0001's stays 0.
                Assert.True(screen.Get<CheckEdit>("chkCustomerHorz").Checked);
                GridView detail = screen.View("dgDetailHorz");
                Assert.Equal(3, Screen.Row(detail, "ColorID = '01' AND FieldName = 'S2'")["DD0002"]);
                Assert.Equal(0, Screen.Row(detail, "ColorID = '01' AND FieldName = 'S2'")["DD0001"]);
                Assert.Equal(7, Screen.FreshUsableStock("A01", "DD0002", "G001", "01", "S2"));
            }
        }
    }
}
