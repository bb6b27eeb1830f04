/*
 * Supports the assign-scalar smart sorting form in four ways: it checks a horizontal allocation
 * (one column per order) against owed and usable stock, saves and restores a temporary draft of
 * the whole form, converts quantities into whole boxes, and drives the selectors, tabs and
 * selection menus. On save, control values go into the SmartSortingOptions, SmartSortingFilter and
 * SmartSortingDetail tables. On load they come back, and the order and detail searches are rerun
 * before the saved quantities are written over the fresh grid rows. The warehouse, assign-scalar
 * and customer selectors are chained, so changing one resets or locks the next. The ticked orders
 * in dgMain supply the assign-scalar ID for stock lookups, and a per-form GUID keys the temporary
 * stock occupation that is deleted when the form is disposed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using Torvoza.Common;
using Torvoza.Controls;
using Torvoza.Core;
using Torvoza.Fgs.Agent;

namespace Torvoza.Eip
{
    /// <summary>
    /// 智能配色（额度）
    /// </summary>
    public partial class SmartSortingByAssignScalarForm : Torvoza.Controls.Form
    {
        /// <summary>
        /// 检查横向客户配色配货是否超出可配数
        /// </summary>
        /// <returns></returns>
        private bool CheckQuantityHorz()
        {
            // The horizontal grid's table sits in a DataSet that also holds the OrderCustomer and
            // SortingData tables used below; the first table of that set is the row source of the
            // check loop.
            DataSet dsSmart = ((DataTable)dgDetailHorz.DataSource).DataSet;

            // Extra parameter set handed to the batch owed/usable query together with the keys
            // built below.
            DataSet dsParam = this.GetOtherInfoItem(true);

            // Only the OrderID column of the order/customer table, as seen through its current
            // view, is sent as the key set, so orders hidden by that view are not queried.
            DataSet dsKey = new DataSet();
            dsKey.Tables.Add(dsSmart.Tables["OrderCustomer"].DefaultView.ToTable(false, new string[] { "OrderID" }));

            //颜色尺码
            DataSet dsColorSize = new DataSet();
            // Colour/size keys are taken through the SortingData view, so the query covers only
            // the combinations currently visible there.
            dsColorSize.Tables.Add(dsSmart.Tables["SortingData"].DefaultView.ToTable(false, new string[] { "Goods_No", "ColorID", "Long", "Size" }));

            //获取欠数、可用量
            DataSet dsStock = ScalarSmartSorting.GetGoodsInformationBatchForCustomerHorizontal(dsParam, dsKey, dsColorSize, sltWarehouse.Value, this.GetAssignScalarID(), cboOrderType.Text);


            //获取配货量
            DataTable dtGoods = dsSmart.Tables["SortingData"].DefaultView.ToTable(true, new string[] { "Goods_No" });
            // The distinct goods numbers are wrapped in a DataSet so the sorting data can be
            // fetched per goods.
            DataSet dsGoodsNo = GenericCommon.GetDataTableDataSet(dtGoods);
            // This second query returns, per goods/colour/length/size, the UsableStockQuantity
            // compared below, for the same warehouse, orders, assign-scalar ID and order type as
            // the owed query.
            DataSet dsSortingData = ScalarSmartSorting.SelectSortingDataForCustomerHorizontal(sltWarehouse.Value, dsKey, dsGoodsNo, GetAssignScalarID(), cboOrderType.Text);

            // Collects every over-limit cell; a single row here makes the whole check fail.
            DataTable dtDiff = CreateDiffTable();

            //超额行处理
            int maxSizeCount = CacheManager.MaxSizeCount;
            // Each row is one goods/colour/length/size combination with one column per order
            // holding the quantity to assign.
            foreach (DataRow dr in dsSmart.Tables[0].Rows)
            {
                // The owed row for this combination is the one tagged with ItemKey OrderOweDetail;
                // it has one column per OrderID holding that order's owed count.
                string filter = string.Format("Goods_No = '{0}' AND ColorID = '{1}' AND Long = '{2}' AND Size = '{3}' AND ItemKey = '{4}'",
                    dr["Goods_No"],
                    dr["ColorID"],
                    dr["Long"],
                    dr["Size"],
                    "OrderOweDetail");
                DataRow drOwnCount = GenericCommon.GetDataRowByDataTableSelect(dsStock.Tables[0], filter);

                // Same key without ItemKey, matched against the SortingData table of the second
                // query.
                filter = string.Format("Goods_No = '{0}' AND ColorID = '{1}' AND Long = '{2}' AND Size = '{3}' ",
                   dr["Goods_No"],
                   dr["ColorID"],
                   dr["Long"],
                   dr["Size"]);
                DataRow drStockCount = GenericCommon.GetDataRowByDataTableSelect(dsSortingData.Tables["SortingData"], filter);

                // Total already assigned across all customers for this row. Added to usable stock,
                // it is the stock figure in the diff table; the allocated amount reported is the
                // order's own cell.
                int qty = ConvertService.ConvertToInt(dr["SumAssignQuantity"]);
                // Only customer columns are checked; a column's FieldName is the OrderID, and it
                // names the matching column in both the detail row and the owed row.
                foreach (GridColumn dc in gvDetailHorz.Columns)
                {
                    if (!IsCustomerColumn(dc)) continue;

                    string orderID = dc.FieldName;
                    bool isStockEnough = true; //默认库存符合
                    // A zero cell is not being allocated, so it is never reported, even when stock
                    // is negative.
                    if (ConvertService.ConvertToInt(dr[orderID]) == 0) continue;    //如果配货量为0表示该颜色码不需要配
                    // A cell fails when it asks for more than its order owes, e.g. 5 assigned
                    // against 3 owed.
                    if (ConvertService.ConvertToInt(dr[orderID]) > ConvertService.ConvertToInt(drOwnCount[orderID]))
                    {
                        isStockEnough = false;
                    }
                    // It also fails whenever usable stock for the combination is negative,
                    // regardless of this order's own amount.
                    if (ConvertService.ConvertToInt(drStockCount["UsableStockQuantity"]) < 0)
                    {
                        isStockEnough = false;
                    }
                    // The stock reported is the total already assigned plus usable stock: with
                    // SumAssignQuantity 8 and UsableStockQuantity -2 the row shows 6, and
                    // CanSortingQty then takes the smaller of owed and 6.
                    if (!isStockEnough)
                        //库存不符，将配色配货超出可配的颜色尺码写入DataTable
                        AddDiffRow(dr, dtDiff, ConvertService.ConvertToString(dr["Size"]), dr[orderID], drOwnCount[orderID], qty + ConvertService.ConvertToInt(drStockCount["UsableStockQuantity"]));
                }
            }

            // Any failing cell is listed in a modal grid and the caller gets false; an empty table
            // means every checked cell passed.
            if (dtDiff.Rows.Count > 0)
            {
                GridViewerForm gvf = new GridViewerForm(dtDiff);
                gvf.Text = LanguageManager.GetLanguage("", "", "超出可配数明细");
                // These field names pair by position with the captions on the next line.
                gvf.FieldListStrings = "Goods_No,Goods_Name,ColorID,Color,Long,Size,SortingQty,OwnQty,StockQty,CanSortingQty";
                gvf.FieldCaptionListStrings = LanguageManager.GetLanguage("", "", "货号,货品名称,颜色编号,颜色说明,内长,尺码,配货数,欠数,可用库存数,可配数");
                gvf.ShowDialog();
                return false;
            }
            else return true;
        }

        /// <summary>
        /// Appends one over-limit row, copying the goods descriptors from the detail row and
        /// storing the three quantities as passed; CanSortingQty is left alone because it is
        /// computed by the table.
        /// </summary>
        private void AddDiffRow(DataRow drDetail, DataTable dtDiff, string size, object sortingQty, object ownQty, object stockQty)
        {
            DataRow dr = dtDiff.NewRow();
            dtDiff.Rows.Add(dr);
            dr["Goods_No"] = drDetail["Goods_No"];
            dr["Goods_Name"] = drDetail["Goods_Name"];
            dr["ColorID"] = drDetail["ColorID"];
            dr["Color"] = drDetail["Color"];
            dr["Long"] = drDetail["Long"];
            dr["Size"] = size;
            dr["SortingQty"] = sortingQty;
            dr["OwnQty"] = ownQty;
            dr["StockQty"] = stockQty;
        }

        /// <summary>
        /// Builds the empty result table for CheckQuantityHorz; the last column is an expression
        /// over the two quantity columns.
        /// </summary>
        private DataTable CreateDiffTable()
        {
            DataTable dtDiff = new DataTable();
            dtDiff.Columns.Add("Goods_No", typeof(string));
            dtDiff.Columns.Add("Goods_Name", typeof(string));
            dtDiff.Columns.Add("ColorID", typeof(string));
            dtDiff.Columns.Add("Color", typeof(string));
            dtDiff.Columns.Add("Long", typeof(string));
            dtDiff.Columns.Add("Size", typeof(string));
            dtDiff.Columns.Add("SortingQty", typeof(int));
            dtDiff.Columns.Add("OwnQty", typeof(int));
            dtDiff.Columns.Add("StockQty", typeof(int));
            // Smaller of owed and stock, with nulls counted as 0 in the comparison: owed 4 with
            // stock 6 gives 4, owed 4 with stock 2 gives 2.
            dtDiff.Columns.Add("CanSortingQty", typeof(string), "iif(IsNull(OwnQty,0) <= IsNull(StockQty,0), OwnQty, StockQty)");
            return dtDiff;
        }

        #region 临时保存
        /// <summary>
        /// Restores a saved draft in order: header fields and options, then the assign-scalar and
        /// customer filters, goods selection, order search and ticking, detail search, and finally
        /// the saved quantities. Each step relies on the one before it.
        /// </summary>
        private void ShowTemp(string tempID)
        {
            DataSet ssDS = SmartSorting.SelectSmartSortingByID(tempID);
            // An unknown draft leaves the form unchanged.
            if (ssDS == null) return;
            // The draft header is read from the first SmartSorting row.
            DataRow drss = ssDS.Tables["SmartSorting"].Rows[0];

            sltWarehouse.SetValue(drss["Warehouse_No"]);
            deSorting_Date.EditValue = drss["BillDate"];     //单据日期
            txtManual_ID.EditValue = drss["Manual_ID"];      //手工单号(名称)
            txtRemark.EditValue = drss["Remark"];

            //临时单表过滤条件
            object obj = GenericCommon.GetValueFromDataTableByKey(ssDS.Tables["SmartSortingOptions"], "Data", new string[] { "Name" }, new object[] { "IsHorizontal" });
            chkCustomerHorz.EditValue = ConvertService.ConvertToBool(obj);

            seRate.EditValue = GenericCommon.GetValueFromDataTableByKey(ssDS.Tables["SmartSortingOptions"], "Data", new string[] { "Name" }, new object[] { "Rate" }); //比例
            // The assign-scalar list depends on the warehouse just set, so it is rebuilt first;
            // rebuilding clears the value, which is why the saved ID is set afterwards.
            this.InitAssignScalar();
            sltAssignScalar.SetValue(GenericCommon.GetValueFromDataTableByKey(ssDS.Tables["SmartSortingOptions"], "Data", new string[] { "Name" }, new object[] { "AssignScalarID" })); //额度
            // Locked because a customer selection is about to be restored, the same rule the
            // warehouse and customer handlers apply.
            GenericCommon.SetButtonEditReadOnly(sltAssignScalar, true);

            deOrderFrom.EditValue = drss["OrderBeginDate"];
            deOrderTo.EditValue = drss["OrderEndDate"];
            cboOrderType.EditValue = drss["Type"];

            // Must follow the assign-scalar and order type assignments, since the customer filter
            // is built from both.
            this.InitCustomer();

            // Filter rows for customers, goods and orders share one table and differ by FieldName;
            // each kind is filtered out and its Data column is renamed to the key the selector
            // expects.
            ssDS.Tables["SmartSortingFilter"].DefaultView.RowFilter = "FieldName = 'Customer_ID'";  //客户
            DataTable dt = ssDS.Tables["SmartSortingFilter"].DefaultView.ToTable(false, new string[] { "Data" });
            dt.Columns["Data"].ColumnName = "Customer_ID";
            customerTreeButtonEdit1.SelectData = dt;

            ssDS.Tables["SmartSortingFilter"].DefaultView.RowFilter = "FieldName = 'Goods_No'";  //货号
            DataTable dt2 = ssDS.Tables["SmartSortingFilter"].DefaultView.ToTable(false, new string[] { "Data" });
            dt2.Columns["Data"].ColumnName = "Goods_No";
            // If the goods selector has no data source yet, its filter control creates an empty
            // one so the saved selection can be applied.
            if (bmsGoods.SelectProperties.DataSource == null)
            {
                RegentControl rc = (RegentControl)bmsGoods.FormMultiSelect.FilterProperties.AlFilterControls[0];
                GoodsSelectFilter gsc = (GoodsSelectFilter)rc.Control;
                gsc.CreateEmptyDataSource();
            }
            bmsGoods.SelectProperties.SetSelectData(dt2, new string[] { "Goods_No" });
            bmsGoods.ResetDisplayText();

            // Handlers are called directly with null arguments to rerun the order search with the
            // restored criteria.
            this.btnSearchOrder_Click(null, null);

            DataTable dtMain = (DataTable)dgMain.DataSource;
            // Freshly found orders are ticked when a saved OrderID filter row matches; saved
            // orders missing from the new result are not ticked.
            foreach (DataRow fdr in dtMain.Rows)
            {
                DataRow fdrOrder = GenericCommon.GetDataRowByDataTableSelect(ssDS.Tables["SmartSortingFilter"], string.Format("FieldName = 'OrderID' AND Data = '{0}'", fdr["OrderID"]));
                if (fdrOrder != null) fdr["Select"] = true;
            }
            // The detail grids are rebuilt from the ticked orders before the saved quantities
            // overwrite them.
            this.btnSerchDetail_Click(null, null);

            int maxSizeCount = CacheManager.MaxSizeCount;
            // Vertical layout has one row per goods/colour/length/customer/order with S1..Sn
            // columns; saved sizes are copied onto the matching row, and saved rows with no match
            // are skipped.
            if (!chkCustomerHorz.Checked)
            {
                DataTable dtDetail = (DataTable)dgDetail.DataSource;
                foreach (DataRow ddr in ssDS.Tables["SmartSortingDetail"].Rows)
                {
                    string filter = string.Format("Goods_No = '{0}' AND ColorID = '{1}' AND Long = '{2}' AND Customer_ID = '{3}' AND OrderID = '{4}'",
                        ddr["Goods_No"], ddr["ColorID"], ddr["Long"], ddr["Customer_ID"], ddr["OrderID"]);
                    DataRow drFound = GenericCommon.GetDataRowByDataTableSelect(dtDetail, filter);
                    if (drFound != null)
                    {
                        for (int a = 1; a <= maxSizeCount; a++)
                        {
                            string column = "S" + a.ToString();
                            drFound[column] = ddr[column];
                        }
                    }
                }
            }
            else
            {
                // Horizontal layout has one row per size, whose FieldName is S1..Sn, and one
                // column per order. For example, a saved row for order A with S2 = 3 writes 3 into
                // column A of the row whose FieldName is S2.
                DataTable dtDetail = (DataTable)dgDetailHorz.DataSource;
                foreach (DataRow ddr in ssDS.Tables["SmartSortingDetail"].Rows)
                {
                    for (int i = 1; i <= maxSizeCount; i++)
                    {
                        string size = "S" + i.ToString();
                        string filter = string.Format("Goods_No = '{0}' AND ColorID = '{1}' AND Long = '{2}' AND FieldName = '{3}'",
                          ddr["Goods_No"], ddr["ColorID"], ddr["Long"], size);
                        DataRow drFound = GenericCommon.GetDataRowByDataTableSelect(dtDetail, filter);
                        if (drFound != null)
                        {
                            drFound[ConvertService.ConvertToString(ddr["OrderID"])] = ddr[size];
                        }
                    }
                }
            }
            // Runs only after all quantities are in place; the detail tab is then shown.
            SaveTempStock();
            this.xtraTabControl1.SelectedTabPage = this.xtraTabPage2;
        }

        /// <summary>
        /// Adds one Name/Data row to the options table, the shape ShowTemp reads back by Name.
        /// </summary>
        private void AddTempOptionRow(string name, object data, DataTable dt)
        {
            DataRow dr = dt.NewRow();
            dt.Rows.Add(dr);
            dr["Name"] = name;
            dr["Data"] = data;
        }

        /// <summary>
        /// Copies each value of the column called name into FieldName/Data rows, the shape ShowTemp
        /// filters on; an empty source adds nothing.
        /// </summary>
        private void AddMultiFilter(DataTable dtFrom, DataTable dtTo, string name)
        {
            DataRow dr;
            foreach (DataRow fdr in dtFrom.Rows)
            {
                dr = dtTo.NewRow();
                dtTo.Rows.Add(dr);
                dr["FieldName"] = name;
                dr["Data"] = fdr[name];
            }
        }

        private void SaveTemp()
        {
            // An empty ID is passed, and the returned set is filled with a new header row and
            // option, filter and detail rows.
            DataSet ssDS = SmartSorting.SelectSmartSortingByID("");
            if (ssDS == null) return;

            DataRow drss = ssDS.Tables["SmartSorting"].NewRow();
            ssDS.Tables["SmartSorting"].Rows.Add(drss);
            drss["Warehouse_No"] = sltWarehouse.Value;   //仓库编号
            drss["BillDate"] = deSorting_Date.EditValue;         //单据日期
            drss["Manual_ID"] = txtManual_ID.EditValue;         //手工单号(名称)
            drss["Remark"] = txtRemark.EditValue;
            drss["Operator"] = GlobalObject.UserID;            //录入人

            //临时单表过滤条件
            this.AddTempOptionRow("IsHorizontal", chkCustomerHorz.Checked ? "1" : "0", ssDS.Tables["SmartSortingOptions"]);
            this.AddTempOptionRow("Rate", seRate.EditValue, ssDS.Tables["SmartSortingOptions"]);
            this.AddTempOptionRow("AssignScalarID", sltAssignScalar.Value, ssDS.Tables["SmartSortingOptions"]);
            drss["OrderBeginDate"] = deOrderFrom.EditValue;
            drss["OrderEndDate"] = deOrderTo.EditValue;
            drss["Type"] = cboOrderType.EditValue;


            // Customer and goods filters are written only when a selection exists.
            DataTable cdt = customerTreeButtonEdit1.SelectData;
            if (cdt != null) this.AddMultiFilter(cdt, ssDS.Tables["SmartSortingFilter"], "Customer_ID");  //客户

            DataTable gdt = bmsGoods.SelectProperties.GetSelectedDataTable(true);
            if (gdt != null) this.AddMultiFilter(gdt, ssDS.Tables["SmartSortingFilter"], "Goods_No");  //货号

            DataTable dtMain = (DataTable)dgMain.DataSource;
            // The ticked orders are stored as OrderID filter rows, which ShowTemp uses to tick
            // them again.
            DataTable dtOrder = GenericCommon.GetDataTableSelectData(dtMain, "Select");
            this.AddMultiFilter(dtOrder, ssDS.Tables["SmartSortingFilter"], "OrderID");  //订单
            string newid = "";
            if (!chkCustomerHorz.Checked)
            {

                // The grid table is copied and renamed to replace the set's own detail table. A
                // table can belong to only one DataSet, and the copy also leaves the live grid
                // untouched.
                DataTable dtDetail = ((DataTable)dgDetail.DataSource).Copy();
                ssDS.Tables.Remove("SmartSortingDetail");
                dtDetail.TableName = "SmartSortingDetail";
                ssDS.Tables.Add(dtDetail);
                //保存临时配色配货单
                newid = ScalarSmartSorting.SaveSmartSorting(ssDS);
            }
            else
            {
                DataTable dtDetail = (DataTable)dgDetailHorz.DataSource;
                DataTable dtDetailCopy = dtDetail.Copy();
                ssDS.Tables.Remove("SmartSortingDetail");
                dtDetailCopy.TableName = "SmartSortingDetail";
                ssDS.Tables.Add(dtDetailCopy);

                // The horizontal save also needs the order/customer table from the grid's DataSet,
                // passed as a copy in a separate set.
                DataSet dsOrderCustomer = new DataSet();
                dsOrderCustomer.Tables.Add(dtDetail.DataSet.Tables["OrderCustomer"].Copy());

                //保存临时横向客户配色配货单
                newid = ScalarSmartSorting.SaveSmartSortingForCustomerHorizontal(ssDS, dsOrderCustomer);
            }

            // Shows the draft ID returned by the save, which can later be picked in the draft
            // list.
            BusinessCommon.ShowMessage(LanguageManager.GetLanguage("", "", string.Format("临时保存成功，临时单号为：{0}", newid)), "");
        }
        #endregion

        /// <summary>
        /// Lists the current user's drafts, drops the BillType column from display, and loads the
        /// picked draft through ShowTemp.
        /// </summary>
        private void bteTemp_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            DataSet ssDS = ScalarSmartSorting.SelectSmartSortingList(GlobalObject.UserID);

            //删除类型字段
            if (ssDS.Tables[0].Columns.Contains("BillType"))
            {
                ssDS.Tables[0].Columns.Remove("BillType");
            }

            SelectForm sf = new SelectForm();
            sf.FilterFieldID = "SmartSortingID";
            sf.FilterTagID = LanguageManager.GetLanguage("", "", "临时单");
            sf.FilterValueID = "";
            sf.FilterTable = ssDS.Tables[0];
            sf.FieldCaptionList = new string[] { 
                LanguageManager.GetLanguage("", "", "临时单"),
                LanguageManager.GetLanguage("", "", "手工单号"),
                LanguageManager.GetLanguage("", "", "单据日期"),
                LanguageManager.GetLanguage("", "", "订单日期开始"),
                LanguageManager.GetLanguage("", "", "订货日期截止"),
                LanguageManager.GetLanguage("", "", "仓库编号"),
                LanguageManager.GetLanguage("", "", "仓库名称"),
                "备注","录入时间", "录入人", "录入人名称", "订货类型" };
            // Field names pair by position with the captions above.
            sf.FieldList = new string[] { "SmartSortingID", "Manual_ID", "BillDate", "OrderBeginDate", "OrderEndDate", "Warehouse_No", "Warehouse_Na", "Remark", "Input_Time", "Operator", "UserName", "Type" };
            if (sf.ShowDialog() == DialogResult.OK)
            {
                DataRow dr = sf.DataRowReturn;
                bteTemp.Text = ConvertService.ConvertToString(dr["SmartSortingID"]);
                this.ShowTemp(bteTemp.Text);
            }
        }

        private void btnTempSave_Click(object sender, EventArgs e)
        {
            this.SaveTemp();
        }

        /// <summary>
        /// Reacts only to a real change. A non-empty warehouse rebuilds the assign-scalar list,
        /// which also clears its value; the list is locked if customers are already chosen and
        /// unlocked otherwise. An empty warehouse locks it.
        /// </summary>
        private void sltWarehouse_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (!sltWarehouse.IsModified) { return; }
            if (!sltWarehouse.IsValueChange()) { return; }
            if (!string.IsNullOrEmpty(sltWarehouse.Value.Trim()))
            {
                this.InitAssignScalar();
                if (GenericCommon.IsHasRow(customerTreeButtonEdit1.SelectData))
                {
                    GenericCommon.SetButtonEditReadOnly(sltAssignScalar, true);
                }
                else
                {
                    GenericCommon.SetButtonEditReadOnly(sltAssignScalar, false);
                }
            }
            else
            {
                GenericCommon.SetButtonEditReadOnly(sltAssignScalar, true);
            }
        }

        /// <summary>
        /// 初始化额度
        /// </summary>
        private void InitAssignScalar()
        {
            // Assign-scalar choices are limited to the current warehouse.
            sltAssignScalar.DataSource = BusinessCommon.GetAssignScalarList(sltWarehouse.Value);
            sltAssignScalar.DisplayMember = "Remark";
            sltAssignScalar.ValueMember = "AssignScalarID";
            sltAssignScalar.FilterCaption = LanguageManager.GetLanguage("", "", "额度编号");
            sltAssignScalar.FieldCaptionList = new string[] { LanguageManager.GetLanguage("", "", "额度编号"), 
                LanguageManager.GetLanguage("", "", "额度说明"),LanguageManager.GetLanguage("", "", "仓库编号"),LanguageManager.GetLanguage("", "", "仓库名称")};
            sltAssignScalar.FieldList = new string[] { "AssignScalarID", "Remark","Warehouse_No","Warehouse_Na" };
            // Clears any previous choice, since it may belong to another warehouse.
            sltAssignScalar.SetValue("");
        }

        /// <summary>
        /// The customer filter is built from the assign-scalar, so a real change discards the
        /// customer selection.
        /// </summary>
        private void sltAssignScalar_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (!sltAssignScalar.IsModified) { return; }
            if (!sltAssignScalar.IsValueChange()) { return; }
            customerTreeButtonEdit1.SelectData = null;
        }

        /// <summary>
        /// Order type is part of the customer filter only when an assign-scalar is set, so
        /// customers are cleared only in that case.
        /// </summary>
        private void cboOrderType_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (!cboOrderType.IsModified) { return; }
            if (!string.IsNullOrEmpty(sltAssignScalar.Value.Trim()))
            {
                customerTreeButtonEdit1.SelectData = null;
            }
        }

        /// <summary>
        /// Without an assign-scalar the customer picker is unfiltered; otherwise it is restricted
        /// by assign-scalar ID and order type. Called before the picker opens and when a draft is
        /// restored.
        /// </summary>
        private void InitCustomer()
        {
            if (string.IsNullOrEmpty(sltAssignScalar.Value.Trim()))
            {
                customerTreeButtonEdit1.DsAppendFilter = null;
            }
            else
            {
                DataSet dsFilter = BusinessCommon.GetFilterDataSet();
                DataTable dtFilter = dsFilter.Tables[0];
                BusinessCommon.AddFilter("AssignScalarID", sltAssignScalar.Value, dtFilter);
                BusinessCommon.AddFilter("CustomerAssignScalarMode", cboOrderType.Text, dtFilter);
                this.customerTreeButtonEdit1.DsAppendFilter = dsFilter;
            }
        }

        /// <summary>
        /// 装箱时数量转换
        /// </summary>
        private void ConvertDataByPacking()
        {
            DataTable dtDetail = null;
            if (!chkCustomerHorz.Checked)
            {
                dtDetail = (DataTable)dgDetail.DataSource;
            }
            else
            {
                dtDetail = (DataTable)dgDetailHorz.DataSource;
            }

            DataTable dt = Torvoza.Fgs.Agent.Generic.SelectTableDataByID("dictBoxDetail", "", "", "");
            // In the horizontal layout, the size rows of one goods/colour/length stand for one
            // vertical row's S1..Sn, and each order column is packed on its own by the same rule.
            if (chkCustomerHorz.Checked)
            {
                // Horizontally, the size rows of one goods/colour/length stand for one vertical row's
                // S1..Sn, and each order column is packed on its own by the same rule.
                foreach (DataRow drGroup in dtDetail.DefaultView.ToTable(true, new string[] { "Goods_No", "ColorID", "Long", "Definition1" }).Rows)
                {
                    // The box row is looked up per group; when it is missing, every size of every
                    // order column in the group is set to 0.
                    DataRow dr1 = GenericCommon.GetDataRowByDataTableSelect(dt, string.Format("BoxType = '{0}'", ConvertService.ConvertToString(drGroup["Definition1"])));
                    DataRow[] drSizes = dtDetail.Select(string.Format("Goods_No = '{0}' AND ColorID = '{1}' AND Long = '{2}'", drGroup["Goods_No"], drGroup["ColorID"], drGroup["Long"]));
                    foreach (GridColumn gc in gvDetailHorz.Columns)
                    {
                        if (!IsCustomerColumn(gc)) continue;
                        int minValue = 0;
                        for (int i = 0; i < drSizes.Length; i++)
                        {
                            // The first size row seeds the minimum, so a group of one size packs
                            // that size alone.
                            if (i == 0 || ConvertService.ConvertToInt(drSizes[i][gc.FieldName]) < minValue)
                            {
                                minValue = ConvertService.ConvertToInt(drSizes[i][gc.FieldName]);
                            }
                        }

                        foreach (DataRow dr in drSizes)
                        {
                            // Each size row reads its box amount from the box column named by its
                            // own FieldName, e.g. S2.
                            dr[gc.FieldName] = dr1 == null ? 0 : minValue * ConvertService.ConvertToInt(dr1[ConvertService.ConvertToString(dr["FieldName"])]);
                        }
                    }
                }

                return;
            }

            foreach (DataRow dr in dtDetail.Rows)
            {
                string boxType = ConvertService.ConvertToString(dr["Definition1"]);
                DataRow dr1 = GenericCommon.GetDataRowByDataTableSelect(dt, string.Format("BoxType = '{0}'", boxType));
                int minValue = 0;
                // Only the sizes of this goods' size class take part in the minimum, while all
                // maxSizeCount size columns are then overwritten.
                string[] sizeList = CacheManager.GetGoodsSizeList(ConvertService.ConvertToString(dr["Size_Class"]));
                int length = sizeList.Length;
                if (dr1 != null)
                {
                    for (int i = 1; i <= length; i++)
                    {
                        string size = "S" + i.ToString();
                        if (i == 1 || ConvertService.ConvertToInt(dr[size]) < minValue)
                        {
                            minValue = ConvertService.ConvertToInt(dr[size]);
                        }
                    }

                    int maxSizeCount = CacheManager.MaxSizeCount;

                    for (int i = 1; i <= maxSizeCount; i++)
                    {
                        string size = "S" + i.ToString();
                        dr[size] = minValue * ConvertService.ConvertToInt(dr1[size]);
                    }
                }
                else
                {
                    int maxSizeCount = CacheManager.MaxSizeCount;
                    for (int i = 1; i <= maxSizeCount; i++)
                    {
                        string size = "S" + i.ToString();
                        dr[size] = 0;
                    }
                }
            }
        }

        #region 客户选择
        /// <summary>
        /// Refreshes the customer filter from the current assign-scalar and order type before the
        /// picker opens.
        /// </summary>
        private void customerTreeButtonEdit1_BeforeButtonClick(object sender, BeforeFireEventArgs e)
        {
            this.InitCustomer();
        }

        /// <summary>
        /// Once customers are picked, the assign-scalar is locked so it cannot drift from the
        /// filter they were chosen under.
        /// </summary>
        private void customerTreeButtonEdit1_AfterButtonClick(object sender, PopupFormResultEventArgs e)
        {
            if (GenericCommon.IsHasRow(customerTreeButtonEdit1.SelectData))
            {
                GenericCommon.SetButtonEditReadOnly(sltAssignScalar, true);
            }
        }
        #endregion


        /// <summary>
        /// Takes the assign-scalar ID of the first ticked order, or an empty string when none is
        /// ticked.
        /// </summary>
        private string GetAssignScalarID()
        {
            string assignScalarID = "";
            DataTable dt = (DataTable)dgMain.DataSource;
            DataTable dtOrder = GenericCommon.GetDataTableSelectData(dt, "Select");
            if (GenericCommon.IsHasRow(dtOrder))
            {
                assignScalarID = ConvertService.ConvertToString(dtOrder.Rows[0]["AssignScalarID"]);
            }
            return assignScalarID;
        }

        private bool IsHaveAssignScalar()
        {
            string assignScalarID = this.GetAssignScalarID();
            return !string.IsNullOrEmpty(assignScalarID.Trim());
        }

        /// <summary>
        /// Stock item key for lookups: RemainScalar when the ticked orders carry an assign-scalar,
        /// AutoUsableStock otherwise.
        /// </summary>
        private string GetStockItemKey()
        {
            string itemKey = "RemainScalar";
            if (!this.IsHaveAssignScalar())
            {
                itemKey = "AutoUsableStock";
            }
            return itemKey;
        }

        /// <summary>
        /// Creates the GUID on first use and keeps it in _CurrentID, so every later call in this
        /// form returns the same key.
        /// </summary>
        private string GetCurrentID()
        {
            if (_CurrentID.Equals(Guid.Empty))
            {
                _CurrentID = Guid.NewGuid();
            }
            return _CurrentID.ToString();
        }

        /// <summary>
        /// 删除临时库存
        /// </summary>
        private void DeleteTempStock()
        {
            // Both the assign-scalar occupation and the general stock occupation keyed by this
            // form's ID are deleted.
            string currentID = this.GetCurrentID();
            if (currentID != Guid.Empty.ToString())
            {
                AssignScalarOccupyStock.Delete(currentID);
                OccupyStock.Delete(currentID);
            }
        }
        /// <summary>
        /// Releases this form's temporary stock occupation when the form goes away.
        /// </summary>
        private void SmartSortingByAssignScalarForm_Disposed(object sender, EventArgs e)
        {
            this.DeleteTempStock();
        }

        /// <summary>
        /// Sets the previous/next buttons for the page shown. Entering the detail page loads
        /// details only when the active grid is empty, so edits already made are kept.
        /// </summary>
        private void xtraTabControl1_SelectedPageChanged(object sender, DevExpress.XtraTab.TabPageChangedEventArgs e)
        {
            if (xtraTabControl1.SelectedTabPage.Equals(xtraTabPage1))
            {
                btnPrevious.Enabled = false;
                btnNext.Enabled = true;
            }
            else if (xtraTabControl1.SelectedTabPage.Equals(xtraTabPage2))
            {
                this.xtraTabControl1.SelectedTabPage = this.xtraTabPage2;
                if (!chkCustomerHorz.Checked)
                {
                    if (gvDetail.RowCount == 0) btnSerchDetail_Click(null, null);
                }
                else
                {
                    if (gvDetailHorz.RowCount == 0) btnSerchDetail_Click(null, null);
                }
                btnPrevious.Enabled = true;
                btnNext.Enabled = true;
            }
            else if (xtraTabControl1.SelectedTabPage.Equals(xtraTabPage3))
            {
                btnNext.Enabled = false;
                btnPrevious.Enabled = true;
            }
        }

        /// <summary>
        /// Leaving the order page for any other page is cancelled until at least one order is
        /// ticked.
        /// </summary>
        private void xtraTabControl1_SelectedPageChanging(object sender, DevExpress.XtraTab.TabPageChangingEventArgs e)
        {
            if (e.PrevPage.Equals(xtraTabPage1))
            {
                DataTable dt = (DataTable)dgMain.DataSource;
                DataTable dtSelectOrder = GenericCommon.GetDataTableSelectData(dt, "Select");
                if (!GenericCommon.IsHasRow(dtSelectOrder))
                {
                    BusinessCommon.ShowMessage(LanguageManager.GetLanguage("", "", "请选择订单"), "");
                    dgMain.Select(); // 设置焦点，突出显示订单区
                    e.Cancel = true;
                }
            }
        }

        /// <summary>
        /// Ticks every order in the order grid; an empty grid is left as is.
        /// </summary>
        private void barButtonItemFull_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            DataTable dt = (DataTable)dgMain.DataSource;
            if (GenericCommon.IsHasRow(dt))
            {
                foreach (DataRow dr in dt.Rows) dr["Select"] = true;
            }
        }

        /// <summary>
        /// Unticks every order in the order grid.
        /// </summary>
        private void barButtonItemNull_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            DataTable dt = (DataTable)dgMain.DataSource;
            if (GenericCommon.IsHasRow(dt))
            {
                foreach (DataRow dr in dt.Rows) dr["Select"] = false;
            }
        }

        /// <summary>
        /// A right-click anywhere but the column header opens the selection menu; nothing is shown
        /// in the designer.
        /// </summary>
        private void gvMain_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            GridHitInfo gh = ((GridView)sender).CalcHitInfo(e.Location);
            if (!gh.InColumnPanel && e.Button == MouseButtons.Right)
            {
                if (!this.DesignMode)
                {
                    popupMenu1.ShowPopup(Control.MousePosition);
                }
            }
        }

        /// <summary>
        /// Disposes the designer components; temporary stock is released separately by the Disposed
        /// handler.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
