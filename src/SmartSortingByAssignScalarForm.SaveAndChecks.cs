/*
 * Checks and saves how many units of each goods are allocated to customers' orders on a DevExpress
 * form, in one of two grid layouts. The vertical grid has one row per goods, colour, length,
 * customer and order, with a column per size. The horizontal grid, chosen by chkCustomerHorz, has
 * one row per goods, colour, length and size, with a column per order. Cell edits are checked at
 * once against owed and stock figures held in side grids. On save, the non-zero rows are copied
 * into a DataSet and accounting data for their customer/order pairs is attached; a quantity check
 * against freshly fetched figures and a per-customer credit check must then pass before
 * SmartSorting saves.
 */
using System;
using System.Collections.Generic;
using System.Data;

using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;


using Torvoza.Common;
using Torvoza.Core;
using Torvoza.Fgs.Agent;

namespace Torvoza.Eip
{
    /// <summary>
    /// 智能配货(指定码洋)
    /// </summary>
    public partial class SmartSortingByAssignScalarForm : Torvoza.Controls.Form
    {
        #region Events

        #region dgCreditDetail_DataSourceChanged

        /// <summary>
        /// Sets captions and hides the OutAmountJzb column each time the credit grid gets a new
        /// data source, not once at load.
        /// </summary>
        private void dgCreditDetail_DataSourceChanged(object sender, System.EventArgs e)
        {
            LanguageManager.GridViewSetCaption(this.gvCreditDetail,
                "",
                new string[]
				{
					"Customer_ID","Abbrev","PreviousStockAmount","CurrentHappentAmount","CurrentBackAmount","AllCustomerAccount","BackForWayAmount",
					"CurrentSortingQt","CurrentSortingAmount","BackGoodsOccQt","BackGoodsOccAmount","CurDepositAmount","OccDepositAmount","CreditAmount",
					"DepositBalanceAmount","CreditBalanceAmount"
				},
                new string[]
				{
					"渠道编号","渠道简称","上期结存","本期发生","本期回款","累计应收","在途回款",
					"本次配货数","本次配货额","备货占用数","备货占用额","本单订金代付","占用订金代付","信用额度",
					"订金余额","信用余额"
				});

            // OutAmountJzb is not among the captioned fields above and is kept out of view.
            this.gvCreditDetail.Columns["OutAmountJzb"].Visible = false;
        }

        #endregion

