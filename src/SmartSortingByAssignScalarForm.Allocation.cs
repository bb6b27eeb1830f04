/*
 * Allocates usable stock to customer orders in one of two layouts, chosen by chkCustomerHorz. The
 * vertical layout has one detail row per order with size columns S1..Sn; the horizontal layout has
 * one row per goods/color/length/size with one column per order ID. btnSerchDetail_Click loads the
 * data for the active layout and binds the detail, figures and credit grids; Sorting and
 * SortingHorz then fill quantities as the lesser of owed quantity and remaining stock, scaled by
 * seRate. Each edited cell saves a column total as stock occupation and recomputes the customer's
 * credit rows.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using Torvoza.Common;
using Torvoza.Controls;
using Torvoza.Core;
using Torvoza.Fgs.Agent;

namespace Torvoza.Eip
{
    public partial class SmartSortingByAssignScalarForm : Torvoza.Controls.Form
    {
        /// <summary>
        /// Filters the credit grid to the customer that owns the focused order column and hides the
        /// rate row. When the focused column is not an order column, the filter is left unchanged.
        /// If no OrderCustomer row matches, customerID stays empty and the filter matches only rows
        /// whose Customer_ID is empty.
        /// </summary>
        private void ShowCustomerCredit()
        {
            if (!IsCustomerColumn(gvDetailHorz.FocusedColumn)) return;
            DataTable dtDetailHorz = dgDetailHorz.DataSource as DataTable;
            string customerID = "";
            // In the horizontal layout each order column is named by its order ID, so the field
            // name serves directly as the lookup key.
            string orderID = gvDetailHorz.FocusedColumn.FieldName;
            DataRow dr = dtDetailHorz.DataSet.Tables["OrderCustomer"].GetDataRowByDataTableSelect("OrderID = '" + orderID + "'");
            if (dr != null) customerID = ConvertService.ConvertToString(dr["Customer_ID"]);
            gvCustomerCredit.ActiveFilterString
                = string.Format("ItemName <> '出货订金代付比例' AND Customer_ID = '{0}'", customerID);
        }

        /// <summary>
        /// Builds the figure rows requested from the server, each as an ItemName key plus caption.
        /// A stock row is added only in the vertical layout: RemainScalar when an allocation scalar
        /// applies, otherwise AutoUsableStock. The owed-quantity row is always added. With
        /// onlyGetBase false, the order-quantity and price rows are added as well, together with
        /// whatever is picked in bcsOtherInfoItem.
        /// </summary>
        private DataSet GetOtherInfoItem(bool onlyGetBase)
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("ItemName", typeof(string));
            dt.Columns.Add("ItemCaption", typeof(string));

            if (!chkCustomerHorz.Checked)
            {
                if (IsHaveAssignScalar())
                {
                    dt.Rows.Add(new object[] { "RemainScalar", "额度可用库存" });
                }
                else
                {
                    dt.Rows.Add(new object[] { "AutoUsableStock", "自由可用库存" });
                }
            }
            dt.Rows.Add(new object[] { "OrderOweDetail", "欠数" });

            DataSet ds;
            if (!onlyGetBase)
            {
                dt.Rows.Add(new object[] { "OrderDetail", "订数" });
                dt.Rows.Add(new object[] { "DpPrice", "吊牌价" });
                dt.Rows.Add(new object[] { "Discount", "折扣" });
                dt.Rows.Add(new object[] { "BalancePrice", "结算价" });

                DataTable dtSelect = this.bcsOtherInfoItem.SelectProperties.GetSelectedDataTable(true);
                // dt has no primary key, so Merge appends the selected rows after the fixed ones
                // rather than matching them against existing rows.
                dt.Merge(dtSelect);
            }
            ds = dt.GetDataTableDataSet();
            // When GetDataTableDataSet yields null, the fixed default list from
            // GetOtherInfoItemInit is used instead.
            if (ds == null) ds = GetOtherInfoItemInit();
            return ds;
        }

        /// <summary>
        /// Returns the default six-item figure list as a one-table DataSet, with the same two
        /// columns that GetOtherInfoItem builds.
        /// </summary>
        private DataSet GetOtherInfoItemInit()
        {
            DataSet ds = new DataSet();

            DataTable dt = new DataTable();
            ds.Tables.Add(dt);

            dt.Columns.Add("ItemName", typeof(string));
            dt.Columns.Add("ItemCaption", typeof(string));

            dt.Rows.Add(new object[] { "SalesData", "销售" });
            dt.Rows.Add(new object[] { "BalanceScalar", "额度库存" });
            dt.Rows.Add(new object[] { "WaitDelivery", "待发" });
            dt.Rows.Add(new object[] { "DeliveryForWay", "在途" });
            dt.Rows.Add(new object[] { "FuturesNoSorting", "期货未配" });
            dt.Rows.Add(new object[] { "HistoryDelivery", "历史发货" });

            return ds;
        }

        /// <summary>
        /// Reads the user's saved output settings for this screen and returns only their Caption
        /// values, in a one-column ItemName table.
        /// </summary>
        private DataSet GetOtherInfoItemSelect()
        {
            DataSet ds = new DataSet();

            DataTable dt = new DataTable();
            ds.Tables.Add(dt);
            dt.Columns.Add("ItemName", typeof(string));
            DataSet dtItem = Fgs.Agent.Generic.SelectOutSettingData(GlobalObject.UserID, "SmartSortingByAssignScalar");
            // The full settings DataSet is kept on the selector's Tag, so other code can reach the
            // complete rows and not just the captions returned here.
            bcsOtherInfoItem.Tag = dtItem;
            foreach (DataRow dr in dtItem.Tables[0].Rows)
            {
                dt.Rows.Add(new object[] { dr["Caption"] });
            }
            return ds;
        }

        private void gvOtherInfo_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
        {
        }

        /// <summary>
        /// Runs on each rebind of the vertical figures grid. It sets the captions, best-fits the
        /// columns, shows Discount with two decimals and hides the key columns.
        /// </summary>
        private void dgOtherInfo_DataSourceChanged(object sender, EventArgs e)
        {
            gvOtherInfo.GridViewSetCaption("", new string[] { "ItemName", "Quantity", "DpPrice", "Discount", "BalancePrice", "BalanceAmount" }
            , new string[] { " ", "合计", "吊牌价", "折扣", "结算价", "结算额" });
            gvOtherInfo.GridViewBestFitColumns();
            gvOtherInfo.Columns["Discount"].DisplayFormat.FormatType = FormatType.Numeric;
            gvOtherInfo.Columns["Discount"].DisplayFormat.FormatString = "n2";

            // These key columns stay in the table because Sorting filters the figures rows on
            // them; they are only hidden from view.
            gvOtherInfo.Columns["ItemKey"].Visible = false;
            gvOtherInfo.Columns["Goods_No"].Visible = false;
            gvOtherInfo.Columns["ColorID"].Visible = false;
            gvOtherInfo.Columns["Long"].Visible = false;
            gvOtherInfo.Columns["Customer_ID"].Visible = false;
            gvOtherInfo.Columns["OrderID"].Visible = false;
        }

        private void dgOtherInfoHorz_DataSourceChanged(object sender, EventArgs e)
        {
        }

        private void SetOtherInfoHorzGrid()
        {
            // The order columns differ from one search to the next, so the columns are rebuilt
            // from the new source before captions and visibility are set.
            gvOtherInfoHorz.PopulateColumns();
            gvOtherInfoHorz.GridViewSetCaption("", new string[] { "ItemName", "Quantity", "DpPrice", "Discount", "BalancePrice", "BalanceAmount" }
            , new string[] { " ", "合计", "吊牌价", "折扣", "结算价", "结算额" });
            gvOtherInfoHorz.Columns["ItemKey"].Visible = false;
            gvOtherInfoHorz.Columns["Goods_No"].Visible = false;
            gvOtherInfoHorz.Columns["ColorID"].Visible = false;
            gvOtherInfoHorz.Columns["Long"].Visible = false;
            gvOtherInfoHorz.Columns["Goods_Name"].Visible = false;
            gvOtherInfoHorz.Columns["Color"].Visible = false;
            gvOtherInfoHorz.Columns["Size"].Visible = false;
            SetCustomerHorzCaption(gvOtherInfoHorz);
        }

        /// <summary>
        /// Captions the two value columns of the credit grid and hides the customer key; the
        /// customer filter is applied separately by ShowCustomerCredit.
        /// </summary>
        private void dgCustomerCredit_DataSourceChanged(object sender, EventArgs e)
        {
            gvCustomerCredit.GridViewSetCaption("", new string[] { "ItemName", "ItemValue" }
            , new string[] { "期初", "本期发生" });
            gvCustomerCredit.Columns["Customer_ID"].Visible = false;
        }

        /// <summary>
        /// Auto-fills one vertical detail row. It first finds the owed row and the stock row in the
        /// figures table for the row's goods, color, length, customer and order; GetStockItemKey
        /// picks the stock row's ItemKey. Then, for each size column, it takes the stock left after
        /// the detail grid's existing allocation and sets the cell to the smaller of that and the
        /// owed quantity, scaled by seRate.
        /// </summary>
        private void Sorting(DataRow drDetail)
        {
            string goodsNo = ConvertService.ConvertToString(drDetail["Goods_No"]);
            string customerID = ConvertService.ConvertToString(drDetail["Customer_ID"]);
            string orderID = ConvertService.ConvertToString(drDetail["OrderID"]);
            string colorID = ConvertService.ConvertToString(drDetail["ColorID"]);
            string len = ConvertService.ConvertToString(drDetail["Long"]);

            DataTable dtOtherInfo = dgOtherInfo.DataSource as DataTable;
            string strFilter = string.Format(
                "Goods_No = '{0}' AND ColorID = '{1}' AND Long = '{2}' AND Customer_ID = '{3}' AND OrderID = '{4}' AND ItemKey = 'OrderOweDetail'"
                , goodsNo, colorID, len, customerID, orderID);
            DataRow drOtherInfoOrder = dtOtherInfo.GetDataRowByDataTableSelect(strFilter);

            strFilter = string.Format(
                "Goods_No = '{0}' AND ColorID = '{1}' AND Long = '{2}' AND Customer_ID = '{3}' AND OrderID = '{4}' AND ItemKey = '{5}'"
                , goodsNo, colorID, len, customerID, orderID, GetStockItemKey());
            DataRow drOtherInfoStock = dtOtherInfo.GetDataRowByDataTableSelect(strFilter);

            // This filter omits customer and order, so the allocated sum covers every detail row
            // of the same goods, color and length.
            strFilter = string.Format(
                "Goods_No = '{0}' AND ColorID = '{1}' AND Long = '{2}'"
                , goodsNo, colorID, len);
            DataTable dtGridDetail = dgDetail.DataSource as DataTable;
            for (int i = 1; i <= CacheManager.MaxSizeCount; i++)
            {
                string sizeStr = "S" + i.ToString();
                // The cell is zeroed when either figure row is missing or the size is cancelled
                // for this row.
                if (drOtherInfoOrder != null && drOtherInfoStock != null
                    && !BusinessCommon.IsCancelSizeColBySizeHorizontal(sizeStr, drDetail, this._DtGoodsSizeCancel))
                {
                    int qtyOrder = ConvertService.ConvertToInt(drOtherInfoOrder[sizeStr]);
                    int qtyStock = ConvertService.ConvertToInt(drOtherInfoStock[sizeStr]);
                    int qtySorting = ConvertService.ConvertToInt(dtGridDetail.Compute(string.Format("SUM({0})", sizeStr), strFilter));
                    // For example, with stock 12 and 4 already allocated, 8 remain; with owed 5,
                    // qty becomes 5, and with seRate 0.5 the cell gets Math.Ceiling(2.5) = 3.
                    qtyStock = qtyStock - qtySorting;
                    // This picks the smaller of owed and remaining stock, the same result as
                    // Math.Min(qtyOrder, qtyStock).
                    int qty = qtyStock - qtyOrder >= 0 ? qtyOrder : qtyStock;
                    // When qty is zero or negative, the cell keeps its current value and is not
                    // zeroed.
                    if (qty > 0)
                    {
                        drDetail[sizeStr] = Math.Ceiling(qty * seRate.Value);
                    }
                }
                else drDetail[sizeStr] = 0;
            }
        }

        /// <summary>
        /// Auto-fills one order column of a horizontal row. Remaining stock comes from the row's
        /// own UsableStockQuantity minus SumAssignQuantity. The owed quantity comes from that
        /// order's column in the OrderOweDetail figures row for the same goods, color, length and
        /// size.
        /// </summary>
        private void SortingHorz(DataRow drDetail, string orderID)
        {
            string goodsNo = ConvertService.ConvertToString(drDetail["Goods_No"]);
            string colorID = ConvertService.ConvertToString(drDetail["ColorID"]);
            string len = ConvertService.ConvertToString(drDetail["Long"]);
            string size = ConvertService.ConvertToString(drDetail["Size"]);
            int qtyStock = ConvertService.ConvertToInt(drDetail["UsableStockQuantity"]);
            int qtySorting = ConvertService.ConvertToInt(drDetail["SumAssignQuantity"]);
            // For example, usable 10 with 7 already assigned leaves 3; with 5 owed, qty is 3, and
            // with seRate 1 the cell becomes 3.
            qtyStock = qtyStock - qtySorting;

            DataTable dtOtherInfo = dgOtherInfoHorz.DataSource as DataTable;
            string strFilter = string.Format(
                "Goods_No = '{0}' AND ColorID = '{1}' AND Long = '{2}' AND Size = '{3}' AND ItemKey = 'OrderOweDetail'"
                , goodsNo, colorID, len, size);
            DataRow drOtherInfoOrder = dtOtherInfo.GetDataRowByDataTableSelect(strFilter);

            if (drOtherInfoOrder != null && !BusinessCommon.IsCancelSizeColBySizeVertical(drDetail, this._DtGoodsSizeCancel))
            {
                int qtyOrder = ConvertService.ConvertToInt(drOtherInfoOrder[orderID]);
                int qty = qtyStock - qtyOrder >= 0 ? qtyOrder : qtyStock;
                if (qty > 0) drDetail[orderID] = Math.Ceiling(qty * seRate.Value);
            }
            else drDetail[orderID] = 0;
        }

        private void gvDetail_CellValueChanged(object sender, DevExpress.XtraGrid.Views.Base.CellValueChangedEventArgs e)
        {
            // The edit is committed first so that the credit recalculation and the Compute sum
            // below both see the new value.
            this.gvDetail.UpdateCurrentRow();
            UpdateCreditSortingData();

            //自动累加汇总
            string strFilter = string.Format(
                         "Goods_No = '{0}' AND ColorID = '{1}' AND Long = '{2}'"
                         , gvDetail.GetFocusedRowCellValue("Goods_No"), gvDetail.GetFocusedRowCellValue("ColorID"), gvDetail.GetFocusedRowCellValue("Long"));
            DataTable dtGridDetail = dgDetail.DataSource as DataTable;
            // Sums the focused size column over all detail rows sharing the edited row's goods,
            // color and length; that total, not the single cell, is what gets saved as occupation.
            int sum = ConvertService.ConvertToInt(dtGridDetail.Compute(string.Format("SUM({0})", gvDetail.FocusedColumn.FieldName), strFilter));

            // Occupation is saved through the scalar-aware store when an allocation scalar
            // applies, and otherwise through the plain stock store, which also receives the user
            // ID.
            if (IsHaveAssignScalar())
            {
                AssignScalarOccupyStock.SaveSortingOccupyByFieldName(GetCurrentID(), sltWarehouse.Value
                    , "", GetAssignScalarID()
                    , ConvertService.ConvertToString(gvDetail.GetRowCellValue(e.RowHandle, "Goods_No"))
                    , ConvertService.ConvertToString(gvDetail.GetRowCellValue(e.RowHandle, "ColorID"))
                    , ConvertService.ConvertToString(gvDetail.GetRowCellValue(e.RowHandle, "Long"))
                    , e.Column.FieldName, sum);
            }
            else
            {
                OccupyStock.SaveSortingOccupyByFieldName(GetCurrentID(), sltWarehouse.Value
                    , "", ConvertService.ConvertToString(gvDetail.GetRowCellValue(e.RowHandle, "Goods_No"))
                    , ConvertService.ConvertToString(gvDetail.GetRowCellValue(e.RowHandle, "ColorID"))
                    , ConvertService.ConvertToString(gvDetail.GetRowCellValue(e.RowHandle, "Long"))
                    , e.Column.FieldName, sum, GlobalObject.UserID);
            }
        }

        private void gvDetailHorz_CellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            // Only edits in order columns trigger the amount and occupation updates; edits in
            // fixed columns are ignored here.
            if (IsCustomerColumn(e.Column))
            {
                this.gvDetailHorz.UpdateCurrentRow();
                UpdateAmountHorz(e.Column.FieldName);

                if (IsHaveAssignScalar())
                {
                    // The saved key uses the row's FieldName value as the size column, and the
                    // quantity is the row's SumAssignQuantity instead of the edited cell.
                    AssignScalarOccupyStock.SaveSortingOccupyByFieldName(GetCurrentID(), sltWarehouse.Value
                        , "", GetAssignScalarID()
                        , ConvertService.ConvertToString(gvDetailHorz.GetRowCellValue(e.RowHandle, "Goods_No"))
                        , ConvertService.ConvertToString(gvDetailHorz.GetRowCellValue(e.RowHandle, "ColorID"))
                        , ConvertService.ConvertToString(gvDetailHorz.GetRowCellValue(e.RowHandle, "Long"))
                        , ConvertService.ConvertToString(gvDetailHorz.GetRowCellValue(e.RowHandle, "FieldName"))
                        , ConvertService.ConvertToInt(gvDetailHorz.GetRowCellValue(e.RowHandle, "SumAssignQuantity")));
                }
                else
                {
                    OccupyStock.SaveSortingOccupyByFieldName(GetCurrentID(), sltWarehouse.Value
                        , "", ConvertService.ConvertToString(gvDetailHorz.GetRowCellValue(e.RowHandle, "Goods_No"))
                        , ConvertService.ConvertToString(gvDetailHorz.GetRowCellValue(e.RowHandle, "ColorID"))
                        , ConvertService.ConvertToString(gvDetailHorz.GetRowCellValue(e.RowHandle, "Long"))
                        , ConvertService.ConvertToString(gvDetailHorz.GetRowCellValue(e.RowHandle, "FieldName"))
                        , ConvertService.ConvertToInt(gvDetailHorz.GetRowCellValue(e.RowHandle, "SumAssignQuantity")), GlobalObject.UserID);
                }
            }
        }

        /// <summary>
        /// Recomputes the credit figures of one order column's customer from the horizontal grid:
        /// the amount is the sum over that customer's order columns of the column total multiplied
        /// by the order's settlement price.
        /// </summary>
        private void UpdateAmountHorz(string orderID)
        {
            DataTable dtDetailHorz = dgDetailHorz.DataSource as DataTable;
            decimal amount = 0;

            // The settlement-price figures row holds one price column per order ID. If that row is
            // absent, every price is 0 and the amount stays 0.
            DataRow dr = (dgOtherInfoHorz.DataSource as DataTable).GetDataRowByDataTableSelect("ItemName = '结算价'");
            string customerID = ConvertService.ConvertToString(dtDetailHorz.DataSet.Tables["OrderCustomer"].GetDataRowByDataTableSelect("OrderID = '" + orderID + "'")["Customer_ID"]);
            foreach (DataRow drOrder in dtDetailHorz.DataSet.Tables["OrderCustomer"].Select("Customer_ID = '" + customerID + "'"))
            {
                string customerOrderID = ConvertService.ConvertToString(drOrder["OrderID"]);
                // The empty filter makes Compute total the order column over every horizontal row.
                int qty = ConvertService.ConvertToInt(dtDetailHorz.Compute(string.Format("Sum([{0}])", customerOrderID), ""));
                decimal price = 0;
                if (dr != null) price = ConvertService.ConvertToDecimal(dr[customerOrderID]);
                amount += price * qty;
            }

            DataTable dtCredit = dgCustomerCredit.DataSource as DataTable;
            dr = dtCredit.GetDataRowByDataTableSelect("ItemName = '本次配货' AND Customer_ID = '" + customerID + "'");
            if (dr != null) dr["ItemValue"] = amount;

            dr = dtCredit.GetDataRowByDataTableSelect("ItemName = '出货订金代付比例' AND Customer_ID = '" + customerID + "'");
            // The deposit is the allocated amount multiplied by the customer's rate row.
            decimal depositRate = ConvertService.ConvertToDecimal(dr["ItemValue"]);
            decimal deposit = amount * depositRate;
            dr = dtCredit.GetDataRowByDataTableSelect("ItemName = '订金代付' AND Customer_ID = '" + customerID + "'");
            if (dr != null) dr["ItemValue"] = deposit;

            decimal receivable = 0;
            dr = dtCredit.GetDataRowByDataTableSelect("ItemName = '累计应收' AND Customer_ID = '" + customerID + "'");
            if (dr != null) receivable = ConvertService.ConvertToDecimal(dr["ItemValue"]);

            decimal creditLimit = 0;
            dr = dtCredit.GetDataRowByDataTableSelect("ItemName = '信用额度' AND Customer_ID = '" + customerID + "'");
            if (dr != null) creditLimit = ConvertService.ConvertToDecimal(dr["ItemValue"]);

            dr = dtCredit.GetDataRowByDataTableSelect("ItemName = '可用信用' AND Customer_ID = '" + customerID + "'");
            // For example, limit 10000, receivable 3000 and amount 2000 at rate 0.3 give a deposit
            // of 600, so available credit is 10000 - 3000 - 2000 + 600 = 5600.
            if (dr != null) dr["ItemValue"] = creditLimit - receivable - amount + deposit;
        }

        /// <summary>
        /// Vertical-layout counterpart of UpdateAmountHorz. The amount is the sum of the Amount
        /// column over the detail rows of the focused row's customer, and the deposit and available
        /// credit use the same formula.
        /// </summary>
        private void UpdateCreditSortingData()
        {
            DataTable dtDetail = dgDetail.DataSource as DataTable;
            string customerID = ConvertService.ConvertToString(gvDetail.GetFocusedRowCellValue("Customer_ID"));
            // The customer comes from the focused row, so this relies on the edited row still
            // being focused when the cell-changed handler calls it.
            decimal amount = ConvertService.ConvertToDecimal(dtDetail.Compute("SUM(Amount)", string.Format("Customer_ID = '{0}'", customerID)));

            DataTable dtCredit = dgCustomerCredit.DataSource as DataTable;
            DataRow dr = dtCredit.GetDataRowByDataTableSelect("ItemName = '本次配货' AND Customer_ID = '" + customerID + "'");
            if (dr != null)
            {
                dr["ItemValue"] = amount;
            }

            dr = dtCredit.GetDataRowByDataTableSelect("ItemName = '出货订金代付比例' AND Customer_ID = '" + customerID + "'");
            decimal depositRate = ConvertService.ConvertToDecimal(dr["ItemValue"]);
            decimal deposit = amount * depositRate;
            dr = dtCredit.GetDataRowByDataTableSelect("ItemName = '订金代付' AND Customer_ID = '" + customerID + "'");
            if (dr != null)
            {
                dr["ItemValue"] = deposit;
            }

            decimal receivable = 0;
            dr = dtCredit.GetDataRowByDataTableSelect("ItemName = '累计应收' AND Customer_ID = '" + customerID + "'");
            if (dr != null) receivable = ConvertService.ConvertToDecimal(dr["ItemValue"]);

            decimal creditLimit = 0;
            dr = dtCredit.GetDataRowByDataTableSelect("ItemName = '信用额度' AND Customer_ID = '" + customerID + "'");
            if (dr != null) creditLimit = ConvertService.ConvertToDecimal(dr["ItemValue"]);

            dr = dtCredit.GetDataRowByDataTableSelect("ItemName = '可用信用' AND Customer_ID = '" + customerID + "'");
            if (dr != null)
            {
                dr["ItemValue"] = creditLimit - receivable - amount + deposit;
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Asks for confirmation when the active layout's detail grid still has rows. The default
        /// button is No, and answering No cancels the close.
        /// </summary>
        private void SmartSortingForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            bool isExistOrder = false;
            if (!chkCustomerHorz.Checked)
            {
                if (this.gvDetail.RowCount > 0) isExistOrder = true;

            }
            else
            {
                if (this.gvDetailHorz.RowCount > 0) isExistOrder = true;
            }
            if (isExistOrder)
            {
                if (XtraMessageBox.Show("配货未完成，请确认是否退出？"
                    , "提示", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2)
                    == DialogResult.No)
                    e.Cancel = true;
            }
        }

        /// <summary>
        /// Loads allocation data for the selected orders and goods and binds the grids of the
        /// active layout. A wait dialog is shown throughout and closed in the finally block,
        /// including on the early return.
        /// </summary>
        private void btnSerchDetail_Click(object sender, EventArgs e)
        {
            WaitDialogForm wait = null;
            try
            {
                wait = new WaitDialogForm();
                wait.TopMost = false;
                wait.Caption = LanguageManager.GetLanguage("", "", "正在统计");
                DataTable dtMain = dgMain.DataSource as DataTable;
                DataTable dtGoods = this.bmsGoods.SelectProperties.GetSelectedDataTable(true);
                DataSet dsGoods = dtGoods.GetDataTableDataSet();
                DataTable dtSelect = dtMain.GetDataTableSelectData("Select");
                DataSet dsSelect = dtSelect.GetDataTableDataSet();
                DataSet retDataSet = null;

                string assignScalarID = GetAssignScalarID();

                //判断订单与额度是否匹配
                DataTable dt = dtSelect.DefaultView.ToTable(true, new string[] { "AssignScalarID" });
                if (dt.Rows.Count > 1)
                {
                    BusinessCommon.ShowMessage("选择订单和额度管理不匹配请检查", "");
                    this.xtraTabControl1.SelectedTabPage = this.xtraTabPage1;
                    return;
                }

                // Temporary stock occupation is cleared before new data is loaded.
                this.DeleteTempStock();

                if (!chkCustomerHorz.Checked)
                {
                    // The credit and figures panels load only while empty, so a new detail starts them afresh.
                    dgCustomerCredit.DataSource = null;
                    dgOtherInfo.DataSource = null;
                    retDataSet = ScalarSmartSorting.SelectSortingData(dsSelect, dsGoods);

                    dgDetail.DataSource = retDataSet.Tables[0];
                    BusinessCommon.SizeDetailGridSetting(gvDetail);

                    // The size-cancel table is kept in _DtGoodsSizeCancel for Sorting and cell
                    // drawing, then removed from the returned DataSet.
                    if (retDataSet.Tables.Contains("GoodsSizeCancelDetail"))
                    {
                        _DtGoodsSizeCancel = retDataSet.Tables["GoodsSizeCancelDetail"];
                        retDataSet.Tables.Remove("GoodsSizeCancelDetail");
                        BusinessCommon.GridViewDrawCellByGoodsSizeCancel(gvDetail, this._DtGoodsSizeCancel, false, null, null);
                    }
                }
                else
                {
                    // Lists the fixed, non-order columns of the horizontal grid. The list is built
                    // once and reused on later searches.
                    if (ExcludeColumnList == null)
                    {
                        ExcludeColumnList = new List<string>()
                        {
                            "Goods_No",
                            "Goods_Name",
                            "Item",
                            "Category",
                            "Season",
                            "Size_Class",
                            "ColorID",
                            "Color",
                            "Long",
                            "FieldName",
                            "Size",
                            "UsableStockQuantity",
                            "SumAssignQuantity",
                            "SUMOrderOweDetail"
                        };
                    }

                    retDataSet = ScalarSmartSorting.SelectSortingDataForCustomerHorizontal(sltWarehouse.Value, dsSelect, dsGoods, assignScalarID
                    , this.cboOrderType.Text);


                    dgDetailHorz.DataSource = retDataSet.Tables[0];
                    SetDetailHorzGrid();
                    gvDetailHorz.GridViewBestFitColumns();

                    // Requests the full figure list, including prices and selected items, for the
                    // order IDs and SKU keys sent with it.
                    DataSet dataSet = GetOtherInfoItem(false);
                    DataSet dsOrderData = new DataSet();
                    dsOrderData.Tables.Add(retDataSet.Tables["OrderCustomer"].DefaultView.ToTable(false, new string[] { "OrderID" }));
                    DataSet dsSortingData = new DataSet();
                    dsSortingData.Tables.Add(retDataSet.Tables["SortingData"].DefaultView.ToTable(false
                        , new string[] { "Goods_No", "ColorID", "Long", "Size" }));
                    DataSet ret = ScalarSmartSorting.GetGoodsInformationBatchForCustomerHorizontal(dataSet, dsOrderData, dsSortingData, sltWarehouse.Value
                    , assignScalarID
                    , this.cboOrderType.Text);
                    dgOtherInfoHorz.DataSource = ret.Tables[0];
                    SetOtherInfoHorzGrid();
                    gvOtherInfoHorz.GridViewBestFitColumns();

                    DataSet dsCustomer = new DataSet();
                    // Credit is fetched once per distinct customer across the loaded orders.
                    dsCustomer.Tables.Add(retDataSet.Tables["OrderCustomer"].DefaultView.ToTable(true, new string[] { "Customer_ID" }));
                    DataSet ds = SmartSorting.GetCreditInformationByBatch(dsCustomer);
                    dgCustomerCredit.DataSource = ds.Tables[0];
                    gvCustomerCredit.GridViewBestFitColumns();

                    if (retDataSet.Tables.Contains("GoodsSizeCancelDetail"))
                    {
                        _DtGoodsSizeCancel = retDataSet.Tables["GoodsSizeCancelDetail"];
                        retDataSet.Tables.Remove("GoodsSizeCancelDetail");
                        BusinessCommon.GridViewDrawCellByGoodsSizeCancel(gvDetailHorz, this._DtGoodsSizeCancel, true, this.ExcludeColumnList, null);
                    }

                    // Called with null arguments to refresh the panels that depend on focus after
                    // a rebind, so both handlers must accept null sender and args.
                    gvDetailHorz_FocusedRowChanged(null, null);
                    gvDetailHorz_FocusedColumnChanged(null, null);
                }
            }
            finally
            {
                // wait is still null only if the WaitDialogForm constructor failed.
                if (wait != null)
                {
                    wait.Caption = LanguageManager.GetLanguage("", "", "完成");
                    wait.Close();
                }
            }
        }

        private void chkCustomerHorz_CheckedChanged(object sender, EventArgs e)
        {
            // Panel2 holds the horizontal grids and Panel1 the vertical ones; both split
            // containers switch together so the layouts never mix.
            if (chkCustomerHorz.Checked)
            {
                this.splitContainerControl4.PanelVisibility = SplitPanelVisibility.Panel2;
                this.splitContainerControl5.PanelVisibility = SplitPanelVisibility.Panel2;
            }
            else
            {
                this.splitContainerControl4.PanelVisibility = SplitPanelVisibility.Panel1;
                this.splitContainerControl5.PanelVisibility = SplitPanelVisibility.Panel1;
            }
        }

        private void btnSorting_Click(object sender, EventArgs e)
        {
            // Opens the allocation popup menu at the current mouse position.
            this.popupMenu.ShowPopup(this.barManager1, Control.MousePosition);
        }

        /// <summary>
        /// A column counts as an order column when its trimmed field name matches an OrderID in the
        /// OrderCustomer table of the horizontal detail data; a null column never matches.
        /// </summary>
        private bool IsCustomerColumn(GridColumn column)
        {
            if (column == null)
            {
                return false;
            }

            DataTable dtView = dgDetailHorz.DataSource as DataTable;
            DataRow dr = dtView.DataSet.Tables["OrderCustomer"].GetDataRowByDataTableSelect("OrderID = '" + column.FieldName.Trim() + "'");
            if (dr != null) return true;
            else return false;
        }

        private void btnSearchCredit_Click(object sender, EventArgs e)
        {
            DataTable dtMain = dgMain.DataSource as DataTable;
            DataTable dtSelect = dtMain.GetDataTableSelectData("Select");
            // The Customer_ID values are not made distinct, so a customer with several selected
            // orders is sent more than once.
            DataSet dsSelect = dtSelect.DefaultView.ToTable(false, new string[] { "Customer_ID" }).GetDataTableDataSet();

            DataSet ret = SmartSorting.GetCreditInformationForMultipleCustomer(dsSelect);
            this.dgCreditDetail.DataSource = ret.Tables[0];
            this.gvCreditDetail.GridViewBestFitColumns();
        }
    }
}
