// Torvoza client: a modal window that shows a DataTable in a grid (used for the over-allocation details).
using System;
using System.Data;
using System.Windows.Forms;
using Torvoza.Controls;

namespace Torvoza.Common
{
    public class GridViewerForm : System.Windows.Forms.Form
    {
        private readonly DevGridControl grid = DevGridControl.Create(false);

        public GridViewerForm(DataTable data)
        {
            Size = new System.Drawing.Size(760, 360);
            StartPosition = FormStartPosition.CenterParent;
            Button btnOK = new Button();
            btnOK.Text = "确定";
            btnOK.DialogResult = DialogResult.OK;
            btnOK.Dock = DockStyle.Bottom;
            Controls.Add(grid);
            Controls.Add(btnOK);
            AcceptButton = btnOK;
            grid.DataSource = data;
        }

        /// <summary>
        /// Comma-separated fields to show, in order; the other columns are hidden.
        /// </summary>
        public string FieldListStrings { get; set; }

        /// <summary>
        /// Comma-separated captions of FieldListStrings, by position.
        /// </summary>
        public string FieldCaptionListStrings { get; set; }

        protected override void OnLoad(EventArgs e)
        {
            grid.ShowFields(FieldListStrings.Split(','), FieldCaptionListStrings.Split(','));
            base.OnLoad(e);
        }
    }
}