        #region CheckCode
        //验证配货数量不能大于可用库存数量和欠数
        private void gvDetail_ValidatingEditor(object sender, DevExpress.XtraEditors.Controls.BaseContainerValidateEditorEventArgs e)
        {
            // Only columns that BusinessCommon.IsSizeColumn accepts hold allocation quantities;
            // edits to any other column pass without checks.
            if (BusinessCommon.IsSizeColumn(this.gvDetail.FocusedColumn.FieldName))
            {
                // Negative quantities are rejected first. Setting Valid to false rejects the
                // value, and the same text also appears in a message box.
                if (ConvertService.ConvertToInt(e.Value) < 0)
                {
                    e.ErrorText = LanguageManager.GetLanguage("", "", "配货数不能为负数");
                    e.Valid = false;
                    BusinessCommon.ShowMessage(e.ErrorText, "");
                    return;
                }

                // The side grid keeps several figures per goods, colour, length, customer and
                // order, told apart by ItemKey; this row holds available stock per size under the
                // key GetStockItemKey returns.
                string filter = string.Format("Goods_No = '{0}' AND ColorID = '{1}' AND Long = '{2}' AND Customer_ID = '{3}' AND OrderID = '{4}' AND ItemKey = '{5}'",
                                                this.gvDetail.GetFocusedRowCellValue("Goods_No"),
                                                this.gvDetail.GetFocusedRowCellValue("ColorID"),
                                                this.gvDetail.GetFocusedRowCellValue("Long"),
                                                this.gvDetail.GetFocusedRowCellValue("Customer_ID"),
                                                this.gvDetail.GetFocusedRowCellValue("OrderID"),
                                                GetStockItemKey());

                DataRow stockRow = GenericCommon.GetDataRowByDataTableSelect((DataTable)this.dgOtherInfo.DataSource, filter);

                // The OrderOweDetail row of the same side grid holds what this order still owes,
                // per size.
                filter = string.Format("Goods_No = '{0}' AND ColorID = '{1}' AND Long = '{2}' AND Customer_ID = '{3}' AND OrderID = '{4}' AND ItemKey = 'OrderOweDetail'",
                                    this.gvDetail.GetFocusedRowCellValue("Goods_No"),
                                    this.gvDetail.GetFocusedRowCellValue("ColorID"),
                                    this.gvDetail.GetFocusedRowCellValue("Long"),
                                    this.gvDetail.GetFocusedRowCellValue("Customer_ID"),
                                    this.gvDetail.GetFocusedRowCellValue("OrderID"));

                DataRow qtyRow = GenericCommon.GetDataRowByDataTableSelect((DataTable)this.dgOtherInfo.DataSource, filter);

                // Stock is shared by all customers and orders of one goods, colour and length, so
                // the edited size column is summed over all of them and the cell's old value is
                // swapped for the new one. Example: rows summing 10 with this cell at 4, edited to
                // 6, give newTotal 10 - 4 + 6 = 12.
                filter = string.Format("Goods_No = '{0}' AND ColorID = '{1}' AND Long = '{2}'",
                                        this.gvDetail.GetFocusedRowCellValue("Goods_No"),
                                        this.gvDetail.GetFocusedRowCellValue("ColorID"),
                                        this.gvDetail.GetFocusedRowCellValue("Long"));
                DataTable mainTable = (DataTable)this.dgDetail.DataSource;
                int total = ConvertService.ConvertToInt(mainTable.Compute(String.Format("SUM({0})", this.gvDetail.FocusedColumn.FieldName), filter));
                int newTotal = total - ConvertService.ConvertToInt(this.gvDetail.FocusedValue) + ConvertService.ConvertToInt(e.Value);

                // The owe limit applies to this cell alone and is tested before the stock limit,
                // so a value that breaks both reports only the owe message.
                if (ConvertService.ConvertToInt(e.Value) > ConvertService.ConvertToInt(qtyRow[this.gvDetail.FocusedColumn.FieldName]))
                {
                    e.ErrorText = LanguageManager.GetLanguage("", "", "配货数不能大于欠数");
                    e.Valid = false;
                    BusinessCommon.ShowMessage(e.ErrorText, "");
                    return;
                }
                else if (newTotal > ConvertService.ConvertToInt(stockRow[this.gvDetail.FocusedColumn.FieldName]))
                {
                    e.ErrorText = LanguageManager.GetLanguage("", "", "配货数不能大于可用库存");
                    e.Valid = false;
                    BusinessCommon.ShowMessage(e.ErrorText, "");
                    return;
                }
            }

        }

        //验证配货数量不能大于可用库存数量和欠数
        private void gvDetailHorz_ValidatingEditor(object sender, DevExpress.XtraEditors.Controls.BaseContainerValidateEditorEventArgs e)
        {
            // In the horizontal layout each column accepted by IsCustomerColumn is a quantity cell
            // for one order; other columns are not checked.
            if (this.IsCustomerColumn(this.gvDetailHorz.FocusedColumn))
            {
                if (ConvertService.ConvertToInt(e.Value) < 0)
                {
                    e.ErrorText = LanguageManager.GetLanguage("", "", "配货数不能为负数");
                    e.Valid = false;
                    BusinessCommon.ShowMessage(e.ErrorText, "");
                    return;
                }

                // Owed figures here are keyed by goods, colour, length and size, with one column
                // per order, so the focused field name picks this order's owed quantity.
                string filter = string.Format("Goods_No = '{0}' AND ColorID = '{1}' AND Long = '{2}' AND Size = '{3}' AND ItemKey = 'OrderOweDetail'",
                                               this.gvDetailHorz.GetFocusedRowCellValue("Goods_No"),
                                               this.gvDetailHorz.GetFocusedRowCellValue("ColorID"),
                                               this.gvDetailHorz.GetFocusedRowCellValue("Long"),
                                               this.gvDetailHorz.GetFocusedRowCellValue("Size"));

                DataRow qtyRow = GenericCommon.GetDataRowByDataTableSelect((DataTable)this.dgOtherInfoHorz.DataSource, filter);

                if (ConvertService.ConvertToInt(e.Value) > ConvertService.ConvertToInt(qtyRow[this.gvDetailHorz.FocusedColumn.FieldName]))
                {
                    e.ErrorText = LanguageManager.GetLanguage("", "", "配货数不能大于欠数");
                    e.Valid = false;
                    BusinessCommon.ShowMessage(e.ErrorText, "");
                    return;
                }

                // SumAssignQuantity is the row's total across its order columns, so swapping the
                // old cell value for the new one gives the size's total after the edit. Example:
                // sum 9, cell 3, new 5 gives 11, which is checked against the row's
                // UsableStockQuantity.
                int newTotal = ConvertService.ConvertToInt(this.gvDetailHorz.GetFocusedRowCellValue("SumAssignQuantity"))
                    - ConvertService.ConvertToInt(this.gvDetailHorz.FocusedValue)
                    + ConvertService.ConvertToInt(e.Value);

                if (newTotal > ConvertService.ConvertToInt(this.gvDetailHorz.GetFocusedRowCellValue("UsableStockQuantity")))
                {
                    e.ErrorText = LanguageManager.GetLanguage("", "", "配货数不能大于可用库存");
                    e.Valid = false;
                    BusinessCommon.ShowMessage(e.ErrorText, "");
                    return;
                }

            }
        }
        #endregion


