// Torvoza client controls of the EIP module: the store picker and the set-up of the goods picker.
using System;
using System.Collections.Generic;
using System.Data;
using DevExpress.XtraEditors.Controls;
using Torvoza.Controls;
using Torvoza.Fgs.Agent;

namespace Torvoza.Eip
{
    /// <summary>
    /// The store picker: the stores the server lists for DsAppendFilter, ticked in a dialog; SelectData holds the
    /// ticked stores (Customer_ID, Abbrev).
    /// </summary>
    public class CustomerTreeButtonEdit : ButtonEditMultiSelect
    {
        public CustomerTreeButtonEdit()
        {
            Caption = "选择店铺";
            SelectProperties.DisplayFieldName = "Abbrev";
            SelectProperties.DataSourceCaptions = new Dictionary<string, string>
            {
                { "Customer_ID", "店铺编号" }, { "Abbrev", "店铺简称" }, { "Customer_Na", "店铺名称" }
            };
        }

        public event EventHandler<BeforeFireEventArgs> BeforeButtonClick;
        public event EventHandler<PopupFormResultEventArgs> AfterButtonClick;

        public bool IsByCustomerGroup { get; set; }
        public DataSet DsAppendFilter { get; set; }

        public DataTable SelectData
        {
            get { return SelectProperties.DataSource == null ? null : SelectProperties.GetSelectedDataTable(true); }
            set
            {
                if (SelectProperties.DataSource == null && value != null) SelectProperties.DataSource = Customer.SelectCustomerList(DsAppendFilter);
                if (SelectProperties.DataSource != null) SelectProperties.SetSelectData(value ?? SelectProperties.DataSource.Clone(), new object[] { "Customer_ID" });
                ResetDisplayText();
            }
        }

        /// <summary>
        /// BeforeButtonClick comes first, so the filter it sets applies to the list; AfterButtonClick follows a choice.
        /// </summary>
        protected override void OnClickButton(EditorButton button)
        {
            if (BeforeButtonClick != null) BeforeButtonClick(this, new BeforeFireEventArgs());
            DataTable selected = SelectProperties.GetSelectedDataTable(true);
            SelectProperties.DataSource = Customer.SelectCustomerList(DsAppendFilter);
            SelectProperties.SetSelectData(selected, new object[] { "Customer_ID" });
            if (ShowMultiSelect() && AfterButtonClick != null) AfterButtonClick(this, new PopupFormResultEventArgs());
        }
    }
}

namespace Torvoza.Eip.Controls
{
    public static class BusinessControlComm
    {
        /// <summary>
        /// Gives the goods picker its goods filter and its columns.
        /// </summary>
        public static void InitGoodsMultiSelectControl(ButtonEditMultiSelect control)
        {
            control.Caption = "选择货品";
            control.FormMultiSelect.FilterProperties.AlFilterControls.Add(new RegentControl(new GoodsSelectFilter()));
            control.SelectProperties.DisplayFieldName = "Goods_No";
            control.SelectProperties.DataSourceCaptions = new Dictionary<string, string>
            {
                { "Goods_No", "货号" }, { "Goods_Name", "货品名称" }, { "Size_Class", "尺码组" }, { "DpPrice", "吊牌价" }
            };
        }
    }
}
