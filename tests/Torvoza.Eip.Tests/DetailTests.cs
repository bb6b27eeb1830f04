/*
 * Covers the move from the order list to the detail tab with btnNext: the detail grid, the figure
 * rows picked in bcsOtherInfoItem, the store's credit rows and the goods picture. It also checks
 * the refusals when no order is ticked or when the ticked orders sit under different quotas, and a
 * reload by a second detail search. QuotaStores holds two stores whose orders can be taken
 * together.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTab;
using Xunit;

namespace Torvoza.Eip.Tests
{
    public class DetailTests
    {
        private static readonly string[] QuotaStores = { "C01", "C02" };

        [Fact]
        public void NextLoadsTheDetailWithTheFocusedLinesFiguresCreditAndPicture()
        {
            using (Screen screen = new Screen())
            {
                screen.FindAndTick("W01", QuotaStores, new[] { "G001" }, "DD0001", "DD0002");
                // Ticking BalanceScalar and FuturesNoSorting adds two figure rows, which land at
                // positions 7 and 9 among the ten.
                screen.ClickEditButton("bcsOtherInfoItem", 1, Screen.TickRows("ItemName", new[] { "BalanceScalar", "FuturesNoSorting" }));
                screen.Click("btnNext");
                Assert.Same(screen.Get<XtraTabPage>("xtraTabPage2"), screen.Get<XtraTabControl>("xtraTabControl1").SelectedTabPage);
                GridView detail = screen.View("dgDetail");
                // Three rows: DD0001 has colours 01 and 02, and DD0002 has colour 01.
                Assert.Equal(3, detail.RowCount);
                Assert.Equal("DD0001", detail.GetFocusedRowCellValue("OrderID"));
                Assert.Equal("XL", detail.Columns["S4"].Caption);
                Assert.False(detail.Columns["Goods_No"].OptionsColumn.AllowEdit);

                GridView figures = screen.View("dgOtherInfo");
                Assert.Equal(new[] { "额度可用库存", "欠数", "订数", "吊牌价", "折扣", "结算价", "销售", "额度库存", "待发", "期货未配" },
                    Enumerable.Range(0, figures.RowCount).Select(i => figures.GetRowCellValue(i, "ItemName")));
                // Row 0 is usable quota stock, 10 in S2; row 1 is the owed figure, 4.
                Assert.Equal(10, figures.GetRowCellValue(0, "S2"));
                Assert.Equal(4, figures.GetRowCellValue(1, "S2"));
                // Rows 7 and 9 are read across S1..S6. The quota stock 6,10,6,5,2,2 matches the
                // horizontal grid's usable stock; the unallocated futures are 3,5,5,3,1,1.
                Assert.Equal(new object[] { 6, 10, 6, 5, 2, 2, 3, 5, 5, 3, 1, 1 },
                    new[] { 7, 9 }.SelectMany(i => Enumerable.Range(1, 6).Select(s => figures.GetRowCellValue(i, "S" + s))));

                GridView credit = screen.View("dgCustomerCredit");
                Assert.Equal(new[] { "信用额度", "累计应收", "本次配货", "订金代付", "可用信用" },
                    Enumerable.Range(0, credit.RowCount).Select(i => credit.GetRowCellValue(i, "ItemName")));
                // Row 4 is available credit: 70000 for the focused store C01.
                Assert.Equal(70000m, credit.GetRowCellValue(4, "ItemValue"));

                PictureEdit picture = screen.Get<PictureEdit>("pictureEdit1");
                // The picture arrives later, so the test pumps the message loop for at most 100
                // rounds of 20 ms, about two seconds, and stops once an image is set.
                for (int i = 0; i < 100 && picture.Image == null; i++)
                {
                    Application.DoEvents();
                    System.Threading.Thread.Sleep(20);
                }
                Assert.NotNull(picture.Image);
            }
        }

        [Fact]
        public void NextWithoutATickedOrderIsRefused()
        {
            using (Screen screen = new Screen())
            {
                screen.FindAndTick("W01", QuotaStores, new[] { "G001" });
                // With no order ticked, btnNext answers with a message and the first tab stays
                // selected.
                screen.Click("btnNext", screen.Reply());
                Assert.Equal(new[] { "请选择订单" }, screen.Messages);
                Assert.Same(screen.Get<XtraTabPage>("xtraTabPage1"), screen.Get<XtraTabControl>("xtraTabControl1").SelectedTabPage);
            }
        }

        [Fact]
        public void OrdersUnderDifferentQuotasAreRefused()
        {
            using (Screen screen = new Screen())
            {
                // DD0001 and DD0004 sit under different quotas, so the pair is refused and the
                // detail grid stays empty.
                screen.FindAndTick("W01", new[] { "C01", "C04" }, new[] { "G001" }, "DD0001", "DD0004");
                screen.Click("btnNext", screen.Reply());
                Assert.Equal(new[] { "选择订单和额度管理不匹配请检查" }, screen.Messages);
                Assert.Same(screen.Get<XtraTabPage>("xtraTabPage1"), screen.Get<XtraTabControl>("xtraTabControl1").SelectedTabPage);
                Assert.Equal(0, screen.View("dgDetail").RowCount);
            }
        }

        [Fact]
        public void ASecondDetailSearchReloadsTheFiguresAndCredit()
        {
            using (Screen screen = new Screen())
            {
                screen.FindAndTick("W01", new[] { "C01", "C04" }, new[] { "G001" }, "DD0001");
                screen.Click("btnNext");
                screen.Click("btnPrevious");
                GridView orders = screen.View("dgMain");
                // After going back, DD0001 is unticked and DD0004 is ticked before the detail is
                // searched again.
                Screen.SetCell(orders, Screen.RowOf(orders, "OrderID", "DD0001"), "Select", false);
                Screen.SetCell(orders, Screen.RowOf(orders, "OrderID", "DD0004"), "Select", true);
                screen.Click("btnNext");
                screen.Click("btnSerchDetail");

                Assert.Equal("DD0004", screen.View("dgDetail").GetFocusedRowCellValue("OrderID"));
                GridView figures = screen.View("dgOtherInfo");
                // The first figure row now carries a different label, free usable stock, with 6 in
                // S2, and available credit becomes 50000. Both grids were rebuilt for the new
                // order.
                Assert.Equal("自由可用库存", figures.GetRowCellValue(0, "ItemName"));
                Assert.Equal(6, figures.GetRowCellValue(0, "S2"));
                Assert.Equal(50000m, screen.View("dgCustomerCredit").GetRowCellValue(4, "ItemValue"));
            }
        }
    }
}