        /// <summary>
        /// 保存配货
        /// </summary>
        private void btnSaveSorting_Click(object sender, System.EventArgs e)
        {
            // Declared outside the try so the finally block can close the dialog on every exit.
            // The early returns after a failed check also skip the success message and Dispose at
            // the end.
            DevExpress.Utils.WaitDialogForm dlgWaitForm = null;

            try
            {
                dlgWaitForm = new DevExpress.Utils.WaitDialogForm();
                dlgWaitForm.TopMost = false;

                dlgWaitForm.Caption = LanguageManager.GetLanguage("", "", "正在准备保存......");


                // The checkbox picks the grid to save. Both paths run in the same order: post the
                // editor, copy the non-zero rows, look up accounting data, check for an empty set,
                // check quantities, check credit, then save.
                if (!this.chkCustomerHorz.Checked)
                {

                    #region detail

                    // Commits a value still in the cell editor to the data table, so the copy and
                    // the checks below see the last edit.
                    this.gvDetail.PostEditor();

                    DataTable dt = (DataTable)this.dgDetail.DataSource;

                    // Only rows with a non-zero Quantity go into the save set, as its first table.
                    DataSet dsSave = this.GetSaveData(dt);

                    //含账本详细信息
                    DataSet customerIDOrderID = new DataSet();
                    // Distinct Customer_ID/OrderID pairs of the rows being saved, in a DataSet of
                    // their own for the accounting lookup.
                    customerIDOrderID.Tables.Add(dsSave.Tables[0].DefaultView.ToTable(true, new string[] { "Customer_ID", "OrderID" }));

                    DataTable dtAccountingData = BusinessCommon.GetAccountingDataByBatchForSorting("Sorting", this.sltWarehouse.Value,
                                customerIDOrderID.Tables[0], this.cboOrderType.Text);

                    // The accounting table becomes the second table of the save set, so Save
                    // receives detail and accounting data together.
                    dsSave.Tables.Add(dtAccountingData);


                    // An empty save set stops here with a prompt to enter quantities; the
                    // accounting lookup above has already run by then.
                    if (GenericCommon.IsHasRow(dsSave.Tables[0]) == false)
                    {
                        BusinessCommon.ShowMessage(LanguageManager.GetLanguage("", "", "请输入配货数量"), "");
                        return;
                    }

                    dlgWaitForm.Caption = LanguageManager.GetLanguage("", "", "正在判断欠数和库存......");

                    // CheckQuantity and the credit check show their own failure messages, so the
                    // handler only returns.
                    if (!this.CheckQuantity()) return;

                    dlgWaitForm.Caption = LanguageManager.GetLanguage("", "", "正在判断信用额度......");

                    // Credit is checked only for the customers in the rows being saved.
                    if (!this.CheckCreditAllCustomer(dsSave.Tables[0])) return;


                    dlgWaitForm.Caption = LanguageManager.GetLanguage("", "", "正在执行保存......");

                    SmartSorting.Save(this.sltWarehouse.Value, this.deSorting_Date.DateTime, dsSave, GlobalObject.UserID, this.txtManual_ID.Text, this.txtRemark.Text);
                    #endregion
                }
                else
                {
                    #region horz

                    this.gvDetailHorz.PostEditor();

                    DataTable dt = (DataTable)this.dgDetailHorz.DataSource;

                    DataSet dsSave = this.GetSaveDataHorz(dt);

                    //含账本详细信息
                    DataSet customerIDOrderID = new DataSet();
                    // Here the pairs come from the OrderCustomer table, which sits in the same
                    // DataSet as the grid table. Every order in it is looked up, not only those
                    // with quantities.
                    customerIDOrderID.Tables.Add(dt.DataSet.Tables["OrderCustomer"].DefaultView.ToTable(true, new string[] { "OrderID", "Customer_ID" }));

                    DataTable dtAccountingData = BusinessCommon.GetAccountingDataByBatchForSorting("Sorting", this.sltWarehouse.Value,
                                customerIDOrderID.Tables[0], this.cboOrderType.Text);

                    dsSave.Tables.Add(dtAccountingData);


                    if (GenericCommon.IsHasRow(dsSave.Tables[0]) == false)
                    {
                        BusinessCommon.ShowMessage(LanguageManager.GetLanguage("", "", "请输入配货数量"), "");
                        return;
                    }

                    dlgWaitForm.Caption = LanguageManager.GetLanguage("", "", "正在欠数和库存......");

                    if (!this.CheckQuantityHorz()) return;

                    dlgWaitForm.Caption = LanguageManager.GetLanguage("", "", "正在判断信用额度......");

                    // In this layout credit is judged from the grid's order columns rather than
                    // from the save set.
                    if (!this.CheckCreditAllCustomerHorz()) return;

                    DataSet ds = new DataSet();
                    // Only the OrderID column of OrderCustomer is copied, with duplicates kept
                    // because distinct is false. It is passed to the horizontal save alongside the
                    // detail set.
                    ds.Tables.Add(dt.DataSet.Tables["OrderCustomer"].DefaultView.ToTable(false, new string[] { "OrderID" }));

                    dlgWaitForm.Caption = LanguageManager.GetLanguage("", "", "正在执行保存......");

                    SmartSorting.SaveForCustomerHorizontal(this.sltWarehouse.Value, this.deSorting_Date.DateTime, ds, dsSave, GlobalObject.UserID, this.txtManual_ID.Text, this.txtRemark.Text);
                    #endregion
                }


                // After either save, the record whose ID is in bteTemp is deleted; a blank field
                // skips this step.
                if (!string.IsNullOrEmpty(this.bteTemp.Text.Trim()))
                {
                    SmartSorting.DeleteByID(this.bteTemp.Text);
                }

            }
            finally
            {
                // Runs on every exit. An exception still closes the dialog and then passes on
                // without the success message.
                if (dlgWaitForm != null)
                {
                    dlgWaitForm.Caption = LanguageManager.GetLanguage("", "", "完成");
                    dlgWaitForm.Close();
                }
            }

            BusinessCommon.ShowMessage(LanguageManager.GetLanguage("", "", "配货成功"), "");
            // The form disposes itself after a successful save.
            this.Dispose();
        }

