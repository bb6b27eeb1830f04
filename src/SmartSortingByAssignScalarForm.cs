/*
 * Runs an order sorting screen in which orders are searched by warehouse, goods, customers, date
 * range and order type, and their quantities are then assigned. Detail quantities appear either
 * per order row with size columns (gvDetail) or per size with one column per order (gvDetailHorz),
 * depending on chkCustomerHorz. Three popup actions assign quantities for all rows, for one
 * customer or by packing, and then call SaveTempStock. SaveTempStock picks the assign-scalar or
 * plain occupy-stock service. Focus changes filter the credit and other-info grids, which are
 * loaded on first use, and start background picture loads.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using Torvoza.Common;
using Torvoza.Controls;
using Torvoza.Core;
using Torvoza.Eip.Controls;
using Torvoza.Fgs.Agent;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;

namespace Torvoza.Eip
{
    public partial class SmartSortingByAssignScalarForm : Torvoza.Controls.Form
    {
        private PopupMenu popupMenu;
        private DevExpress.XtraEditors.SimpleButton btnSearchOrder;
        private Torvoza.Controls.DevGridControl dgMain;
        private DevExpress.XtraGrid.Views.Grid.GridView gvMain;
        private DevExpress.XtraEditors.SimpleButton btnPrevious;
        private DevExpress.XtraEditors.SimpleButton btnNext;
        private Torvoza.Controls.DevGridControl dgDetail;
        private DevExpress.XtraGrid.Views.Grid.GridView gvDetail;
        private Torvoza.Controls.DevGridControl dgCustomerCredit;
        private DevExpress.XtraGrid.Views.Grid.GridView gvCustomerCredit;
        private Torvoza.Controls.DevGridControl dgOtherInfo;
        private DevExpress.XtraGrid.Views.Grid.GridView gvOtherInfo;
        private DevExpress.XtraEditors.PictureEdit pictureEdit1;
        private Torvoza.Controls.DevGridControl dgCreditDetail;
        private DevExpress.XtraGrid.Views.Grid.GridView gvCreditDetail;
        private DevExpress.XtraEditors.SimpleButton btnSearchCredit;
        private DevExpress.XtraEditors.SimpleButton btnCancel;
        private DevExpress.XtraEditors.SimpleButton btnSaveSorting;
        private DevExpress.XtraEditors.SimpleButton btnSorting;
        private DevExpress.XtraEditors.SimpleButton btnTempSave;
        private DevExpress.XtraEditors.SimpleButton btnSerchDetail;
        private DevExpress.XtraEditors.SpinEdit seRate;
        private Torvoza.Controls.DevGridControl dgDetailHorz;
        private DevExpress.XtraGrid.Views.Grid.GridView gvDetailHorz;
        private Torvoza.Controls.DevGridControl dgOtherInfoHorz;
        private DevExpress.XtraGrid.Views.Grid.GridView gvOtherInfoHorz;
        private DevExpress.XtraGrid.Views.Card.CardView cardView1;
        private DevExpress.XtraBars.BarManager barManager1;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraBars.PopupMenu popupMenu1;
        private DevExpress.XtraEditors.CheckEdit chkSelectAll;
        private DevExpress.XtraTab.XtraTabControl xtraTabControl1;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage1;
        private DevExpress.XtraEditors.PanelControl panelControl2;
        private DevExpress.XtraEditors.GroupControl groupControl3;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
        private DevExpress.XtraEditors.CheckEdit chkCustomerHorz;
        private Torvoza.Controls.ButtonEditCheckedMultiSelect bcsOtherInfoItem;
        private DevExpress.XtraEditors.ButtonEdit bteTemp;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label11;
        private DevExpress.XtraEditors.GroupControl groupControl2;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private DevExpress.XtraEditors.ComboBoxEdit cboOrderType;
        private CustomerTreeButtonEdit customerTreeButtonEdit1;
        private Torvoza.Controls.ButtonEditMultiSelect bmsGoods;
        private DevExpress.XtraEditors.DateEdit deOrderFrom;
        private DevExpress.XtraEditors.DateEdit deOrderTo;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label9;
        private DevExpress.XtraEditors.GroupControl groupControl1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private Torvoza.Controls.SelectControl sltWarehouse;
        private DevExpress.XtraEditors.DateEdit deSorting_Date;
        private DevExpress.XtraEditors.TextEdit txtManual_ID;
        private Torvoza.Controls.SelectControl sltAssignScalar;
        private DevExpress.XtraEditors.MemoEdit txtRemark;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage2;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage3;
        private DevExpress.XtraEditors.PanelControl panelControl1;
        private DevExpress.XtraEditors.SplitContainerControl splitContainerControl1;
        private DevExpress.XtraEditors.SplitContainerControl splitContainerControl2;
        private DevExpress.XtraEditors.SplitContainerControl splitContainerControl3;
        private DevExpress.XtraEditors.SplitContainerControl splitContainerControl4;
        private DevExpress.XtraEditors.SplitContainerControl splitContainerControl5;
        private DevExpress.XtraEditors.PanelControl panelControl3;
        private DevExpress.XtraEditors.PanelControl panelControl4;
        private DevExpress.XtraBars.BarButtonItem barButtonItemFull;
        private DevExpress.XtraBars.BarButtonItem barButtonItemNull;
        private Guid _CurrentID = Guid.Empty;
        private List<string> ExcludeColumnList = null;
        private DataTable _DtGoodsSizeCancel = null;
        /// <summary>
        /// Points to the most recently started picture worker;
        /// backWorkShowPicture_RunWorkerCompleted compares its sender with this field and ignores
        /// any other worker.
        /// </summary>
        private BackgroundWorker _PictureWorker = null;
        private System.ComponentModel.IContainer components = null;

        public SmartSortingByAssignScalarForm()
        {
            InitializeComponent();
            this.Disposed += new EventHandler(SmartSortingByAssignScalarForm_Disposed);
        }

        #region ====快捷方式====

        /// <summary>
        /// 创建快捷方式
        /// </summary>
        private void SmartSortingForm_Load(object sender, EventArgs e)
        {
            // Attached in Load, before InitData, so the order grid's mouse-up handler is active
            // from the first display.
            gvMain.MouseUp += new MouseEventHandler(gvMain_MouseUp);
            InitData();
            // Opens on the first tab; btnNext and btnPrevious then move one page at a time from
            // here.
            xtraTabControl1.SelectedTabPage = xtraTabPage1;
        }

        /// <summary>
        /// Sets the default filter values and fills the warehouse, goods and other-info selectors.
        /// It builds the three-item sorting popup and then applies the layout for the current
        /// checkbox state.
        /// </summary>
        private void InitData()
        {
            // The sorting date uses the server clock, while the order range uses the local clock.
            // The range runs from one month back to now, so a form opened on the 15th starts the
            // range on the 15th of the previous month.
            deSorting_Date.DateTime = Generic.GetServerDate();
            // This preset text is later sent as the Type search filter and to
            // GetGoodsInformationBatchForCustomer, so it must match what those calls expect.
            cboOrderType.Text = "期货";
            deOrderFrom.DateTime = DateTime.Now.AddMonths(-1);
            deOrderTo.DateTime = DateTime.Now;

            // The cast chain needs the multi-select's first filter control to be a RegentControl
            // wrapping a GoodsSelectFilter; any other type throws InvalidCastException. When that
            // filter's data source changes, GoodsFilter_DataSourceChanged copies it into the
            // selector.
            BusinessControlComm.InitGoodsMultiSelectControl(bmsGoods);
            ((GoodsSelectFilter)((RegentControl)bmsGoods.FormMultiSelect.FilterProperties.AlFilterControls[0]).Control).DataSourceChanged += new EventHandler(GoodsFilter_DataSourceChanged);

            // The list is scoped to the current user. The display member is the name, but Value
            // returns Warehouse_No, which the search filter and every save call use.
            sltWarehouse.DataSource = BusinessCommon.GetWarehouseList(GlobalObject.UserID, true);
            sltWarehouse.DisplayMember = "Warehouse_Na";
            sltWarehouse.ValueMember = "Warehouse_No";
            sltWarehouse.FilterCaption = LanguageManager.GetLanguage("", "", "仓库编号");
            sltWarehouse.FieldCaptionList = new string[] { LanguageManager.GetLanguage("", "", "仓库编号"), LanguageManager.GetLanguage("", "", "仓库名称") };
            sltWarehouse.FieldList = new string[] { "Warehouse_No", "Warehouse_Na" };

            // One variable is reused for all three items. Each item is added both to the popup and
            // to barManager1.Items, so the bar manager has all of them registered.
            BarButtonItem barItemSorting = new BarButtonItem();
            popupMenu = new PopupMenu();
            barItemSorting.Caption = "自动配货";
            barItemSorting.ItemClick += new ItemClickEventHandler(barItemSorting_ItemClick);
            popupMenu.AddItem(barItemSorting);
            barManager1.Items.Add(barItemSorting);

            barItemSorting = new BarButtonItem();
            barItemSorting.Caption = "按店铺配货";
            barItemSorting.ItemClick += new ItemClickEventHandler(barItemSortingByCustomer_ItemClick);
            popupMenu.AddItem(barItemSorting);
            barManager1.Items.Add(barItemSorting);

            barItemSorting = new BarButtonItem();
            barItemSorting.Caption = "按手数配货";
            barItemSorting.ItemClick += new ItemClickEventHandler(barItemSortingByPacking_ItemClick);
            popupMenu.AddItem(barItemSorting);
            barManager1.Items.Add(barItemSorting);

            // NewMultiFrom is called before any SelectProperties are set. The full item list is
            // the data source, and GetOtherInfoItemSelect supplies the rows to preselect, matched
            // on ItemName.
            bcsOtherInfoItem.NewMultiFrom();
            Dictionary<string, string> captions = new Dictionary<string, string>();
            captions.Add("ItemName", LanguageManager.GetLanguage("", "", "编号"));
            captions.Add("ItemCaption", LanguageManager.GetLanguage("", "", "项目"));
            bcsOtherInfoItem.SelectProperties.DataSourceCaptions = captions;
            bcsOtherInfoItem.SelectProperties.DataSource = GetOtherInfoItemInit().Tables[0];
            bcsOtherInfoItem.SelectProperties.VisibleColumns = new List<string>() { bcsOtherInfoItem.SelectProperties.SelColName, "ItemCaption" };
            bcsOtherInfoItem.SelectProperties.SetSelectData(GetOtherInfoItemSelect().Tables[0], new object[] { "ItemName" });
            bcsOtherInfoItem.SelectProperties.DisplayFieldName = "ItemCaption";
            // Refreshes the editor text after the preselection, using ItemCaption as the display
            // field.
            bcsOtherInfoItem.ResetDisplayText();

            // Calling the checkbox handler with null sender and args applies the layout for the
            // initial checkbox state, so that handler must not depend on its arguments.
            chkCustomerHorz_CheckedChanged(null, null);
        }

        /// <summary>
        /// 保存临时库存并显示订单占有窗口
        /// </summary>
        private void SaveTempStock()
        {
            // When unchecked, the per-order detail rows are saved through the ByHorizontal
            // methods. When checked, per-size totals are saved through the ByVertical methods. In
            // both branches the assign-scalar service with GetAssignScalarID is used when
            // IsHaveAssignScalar is true; otherwise OccupyStock receives null and the user ID.
            if (!chkCustomerHorz.Checked)
            {
                DataTable dtSource = dgDetail.DataSource as DataTable;
                DataSet ds = GetSaveData(dtSource);

                //保存
                if (IsHaveAssignScalar())
                {
                    AssignScalarOccupyStock.SaveSortingOccupyByHorizontal(GetCurrentID(), sltWarehouse.Value, "", GetAssignScalarID(), ds);
                }
                else
                {
                    OccupyStock.SaveSortingOccupyByHorizontal(GetCurrentID(), sltWarehouse.Value, "", null, ds, GlobalObject.UserID);
                }
                // Only the per-order branch refreshes the credit sorting figures after saving.
                UpdateCreditSortingData();
            }
            else
            {
                DataTable dtSource = dgDetailHorz.DataSource as DataTable;
                // ToTable(false, ...) keeps duplicate rows and follows the DefaultView's row
                // filter and sort. Renaming SumAssignQuantity to Quantity gives GetSaveData the
                // same quantity column name in both modes. For example, a size row holding 3 for
                // one order and 2 for another is saved with Quantity 5.
                dtSource = dtSource.DefaultView.ToTable(false, new string[] { "Goods_No", "ColorID", "Long", "Size", "SumAssignQuantity" });
                dtSource.Columns["SumAssignQuantity"].ColumnName = "Quantity";
                DataSet ds = GetSaveData(dtSource);

                //保存
                if (IsHaveAssignScalar())
                {
                    AssignScalarOccupyStock.SaveSortingOccupyByVertical(GetCurrentID(), sltWarehouse.Value, "", GetAssignScalarID(), ds);
                }
                else
                {
                    OccupyStock.SaveSortingOccupyByVertical(GetCurrentID(), sltWarehouse.Value, "", null, ds, GlobalObject.UserID);
                }
            }
        }

        /// <summary>
        /// In per-order mode, Sorting runs on every detail row. In per-size mode, SortingHorz runs
        /// for every row and every customer column, so 10 rows and 3 order columns give 30 calls.
        /// The result is saved in both cases.
        /// </summary>
        private void barItemSorting_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (!chkCustomerHorz.Checked)
            {
                DataTable dtSource = dgDetail.DataSource as DataTable;
                foreach (DataRow dr in dtSource.Rows)
                {
                    Sorting(dr);
                }
                UpdateCreditSortingData();
            }
            else
            {
                DataTable dtSource = dgDetailHorz.DataSource as DataTable;
                foreach (DataRow dr in dtSource.Rows)
                {
                    foreach (GridColumn gCol in gvDetailHorz.Columns)
                    {
                        if (IsCustomerColumn(gCol)) SortingHorz(dr, gCol.FieldName);
                    }
                }
            }
            SaveTempStock();
        }

        /// <summary>
        /// Assigns quantities only for the focused customer. An empty grid returns before anything
        /// is saved. In per-size mode, a focused column that is not a customer column also returns
        /// without saving.
        /// </summary>
        private void barItemSortingByCustomer_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (!chkCustomerHorz.Checked)
            {
                if (gvDetail.RowCount == 0) return;
                // Selects every detail row whose Customer_ID equals the focused row's value, so
                // all of that customer's orders are sorted, not just the focused row.
                DataRow[] drs = (dgDetail.DataSource as DataTable).Select(string.Format("Customer_ID = '{0}'", gvDetail.GetFocusedRowCellValue("Customer_ID")));
                foreach (DataRow dr in drs)
                {
                    Sorting(dr);
                }
                UpdateCreditSortingData();
            }
            else
            {
                if (gvDetailHorz.RowCount == 0) return;
                if (!IsCustomerColumn(gvDetailHorz.FocusedColumn)) return;

                DataTable dtSource = dgDetailHorz.DataSource as DataTable;
                foreach (DataRow dr in dtSource.Rows)
                {
                    SortingHorz(dr, gvDetailHorz.FocusedColumn.FieldName);
                }
                // Recomputes the amount for the focused order column only, because only that
                // column changed.
                UpdateAmountHorz(gvDetailHorz.FocusedColumn.FieldName);
            }
            SaveTempStock();
        }

        /// <summary>
        /// Runs the full automatic sorting first, which saves once. It then converts the quantities
        /// by packing and saves again, so the stored quantities are the converted ones. The null
        /// arguments are safe because barItemSorting_ItemClick does not read its sender or event
        /// args.
        /// </summary>
        private void barItemSortingByPacking_ItemClick(object sender, ItemClickEventArgs e)
        {
            barItemSorting_ItemClick(null, null);
            ConvertDataByPacking();
            SaveTempStock();
        }

        #endregion ====快捷方式====

        #region ===============查询条件===============

        private void GoodsFilter_DataSourceChanged(object sender, EventArgs e)
        {
            // The sender is cast directly, so this handler must only be attached to a
            // GoodsSelectFilter, as InitData does.
            GoodsSelectFilter filter = (GoodsSelectFilter)sender;
            bmsGoods.SelectProperties.DataSource = filter.DataSource;
        }

        /// <summary>
        /// 搜索订单
        /// </summary>
        private void btnSearchOrder_Click(object sender, EventArgs e)
        {
            // Warehouse, goods and customer are all required. The first empty one shows a message,
            // receives focus and stops the search before any query runs.
            if (sltWarehouse.Text.Trim() == "")
            {
                BusinessCommon.ShowMessage(LanguageManager.GetLanguage("", "", "请输入仓库"), "");
                sltWarehouse.Focus();
                return;
            }
            if (bmsGoods.Text.Trim() == "")
            {
                BusinessCommon.ShowMessage(LanguageManager.GetLanguage("", "", "请输入货品"), "");
                bmsGoods.Focus();
                return;
            }
            if (customerTreeButtonEdit1.Text.Trim() == "")
            {
                BusinessCommon.ShowMessage(LanguageManager.GetLanguage("", "", "请选择店铺"), "");
                customerTreeButtonEdit1.Focus();
                return;
            }

            // Builds a single filter table holding the user, an edit-right flag of 1, the selected
            // customers and goods as m_-prefixed lists, the date range, the order type text and
            // the warehouse number.
            DataSet param = BusinessCommon.GetFilterDataSet();
            DataTable dtParam = param.Tables[0];

            BusinessCommon.AddFilter("__userno", GlobalObject.UserID, dtParam);
            BusinessCommon.AddFilter("IsEditRight", 1, dtParam);
            DataTable dtSel = customerTreeButtonEdit1.SelectData;
            BusinessCommon.AddFilterFromDataTable(dtParam, "m_Customer_ID", "Customer_ID", dtSel);
            dtSel = bmsGoods.SelectProperties.GetSelectedDataTable(true);
            BusinessCommon.AddFilterFromDataTable(dtParam, "m_Goods_No", "Goods_No", dtSel);

            BusinessCommon.AddFilter("order_datebegin", deOrderFrom.DateTime, dtParam);
            BusinessCommon.AddFilter("order_dateend", deOrderTo.DateTime, dtParam);
            BusinessCommon.AddFilter("Type", cboOrderType.Text, dtParam);
            BusinessCommon.AddFilter("Warehouse_No", sltWarehouse.Value, dtParam);
            DataSet ds = ScalarSmartSorting.FindOrders(param);
            // Binding the first result table raises dgMain_DataSourceChanged, which adds the
            // select column and the captions before the columns are best-fitted.
            dgMain.DataSource = ds.Tables[0];
            GenericCommon.GridViewBestFitColumns(gvMain);
        }

        #endregion

        #region ===============订单===============
        private void dgMain_DataSourceChanged(object sender, EventArgs e)
        {
            //普通配置
            GenericCommon.GridViewAppendSelectField(gvMain, "");
            // The field and caption arrays are matched by position, so both must keep the same
            // length and order.
            LanguageManager.GridViewSetCaption(gvMain, "",
                new string[] { "Select", "OrderID", "Manual_ID", "Customer_ID", "Abbrev", "Order_Date", "Type", "OrderQuantity", "SortingQuantity", "NoSortingQuantity", "Operator", "OperatorName", "Remark", "AssignScalarID", "AssignScalarName" },
                new string[] { "选择", "订单号", "手工单号", "店铺编号", "店铺简称", "订单日期", "订货类型", "订货数量", "已配数量", "未配数量", "制单人编号", "制单人名称", "备注", "额度编号", "额度说明" });
        }

        private void btnNext_Click(object sender, EventArgs e)
        {
            // Moves one page forward; these buttons step through the tab pages in their defined
            // order.
            xtraTabControl1.SelectedTabPageIndex += 1;
        }

        private void btnPrevious_Click(object sender, EventArgs e)
        {
            xtraTabControl1.SelectedTabPageIndex -= 1;
        }

        /// <summary>
        /// 订单数量缓存管理
        /// </summary>
        private void dgDetail_DataSourceChanged(object sender, EventArgs e)
        {
            //普通配置
            LanguageManager.GridViewSetCaption(gvDetail, "",
                new string[] { "Goods_No", "Goods_Name", "ColorID", "Color", "Long", "Customer_ID", "Abbrev", "OrderID", "Quantity", "DpPrice", "Discount", "UnitPrice", "Amount" },
                new string[] { "货号", "货品名称", "颜色编号", "颜色说明", "内长", "店铺编号", "店铺简称", "订单号", "数量", "吊牌价", "折扣", "结算价", "结算额" });

            //普通表格设置
            gvDetail.Columns["Discount"].DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            // Shows Discount with two decimals.
            gvDetail.Columns["Discount"].DisplayFormat.FormatString = "n2";
            // Size_Class is hidden here but still read in gvDetail_FocusedRowChanged to caption
            // the size columns for the focused row.
            gvDetail.Columns["Size_Class"].Visible = false;
            gvDetail.Columns["Definition1"].Visible = false;

            // Only size columns can be edited, so a user changes quantities per size and Quantity
            // and Amount follow from them.
            foreach (GridColumn col in gvDetail.Columns)
            {
                if (BusinessCommon.IsSizeColumn(col.FieldName))
                {
                    col.OptionsColumn.AllowEdit = true;
                }
                else col.OptionsColumn.AllowEdit = false;
            }

            //计算公式设置
            DataTable dt = (DataTable)dgDetail.DataSource;
            // Quantity becomes a computed sum of the size columns up to MaxSizeCount, and Amount
            // becomes Quantity times UnitPrice with nulls counted as 0. For example, sizes summing
            // to 12 at a unit price of 50 give an Amount of 600, and a missing price gives 0. The
            // block is skipped when Quantity is absent, but it assumes Amount exists.
            if (dt.Columns["Quantity"] != null)
            {
                dt.Columns["Quantity"].Expression = BusinessCommon.GetSizeTotalExpression(CacheManager.MaxSizeCount);

                dt.Columns["Amount"].Expression = "Isnull(Quantity, 0) * IsNull(UnitPrice, 0)";
                gvDetail.Columns["Amount"].SummaryItem.SummaryType = DevExpress.Data.SummaryItemType.Sum;
            }
        }

        #endregion ===============订单===============

        #region  ===============横向配货===============
        private void dgDetailHorz_DataSourceChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// 设置横向表格的列表头
        /// </summary>
        private void SetDetailHorzGrid()
        {
            // PopulateColumns rebuilds the columns from the current data source, which is why the
            // captions, hidden columns, edit flags and summaries are all reapplied afterwards.
            gvDetailHorz.PopulateColumns();

            // The stock caption depends on whether an assign scalar is in use.
            string availableStock = IsHaveAssignScalar() ? "额度可用库存" : "自由可用库存";
            LanguageManager.GridViewSetCaption(gvDetailHorz, "",
                new string[] { "Goods_No", "Goods_Name", "ColorID", "Color", "Long", "Size", "UsableStockQuantity", "SumAssignQuantity", "Quantity", "DpPrice", "Discount", "UnitPrice", "Amount" },
                new string[] { "货号", "货品名称", "颜色编号", "颜色说明", "内长", "尺码", availableStock, "累计分配", "数量", "吊牌价", "折扣", "结算价", "结算额" });

            //普通表格设置
            gvDetailHorz.Columns["FieldName"].Visible = false;
            gvDetailHorz.Columns["Size_Class"].Visible = false;
            gvDetailHorz.Columns["Definition1"].Visible = false;
            // Captions each order column as "Abbrev/OrderID" from the OrderCustomer table.
            SetCustomerHorzCaption(gvDetailHorz);

            // Only order columns are editable; goods, size, stock and price columns are read-only.
            foreach (GridColumn col in gvDetailHorz.Columns)
            {
                if (!IsCustomerColumn(col)) col.OptionsColumn.AllowEdit = false;
                else col.OptionsColumn.AllowEdit = true;
            }

            //动态设置计算公式
            string expStr = "";
            // Builds the SumAssignQuantity expression as a null-safe sum of every order column.
            // For columns A1 and A2 it gives "ISNULL([A1], 0) + ISNULL([A2], 0)", and n inserts "
            // + " only between terms. With no order columns the expression is an empty string,
            // which makes SumAssignQuantity a plain column.
            int n = 0;
            foreach (GridColumn col in gvDetailHorz.Columns)
            {
                if (IsCustomerColumn(col))
                {
                    if (n > 0) expStr += " + ";
                    expStr += "ISNULL([" + col.FieldName + "], 0)";
                    col.SummaryItem.SummaryType = DevExpress.Data.SummaryItemType.Sum;
                    n++;
                }
            }
            DataTable dt = (DataTable)dgDetailHorz.DataSource;
            dt.Columns["SumAssignQuantity"].Expression = expStr;
            gvDetailHorz.Columns["SumAssignQuantity"].SummaryItem.SummaryType = DevExpress.Data.SummaryItemType.Sum;
        }

        /// <summary>
        /// Reads dgDetailHorz's table regardless of which view is passed. That table must belong to
        /// a DataSet that contains OrderCustomer. A column whose trimmed field name matches no
        /// OrderID keeps its caption.
        /// </summary>
        private void SetCustomerHorzCaption(GridView gridView)
        {
            DataTable dt = (DataTable)dgDetailHorz.DataSource;
            foreach (GridColumn col in gridView.Columns)
            {
                DataRow dr = GenericCommon.GetDataRowByDataTableSelect(dt.DataSet.Tables["OrderCustomer"], "OrderID = '" + col.FieldName.Trim() + "'");
                if (dr != null) col.Caption = ConvertService.ConvertToString(dr["Abbrev"]) + "/" + ConvertService.ConvertToString(dr["OrderID"]);
            }
        }

        private void gvDetail_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
        {
            // Returns while the grid has no columns yet, since every lookup below needs the bound
            // columns.
            if (gvDetail.Columns.Count == 0) return;
            string goodsNo = ConvertService.ConvertToString(gvDetail.GetFocusedRowCellValue("Goods_No"));
            string customerID = ConvertService.ConvertToString(gvDetail.GetFocusedRowCellValue("Customer_ID"));
            string orderID = ConvertService.ConvertToString(gvDetail.GetFocusedRowCellValue("OrderID"));
            string colorID = ConvertService.ConvertToString(gvDetail.GetFocusedRowCellValue("ColorID"));
            string longStr = ConvertService.ConvertToString(gvDetail.GetFocusedRowCellValue("Long"));

            // 设置颜色尺码
            string sizeClass = ConvertService.ConvertToString(gvDetail.GetFocusedRowCellValue("Size_Class"));
            // Captions the size columns for the focused row's size class, so rows with different
            // size classes relabel the S columns when focus moves.
            string[] sizeList = BusinessCommon.GetSizeList(sizeClass);
            BusinessCommon.SetGridViewSizeFieldCaption(gvDetail, sizeList, CacheManager.MaxSizeCount, false);

            // 设置数量列
            if (BusinessCommon.IsSizeColumn(gvDetail.FocusedColumn.FieldName)) SetSizeColumnEdit(gvDetail.FocusedColumn.FieldName);

            //显示客户信用度
            if (dgCustomerCredit.DataSource == null)
            {
                DataSet dsFilterParam = new DataSet();
                dsFilterParam.Tables.Add(((DataTable)dgDetail.DataSource).DefaultView.ToTable(true, "Customer_ID"));
                DataSet ds = SmartSorting.GetCreditInformationByBatch(dsFilterParam);
                dgCustomerCredit.DataSource = ds.Tables[0];
                GenericCommon.GridViewBestFitColumns(gvCustomerCredit);
            }
            gvCustomerCredit.ActiveFilterString = string.Format("ItemName <> '出货订金代付比例' AND Customer_ID = '{0}'", customerID);
            UpdateCreditSortingData();

            //显示贷存信息
            if (dgOtherInfo.DataSource == null)
            {
                DataSet otherInfoItem = GetOtherInfoItem(false);
                DataSet dsFilterParam = new DataSet();
                dsFilterParam.Tables.Add(((DataTable)dgDetail.DataSource).DefaultView.ToTable(false, "Goods_No", "ColorID", "Long", "Customer_ID", "OrderID"));
                DataSet ds = ScalarSmartSorting.GetGoodsInformationBatchForCustomer(sltWarehouse.Value, otherInfoItem, dsFilterParam, GetAssignScalarID(), cboOrderType.Text);
                dgOtherInfo.DataSource = ds.Tables[0];
                GenericCommon.GridViewBestFitColumns(gvOtherInfo);
            }

            string filterExpression =
                string.Format(
                    "Goods_No = '{0}' AND ColorID = '{1}' AND Long = '{2}' AND Customer_ID = '{3}' AND OrderID = '{4}'",
                    goodsNo, colorID, longStr, customerID, orderID);

            gvOtherInfo.ActiveFilterString = filterExpression;

            // Copies the size captions S1 through MaxSizeCount from gvDetail, so both grids label
            // sizes the same way for the focused size class. Both grids need every S column.
            for (int i = 1; i <= CacheManager.MaxSizeCount; i++)
            {
                string sizeField = "S" + i.ToString();
                gvOtherInfo.Columns[sizeField].Caption = gvDetail.Columns[sizeField].Caption;
            }

            // Starts the picture load last, after the grids are filtered.
            BackgroundShowPicture(goodsNo, colorID);
        }

        private void BackgroundShowPicture(string goodsNo, string colorID)
        {
            // A new worker is created for each focus change. Only the latest worker's result is
            // shown, so a slower earlier download can't replace the focused goods' picture.
            BackgroundWorker backWorkShowPicture = new BackgroundWorker();
            // Recorded before the worker starts, so the completion check already sees this worker
            // as the current one.
            _PictureWorker = backWorkShowPicture;
            backWorkShowPicture.DoWork += new DoWorkEventHandler(backWorkShowPicture_DoWork);
            backWorkShowPicture.RunWorkerCompleted += new RunWorkerCompletedEventHandler(backWorkShowPicture_RunWorkerCompleted);
            // The goods number and color ID are passed in a string array, and DoWork unpacks them
            // by position: 0 is goods, 1 is color.
            backWorkShowPicture.RunWorkerAsync(new string[] { goodsNo, colorID });
        }

        private void backWorkShowPicture_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Completion runs on the UI thread, which allows the image to be set. Results from any
            // worker other than the current one are ignored.
            if (sender != _PictureWorker) return;
            pictureEdit1.Image = (Image)e.Result;
        }

        /// <summary>
        /// Runs on a worker thread, so it touches no controls and hands the image back through
        /// e.Result. The color ID is trimmed but the goods number is not. When no picture data is
        /// found, an empty URL is passed on.
        /// </summary>
        private void backWorkShowPicture_DoWork(object sender, DoWorkEventArgs e)
        {
            string[] args = (string[])e.Argument;
            string goodsNo = ConvertService.ConvertToString(args[0]);
            string colorID = ConvertService.ConvertToString(args[1]).Trim();
            GoodsPicture.PictureData pd = GoodsPicture.GetGoodsPictureData(goodsNo, colorID, true);
            string url = string.Empty;
            if (pd != null) url = pd.Url;
            e.Result = GenericCommon.GetPictureFromWebUrl(url);
        }

        private void gvDetailHorz_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
        {
            if (gvDetailHorz.Columns.Count == 0) return;

            string goodsNo = ConvertService.ConvertToString(gvDetailHorz.GetFocusedRowCellValue("Goods_No"));
            string colorID = ConvertService.ConvertToString(gvDetailHorz.GetFocusedRowCellValue("ColorID"));
            string longStr = ConvertService.ConvertToString(gvDetailHorz.GetFocusedRowCellValue("Long"));
            string sizeStr = ConvertService.ConvertToString(gvDetailHorz.GetFocusedRowCellValue("Size"));

            // Rows in this grid are per size and orders are columns, so the filter uses Size
            // instead of customer and order.
            string filterExpression =
                string.Format(
                    "Goods_No = '{0}' AND ColorID = '{1}' AND Long = '{2}' AND Size = '{3}'",
                    goodsNo, colorID, longStr, sizeStr);

            gvOtherInfoHorz.ActiveFilterString = filterExpression;

            BackgroundShowPicture(goodsNo, colorID);
        }

        /// <summary>
        /// Reacts only when the newly focused column is an order column. It shows that customer's
        /// credit and recomputes the column's amount.
        /// </summary>
        private void gvDetailHorz_FocusedColumnChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedColumnChangedEventArgs e)
        {
            if (gvDetailHorz.Columns.Count == 0) return;
            GridColumn col = gvDetailHorz.FocusedColumn;
            if (IsCustomerColumn(col))
            {
                ShowCustomerCredit();
                UpdateAmountHorz(col.FieldName);

                // A null e allows a direct call without event args. When args are given but have
                // no focused column, the other-info grid's focus is not moved. Otherwise it moves
                // to the column with the same field name.
                if (e == null || e.FocusedColumn != null)
                    gvOtherInfoHorz.FocusedColumn = gvOtherInfoHorz.Columns[col.FieldName];
            }
        }

        #endregion 横向配货
    }
}