        /// <summary>
        /// A null table gives null.
        /// </summary>
        private DataSet GetSaveData(DataTable dt)
        {
            if (dt == null) return null;

            // ToTable makes a new copy of the filtered rows that belongs to no DataSet, so it can
            // be added to a new one; the grid's own table is left untouched.
            DataView dv = new DataView(dt);
            dv.RowFilter = "Quantity <> 0";
            DataTable newDt = dv.ToTable();

            DataSet ds = new DataSet();
            ds.Tables.Add(newDt);

            return ds;
        }

        private DataSet GetSaveDataHorz(DataTable dt)
        {
            if (dt == null) return null;

            DataView dv = new DataView(dt);
            // A horizontal row is kept when its SumAssignQuantity, the total over its order
            // columns, is non-zero.
            dv.RowFilter = "SumAssignQuantity <> 0";
            DataTable newDt = dv.ToTable();

            DataSet ds = new DataSet();
            ds.Tables.Add(newDt);

            return ds;
        }


        //是否超过信用余额
        private bool IsOverCredit(string customerID)
        {
            // Credit figures come back as ItemName/ItemValue rows, so each figure is found by its
            // name.
            DataSet ds = SmartSorting.GetCreditInformation(customerID);
            DataRow row = null;

            if (GenericCommon.IsHasRow(ds.Tables[0]))
            {
                decimal accountAmount = 0;
                // 累计应收 is the accumulated receivable; if its row is missing, the value stays 0.
                row = GenericCommon.GetDataRowByDataTableSelect(ds.Tables[0], "ItemName = '累计应收'");
                if (row != null) accountAmount = ConvertService.ConvertToDecimal(row["ItemValue"]);

                decimal creditValue = 0;
                // 信用额度 is the credit limit. If its row is missing the limit stays 0, so any
                // positive receivable counts as over.
                row = GenericCommon.GetDataRowByDataTableSelect(ds.Tables[0], "ItemName = '信用额度'");
                if (row != null) creditValue = ConvertService.ConvertToDecimal(row["ItemValue"]);

                // The test is strictly greater: a receivable of 5000 against a limit of 5000 is
                // not over, while 5000.01 is. An empty first table also counts as not over.
                if (accountAmount > creditValue)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Returns false to block the save. The test applies only when the customer's method fails
        /// BusinessCommon.IsCheck, the warehouse option is "1" and IsOverCredit holds. The user
        /// must then confirm, and unless the global option allows it, must also hold a right.
        /// </summary>
        private bool CheckCredit(string customerID)
        {
            string customerMathod = Torvoza.Fgs.Agent.Customer.GetCustomerMathod(customerID);
            if (!BusinessCommon.IsCheck(customerMathod))
            {
                // The option is read for the trimmed warehouse value; any value other than "1"
                // turns the credit test off.
                if (BusinessCommon.GetWarehouseOption("Ware_ScalarSortingSaveCheckCredit", this.sltWarehouse.Value.Trim()) == "1")
                {
                    if (this.IsOverCredit(customerID))
                    {
                        // Answering No blocks the save; Yes moves on to the permission test.
                        if (DevExpress.XtraEditors.XtraMessageBox.Show(LanguageManager.GetLanguage("FormSorting", "BalanceAmountBeyondXYAmount"),
                                                                    LanguageManager.GetLanguage("Common", "Message"),
                                                                    System.Windows.Forms.MessageBoxButtons.YesNo,
                                                                    System.Windows.Forms.MessageBoxIcon.Asterisk) == System.Windows.Forms.DialogResult.No)
                        {
                            return false;
                        }

                        // A global value of "1" lets any user save past the limit once they
                        // confirm.
                        string allowSave = CacheManager.GetOption("AllowSaveWhenSortingOverAbate").Trim();
                        if (!allowSave.Equals("1"))
                        {
                            bool isHasSuperPower = Torvoza.Fgs.Agent.Right.HasSuperPowerRight(GlobalObject.UserID);

                            bool isHasOverCreditRight = Torvoza.Fgs.Agent.Right.IsHasOverCreditPower(GlobalObject.UserID);

                            // Either right is enough; a user with neither sees the message and the
                            // save is blocked.
                            if (!isHasSuperPower && !isHasOverCreditRight)
                            {
                                BusinessCommon.ShowMessage(LanguageManager.GetLanguage("FormSorting", "NotSaveBalanceAmountBeyondXYAmount"), "");
                                return false;
                            }
                        }
                    }
                }
            }


            return true;
        }

        //是否超过信用余额
        private bool CheckCreditAllCustomer(DataTable dt)
        {
            // Distinct Customer_ID/Abbrev pairs, so a customer with several orders is tested once
            // as long as its Abbrev is the same in every row.
            DataTable customer = dt.DefaultView.ToTable(true, new string[] { "Customer_ID", "Abbrev" });

            foreach (DataRow row in customer.Rows)
            {
                string customerID = ConvertService.ConvertToString(row["Customer_ID"]).Trim();
                string abbrev = ConvertService.ConvertToString(row["Abbrev"]);

                // The first failing customer stops the loop. This message follows any message
                // CheckCredit showed, including when the user answered No.
                if (!this.CheckCredit(customerID))
                {
                    BusinessCommon.ShowMessage(LanguageManager.GetLanguage("", "", customerID.Trim() + "/" + abbrev + " 渠道信用余额不足！"), "");
                    return false;
                }

            }

            return true;
        }


        private bool CheckCreditAllCustomerHorz()
        {
            DataTable dt = (DataTable)this.dgDetailHorz.DataSource;
            List<string> checkedCustomers = new List<string>();

            // As in the vertical check, only customers that receive something are checked, each
            // once however many order columns they own.
            foreach (GridColumn gc in this.gvDetailHorz.Columns)
            {
                // Column sums run over all grid rows (empty filter), so any column with a non-zero
                // cell counts as receiving goods.
                if (!this.IsCustomerColumn(gc) || ConvertService.ConvertToInt(dt.Compute(string.Format("Sum([{0}])", gc.FieldName), "")) == 0)
                {
                    continue;
                }

                string customerID = "";
                string abbrev = "";
                // In this layout an order column's field name is its OrderID, which OrderCustomer
                // maps to a customer.
                string orderID = gc.FieldName;
                DataRow row = GenericCommon.GetDataRowByDataTableSelect(dt.DataSet.Tables["OrderCustomer"], "OrderID = '" + orderID + "'");
                // If no row matches, the customer ID stays empty, and the empty ID is checked once
                // like any other.
                if (row != null)
                {
                    customerID = ConvertService.ConvertToString(row["Customer_ID"]).Trim();
                    abbrev = ConvertService.ConvertToString(row["Abbrev"]).Trim();
                }

                if (checkedCustomers.Contains(customerID)) continue;
                checkedCustomers.Add(customerID);
                if (!this.CheckCredit(customerID))
                {
                    BusinessCommon.ShowMessage(LanguageManager.GetLanguage("", "", customerID.Trim() + "/" + abbrev + " 渠道信用余额不足！"), "");
                    return false;
                }

            }

            return true;
        }


        //选择全部检查
        private void chkSelectAll_CheckedChanged(object sender, System.EventArgs e)
        {
            // Writes the checkbox state into the Select field of every row of the main grid's
            // table.
            GenericCommon.SetDataTableFieldValue("Select", this.chkSelectAll.Checked, (DataTable)this.dgMain.DataSource);
        }


        #region Layout

        private void buttonEditCheckedMultiSelect1_Properties_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {

        }

        private void bcsOtherInfoItem_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            // Only the first button saves the selection; other buttons do nothing here.
            if (e.Button.Index == 0)
            {
                DataTable dt = this.bcsOtherInfoItem.SelectProperties.GetSelectedDataTable(true);

                // Needs at least one selected item and a settings DataSet stored in the control's
                // Tag; otherwise nothing is saved.
                if (GenericCommon.IsHasRow(dt) == true && this.bcsOtherInfoItem.Tag != null)
                {
                    DataSet ds = (DataSet)this.bcsOtherInfoItem.Tag;

                    // Rows.Clear removes the old rows outright, without marking them Deleted. The
                    // selection is then written back with OrdLst counting 1, 2, 3 … in the
                    // selected table's row order.
                    ds.Tables[0].Rows.Clear();

                    int ordLst = 1;
                    foreach (DataRow row in dt.Rows)
                    {
                        DataRow newRow = ds.Tables[0].NewRow();
                        ds.Tables[0].Rows.Add(newRow);
                        newRow["UserNo"] = GlobalObject.UserID;
                        // ModuleName ties these setting rows to this form.
                        newRow["ModuleName"] = "SmartSortingByAssignScalar";
                        newRow["Caption"] = row["ItemName"];
                        newRow["OrdLst"] = ordLst;
                        ordLst++;
                    }

                    Generic.SaveOutSettingData(ds);
                }


            }
        }
        #endregion

        #region customerQty
        /// <summary>
        /// Edit permission is set each time the focus enters a size column, because it depends on
        /// that column's caption.
        /// </summary>
        private void gvDetail_FocusedColumnChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedColumnChangedEventArgs e)
        {
            if (BusinessCommon.IsSizeColumn(e.FocusedColumn.FieldName))
            {
                this.SetSizeColumnEdit(e.FocusedColumn.FieldName);
            }
        }

        private void SetSizeColumnEdit(string fieldName)
        {
            GridColumn gc = this.gvDetail.Columns[fieldName];
            // A blank or whitespace caption makes the column read-only for every row. Any other
            // caption makes it editable again, so an earlier lock does not carry over.
            if (string.IsNullOrEmpty(gc.Caption.Trim()))
            {
                gc.OptionsColumn.AllowEdit = false;
            }
            else
            {
                gc.OptionsColumn.AllowEdit = true;
            }
        }
        #endregion

        /// <summary>
        /// Marking the event handled without setting Merge keeps the two cells apart. Returning
        /// without Handled leaves the grid's default rule, which merges equal adjacent values.
        /// </summary>
        private void gvDetail_CellMerge(object sender, DevExpress.XtraGrid.Views.Grid.CellMergeEventArgs e)
        {
            string fieldName = e.Column.FieldName;
            // Long is in neither list, so length cells never merge in this view.
            if (fieldName != "Goods_No" && fieldName != "Goods_Name" && fieldName != "ColorID" && fieldName != "Color")
            {
                if (fieldName != "Customer_ID" && fieldName != "Abbrev" && fieldName != "OrderID")
                {
                    e.Handled = true;
                    return;
                }
            }

            string goodsValue1 = ConvertService.ConvertToString(this.gvDetail.GetRowCellValue(e.RowHandle1, "Goods_No"));
            string goodsValue2 = ConvertService.ConvertToString(this.gvDetail.GetRowCellValue(e.RowHandle2, "Goods_No"));

            string colorValue1 = ConvertService.ConvertToString(this.gvDetail.GetRowCellValue(e.RowHandle1, "ColorID"));
            string colorValue2 = ConvertService.ConvertToString(this.gvDetail.GetRowCellValue(e.RowHandle2, "ColorID"));

            string longValue1 = ConvertService.ConvertToString(this.gvDetail.GetRowCellValue(e.RowHandle1, "Long"));
            string longValue2 = ConvertService.ConvertToString(this.gvDetail.GetRowCellValue(e.RowHandle2, "Long"));

            // Colour cells merge only within one goods number; Goods_No and Goods_Name fall
            // through to the default rule.
            if (fieldName == "ColorID" || fieldName == "Color")
            {
                if (!goodsValue1.Equals(goodsValue2, StringComparison.OrdinalIgnoreCase))
                {
                    e.Handled = true;
                    return;
                }
            }

            if (fieldName == "Customer_ID" || fieldName == "Abbrev" || fieldName == "OrderID")
            {
                // Customer and order cells merge only within the same goods, colour and length.
                if (!goodsValue1.Equals(goodsValue2, StringComparison.OrdinalIgnoreCase)
                    || !colorValue1.Equals(colorValue2, StringComparison.OrdinalIgnoreCase)
                    || !longValue1.Equals(longValue2, StringComparison.OrdinalIgnoreCase))
                {
                    e.Handled = true;
                    return;
                }
            }
        }

        private void gvDetail_CustomColumnDisplayText(object sender, DevExpress.XtraGrid.Views.Base.CustomColumnDisplayTextEventArgs e)
        {
            // Zero quantities show as blank; only the display text changes, and the cell value
            // stays 0.
            if (BusinessCommon.IsSizeColumn(e.Column.FieldName))
            {
                if (ConvertService.ConvertToInt(e.Value) == 0) e.DisplayText = "";
            }
        }

        private void gvDetailHorz_CellMerge(object sender, DevExpress.XtraGrid.Views.Grid.CellMergeEventArgs e)
        {
            string fieldName = e.Column.FieldName;
            // In the horizontal view only the goods, colour and length columns may merge; Size and
            // the order columns never do.
            if (fieldName != "Goods_No" && fieldName != "Goods_Name" && fieldName != "ColorID" && fieldName != "Color" && fieldName != "Long")
            {
                e.Handled = true;
                return;
            }

            string goodsValue1 = ConvertService.ConvertToString(this.gvDetailHorz.GetRowCellValue(e.RowHandle1, "Goods_No"));
            string goodsValue2 = ConvertService.ConvertToString(this.gvDetailHorz.GetRowCellValue(e.RowHandle2, "Goods_No"));

            string colorValue1 = ConvertService.ConvertToString(this.gvDetailHorz.GetRowCellValue(e.RowHandle1, "ColorID"));
            string colorValue2 = ConvertService.ConvertToString(this.gvDetailHorz.GetRowCellValue(e.RowHandle2, "ColorID"));

            string longValue1 = ConvertService.ConvertToString(this.gvDetailHorz.GetRowCellValue(e.RowHandle1, "Long"));
            string longValue2 = ConvertService.ConvertToString(this.gvDetailHorz.GetRowCellValue(e.RowHandle2, "Long"));

            if (fieldName == "ColorID" || fieldName == "Color")
            {
                if (!goodsValue1.Equals(goodsValue2, StringComparison.OrdinalIgnoreCase))
                {
                    e.Handled = true;
                    return;
                }
            }

            // Length merges only within the same goods and colour; for example, two rows of one
            // goods in different colours keep separate length cells.
            if (fieldName == "Long")
            {
                if (!goodsValue1.Equals(goodsValue2, StringComparison.OrdinalIgnoreCase)
                    || !colorValue1.Equals(colorValue2, StringComparison.OrdinalIgnoreCase))
                {
                    e.Handled = true;
                    return;
                }
            }
        }

        private void gvDetailHorz_CustomColumnDisplayText(object sender, DevExpress.XtraGrid.Views.Base.CustomColumnDisplayTextEventArgs e)
        {
            if (this.IsCustomerColumn(e.Column))
            {
                if (ConvertService.ConvertToInt(e.Value) == 0) e.DisplayText = "";
            }
        }

        #region
        /// <summary>
        /// Rechecks every vertical row against owed and stock figures fetched again from
        /// ScalarSmartSorting, rather than against the side grid used while editing. It returns
        /// false after listing any overruns in a dialog.
        /// </summary>
        private bool CheckQuantity()
        {
            // Rows are read from the first table of the DataSet that holds the detail grid's
            // table, so rows with a zero Quantity are walked too; their zero sizes are skipped
            // below.
            DataSet dsMain = ((DataTable)this.dgDetail.DataSource).DataSet;
            DataSet customerOther = this.GetOtherInfoItem(true);

            //渠道&&订单
            DataSet customerOrder = new DataSet();
            // One row per detail row, duplicates kept, naming each goods, colour, length, customer
            // and order whose figures are fetched.
            customerOrder.Tables.Add(dsMain.Tables[0].DefaultView.ToTable(false, new string[] { "Goods_No", "ColorID", "Long", "Customer_ID", "OrderID" }));


            DataSet otherInfo = ScalarSmartSorting.GetGoodsInformationBatchForCustomer(this.sltWarehouse.Value, customerOther, customerOrder, this.GetAssignScalarID(), this.cboOrderType.Text);
            DataTable diffTable = this.CreateDiffTable();

            // Size quantities sit in fields S1 to S(MaxSizeCount), and field Si matches entry i-1
            // of the goods' size list.
            int maxSizeCount = CacheManager.MaxSizeCount;

            foreach (DataRow mainRow in dsMain.Tables[0].Rows)
            {
                string[] sizeList = Torvoza.Fgs.Agent.Goods.GetGoodsSizeList(ConvertService.ConvertToString(mainRow["Goods_No"]));

                string filterStockRow = string.Format("Goods_No = '{0}' AND ColorID = '{1}' AND Long = '{2}' AND Customer_ID = '{3}' AND OrderID = '{4}' AND ItemKey = '{5}'",
                                        mainRow["Goods_No"],
                                        mainRow["ColorID"],
                                        mainRow["Long"],
                                        mainRow["Customer_ID"],
                                        mainRow["OrderID"],
                                        GetStockItemKey());
                DataRow stockRow = GenericCommon.GetDataRowByDataTableSelect(otherInfo.Tables[0], filterStockRow);

                string filterQtyRow = string.Format("Goods_No = '{0}' AND ColorID = '{1}' AND Long = '{2}' AND Customer_ID = '{3}' AND OrderID = '{4}' AND ItemKey = 'OrderOweDetail'",
                                        mainRow["Goods_No"],
                                        mainRow["ColorID"],
                                        mainRow["Long"],
                                        mainRow["Customer_ID"],
                                        mainRow["OrderID"]);
                DataRow qtyRow = GenericCommon.GetDataRowByDataTableSelect(otherInfo.Tables[0], filterQtyRow);

                for (int i = 1; i <= maxSizeCount; i++)
                {
                    string sizeField = "S" + i.ToString();
                    bool isSave = true;


                    if (ConvertService.ConvertToInt(mainRow[sizeField]) == 0) continue;

                    //判断欠货数量
                    string filter = string.Format("Goods_No = '{0}' AND ColorID = '{1}' AND Long = '{2}'", mainRow["Goods_No"], mainRow["ColorID"], mainRow["Long"]);
                    // total is this size's allocation summed over every customer and order of the
                    // same goods, colour and length.
                    int total = ConvertService.ConvertToInt(dsMain.Tables[0].Compute(String.Format("SUM({0})", sizeField), filter));
                    // The owe test compares this row's own quantity with its order's owed
                    // quantity.
                    if (ConvertService.ConvertToInt(mainRow[sizeField]) > ConvertService.ConvertToInt(qtyRow[sizeField]))
                    {
                        isSave = false;
                    }

                    //判断库存数量
                    if (ConvertService.ConvertToInt(stockRow[sizeField]) < 0)
                    {
                        isSave = false;
                    }
                    // Each flagged size adds one row. The last figure passed is total plus stock;
                    // for example, a total of 8 with stock of -2 lists 6.
                    if (!isSave)
                        this.AddDiffRow(mainRow, diffTable, sizeList[i - 1], mainRow[sizeField], qtyRow[sizeField], total + ConvertService.ConvertToInt(stockRow[sizeField]));
                }
            }

            // Any flagged size blocks the save. The modal dialog's field list and caption list
            // pair up in order, ten entries each.
            if (diffTable.Rows.Count > 0)
            {
                GridViewerForm frm = new GridViewerForm(diffTable);
                frm.Text = LanguageManager.GetLanguage("", "", "超出可配数明细");
                frm.FieldListStrings = "Goods_No,Goods_Name,ColorID,Color,Long,Size,SortingQty,OwnQty,StockQty,CanSortingQty";
                frm.FieldCaptionListStrings = LanguageManager.GetLanguage("", "", "货号,货品名称,颜色编号,颜色说明,内长,尺码,配货数,欠数,可用库存数,可配数");
                frm.ShowDialog();
                return false;
            }

            return true;
        }



        #endregion

        #endregion
    }
}
