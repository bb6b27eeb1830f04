namespace Torvoza.Eip
{
    partial class SmartSortingByAssignScalarForm
    {
        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject1 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject2 = new DevExpress.Utils.SerializableAppearanceObject();
            barManager1 = new DevExpress.XtraBars.BarManager();
            barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            chkSelectAll = new DevExpress.XtraEditors.CheckEdit();
            dgDetailHorz = new Torvoza.Controls.DevGridControl();
            gvDetailHorz = new DevExpress.XtraGrid.Views.Grid.GridView();
            dgOtherInfoHorz = new Torvoza.Controls.DevGridControl();
            gvOtherInfoHorz = new DevExpress.XtraGrid.Views.Grid.GridView();
            seRate = new DevExpress.XtraEditors.SpinEdit();
            btnSerchDetail = new DevExpress.XtraEditors.SimpleButton();
            btnSorting = new DevExpress.XtraEditors.SimpleButton();
            btnTempSave = new DevExpress.XtraEditors.SimpleButton();
            btnCancel = new DevExpress.XtraEditors.SimpleButton();
            btnSaveSorting = new DevExpress.XtraEditors.SimpleButton();
            btnSearchCredit = new DevExpress.XtraEditors.SimpleButton();
            dgCreditDetail = new Torvoza.Controls.DevGridControl();
            gvCreditDetail = new DevExpress.XtraGrid.Views.Grid.GridView();
            dgDetail = new Torvoza.Controls.DevGridControl();
            gvDetail = new DevExpress.XtraGrid.Views.Grid.GridView();
            cardView1 = new DevExpress.XtraGrid.Views.Card.CardView();
            dgCustomerCredit = new Torvoza.Controls.DevGridControl();
            gvCustomerCredit = new DevExpress.XtraGrid.Views.Grid.GridView();
            dgOtherInfo = new Torvoza.Controls.DevGridControl();
            gvOtherInfo = new DevExpress.XtraGrid.Views.Grid.GridView();
            pictureEdit1 = new DevExpress.XtraEditors.PictureEdit();
            btnPrevious = new DevExpress.XtraEditors.SimpleButton();
            btnNext = new DevExpress.XtraEditors.SimpleButton();
            dgMain = new Torvoza.Controls.DevGridControl();
            gvMain = new DevExpress.XtraGrid.Views.Grid.GridView();
            btnSearchOrder = new DevExpress.XtraEditors.SimpleButton();
            popupMenu1 = new DevExpress.XtraBars.PopupMenu();
            panelControl1 = new DevExpress.XtraEditors.PanelControl();
            xtraTabControl1 = new DevExpress.XtraTab.XtraTabControl();
            xtraTabPage1 = new DevExpress.XtraTab.XtraTabPage();
            panelControl2 = new DevExpress.XtraEditors.PanelControl();
            groupControl3 = new DevExpress.XtraEditors.GroupControl();
            tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            chkCustomerHorz = new DevExpress.XtraEditors.CheckEdit();
            bcsOtherInfoItem = new Torvoza.Controls.ButtonEditCheckedMultiSelect();
            bteTemp = new DevExpress.XtraEditors.ButtonEdit();
            label10 = new System.Windows.Forms.Label();
            label11 = new System.Windows.Forms.Label();
            groupControl2 = new DevExpress.XtraEditors.GroupControl();
            tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            cboOrderType = new DevExpress.XtraEditors.ComboBoxEdit();
            customerTreeButtonEdit1 = new CustomerTreeButtonEdit();
            bmsGoods = new Torvoza.Controls.ButtonEditMultiSelect();
            deOrderFrom = new DevExpress.XtraEditors.DateEdit();
            deOrderTo = new DevExpress.XtraEditors.DateEdit();
            label6 = new System.Windows.Forms.Label();
            label7 = new System.Windows.Forms.Label();
            label8 = new System.Windows.Forms.Label();
            label9 = new System.Windows.Forms.Label();
            groupControl1 = new DevExpress.XtraEditors.GroupControl();
            tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            sltWarehouse = new Torvoza.Controls.SelectControl();
            deSorting_Date = new DevExpress.XtraEditors.DateEdit();
            txtManual_ID = new DevExpress.XtraEditors.TextEdit();
            sltAssignScalar = new Torvoza.Controls.SelectControl();
            txtRemark = new DevExpress.XtraEditors.MemoEdit();
            label1 = new System.Windows.Forms.Label();
            label2 = new System.Windows.Forms.Label();
            label3 = new System.Windows.Forms.Label();
            label4 = new System.Windows.Forms.Label();
            label5 = new System.Windows.Forms.Label();
            xtraTabPage2 = new DevExpress.XtraTab.XtraTabPage();
            barButtonItemFull = new DevExpress.XtraBars.BarButtonItem();
            barButtonItemNull = new DevExpress.XtraBars.BarButtonItem();
            splitContainerControl1 = new DevExpress.XtraEditors.SplitContainerControl();
            splitContainerControl2 = new DevExpress.XtraEditors.SplitContainerControl();
            splitContainerControl3 = new DevExpress.XtraEditors.SplitContainerControl();
            splitContainerControl4 = new DevExpress.XtraEditors.SplitContainerControl();
            splitContainerControl5 = new DevExpress.XtraEditors.SplitContainerControl();
            panelControl3 = new DevExpress.XtraEditors.PanelControl();
            xtraTabPage3 = new DevExpress.XtraTab.XtraTabPage();
            panelControl4 = new DevExpress.XtraEditors.PanelControl();
            ((System.ComponentModel.ISupportInitialize)barManager1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)chkSelectAll.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)dgDetailHorz).BeginInit();
            ((System.ComponentModel.ISupportInitialize)gvDetailHorz).BeginInit();
            ((System.ComponentModel.ISupportInitialize)dgOtherInfoHorz).BeginInit();
            ((System.ComponentModel.ISupportInitialize)gvOtherInfoHorz).BeginInit();
            ((System.ComponentModel.ISupportInitialize)seRate.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)dgCreditDetail).BeginInit();
            ((System.ComponentModel.ISupportInitialize)gvCreditDetail).BeginInit();
            ((System.ComponentModel.ISupportInitialize)dgDetail).BeginInit();
            ((System.ComponentModel.ISupportInitialize)gvDetail).BeginInit();
            ((System.ComponentModel.ISupportInitialize)cardView1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)dgCustomerCredit).BeginInit();
            ((System.ComponentModel.ISupportInitialize)gvCustomerCredit).BeginInit();
            ((System.ComponentModel.ISupportInitialize)dgOtherInfo).BeginInit();
            ((System.ComponentModel.ISupportInitialize)gvOtherInfo).BeginInit();
            ((System.ComponentModel.ISupportInitialize)pictureEdit1.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)dgMain).BeginInit();
            ((System.ComponentModel.ISupportInitialize)gvMain).BeginInit();
            ((System.ComponentModel.ISupportInitialize)popupMenu1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)panelControl1).BeginInit();
            panelControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)xtraTabControl1).BeginInit();
            xtraTabControl1.SuspendLayout();
            xtraTabPage1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)panelControl2).BeginInit();
            panelControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)groupControl3).BeginInit();
            groupControl3.SuspendLayout();
            tableLayoutPanel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)chkCustomerHorz.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)bcsOtherInfoItem.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)bteTemp.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)groupControl2).BeginInit();
            groupControl2.SuspendLayout();
            tableLayoutPanel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)cboOrderType.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)customerTreeButtonEdit1.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)bmsGoods.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)deOrderFrom.Properties.CalendarTimeProperties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)deOrderFrom.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)deOrderTo.Properties.CalendarTimeProperties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)deOrderTo.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)groupControl1).BeginInit();
            groupControl1.SuspendLayout();
            tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)sltWarehouse.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)deSorting_Date.Properties.CalendarTimeProperties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)deSorting_Date.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)txtManual_ID.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)sltAssignScalar.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)txtRemark.Properties).BeginInit();
            xtraTabPage2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)splitContainerControl1).BeginInit();
            splitContainerControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)splitContainerControl2).BeginInit();
            splitContainerControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)splitContainerControl3).BeginInit();
            splitContainerControl3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)splitContainerControl4).BeginInit();
            splitContainerControl4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)splitContainerControl5).BeginInit();
            splitContainerControl5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)panelControl3).BeginInit();
            panelControl3.SuspendLayout();
            xtraTabPage3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)panelControl4).BeginInit();
            panelControl4.SuspendLayout();
            SuspendLayout();
            // 
            // barManager1
            // 
            barManager1.DockControls.Add(barDockControlTop);
            barManager1.DockControls.Add(barDockControlBottom);
            barManager1.DockControls.Add(barDockControlLeft);
            barManager1.DockControls.Add(barDockControlRight);
            barManager1.Form = this;
            barManager1.Items.AddRange(new DevExpress.XtraBars.BarItem[] { barButtonItemFull, barButtonItemNull });
            barManager1.MaxItemId = 2;
            // 
            // barDockControlTop
            // 
            barDockControlTop.CausesValidation = false;
            barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            barDockControlTop.Location = new System.Drawing.Point(0, 0);
            barDockControlTop.Size = new System.Drawing.Size(722, 0);
            // 
            // barDockControlBottom
            // 
            barDockControlBottom.CausesValidation = false;
            barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            barDockControlBottom.Location = new System.Drawing.Point(0, 500);
            barDockControlBottom.Size = new System.Drawing.Size(722, 0);
            // 
            // barDockControlLeft
            // 
            barDockControlLeft.CausesValidation = false;
            barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            barDockControlLeft.Location = new System.Drawing.Point(0, 0);
            barDockControlLeft.Size = new System.Drawing.Size(0, 500);
            // 
            // barDockControlRight
            // 
            barDockControlRight.CausesValidation = false;
            barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            barDockControlRight.Location = new System.Drawing.Point(722, 0);
            barDockControlRight.Size = new System.Drawing.Size(0, 500);
            // 
            // chkSelectAll
            // 
            chkSelectAll.AutoSizeInLayoutControl = true;
            chkSelectAll.Dock = System.Windows.Forms.DockStyle.Left;
            chkSelectAll.Location = new System.Drawing.Point(2, 2);
            chkSelectAll.MenuManager = barManager1;
            chkSelectAll.Name = "chkSelectAll";
            chkSelectAll.Properties.Caption = "全选";
            chkSelectAll.Size = new System.Drawing.Size(47, 19);
            chkSelectAll.TabIndex = 33;
            chkSelectAll.CheckedChanged += new System.EventHandler(chkSelectAll_CheckedChanged);
            // 
            // dgDetailHorz
            // 
            dgDetailHorz.Dock = System.Windows.Forms.DockStyle.Fill;
            dgDetailHorz.Location = new System.Drawing.Point(0, 0);
            dgDetailHorz.MainView = gvDetailHorz;
            dgDetailHorz.Name = "dgDetailHorz";
            dgDetailHorz.Size = new System.Drawing.Size(341, 260);
            dgDetailHorz.TabIndex = 30;
            dgDetailHorz.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { gvDetailHorz });
            dgDetailHorz.DataSourceChanged += new System.EventHandler(dgDetailHorz_DataSourceChanged);
            // 
            // gvDetailHorz
            // 
            gvDetailHorz.GridControl = dgDetailHorz;
            gvDetailHorz.Name = "gvDetailHorz";
            gvDetailHorz.OptionsBehavior.EditorShowMode = DevExpress.Utils.EditorShowMode.Click;
            gvDetailHorz.OptionsNavigation.EnterMoveNextColumn = true;
            gvDetailHorz.OptionsView.AllowCellMerge = true;
            gvDetailHorz.OptionsView.ColumnAutoWidth = false;
            gvDetailHorz.OptionsView.ShowFooter = true;
            gvDetailHorz.OptionsView.ShowGroupPanel = false;
            gvDetailHorz.CellMerge += new DevExpress.XtraGrid.Views.Grid.CellMergeEventHandler(gvDetailHorz_CellMerge);
            gvDetailHorz.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(gvDetailHorz_FocusedRowChanged);
            gvDetailHorz.FocusedColumnChanged += new DevExpress.XtraGrid.Views.Base.FocusedColumnChangedEventHandler(gvDetailHorz_FocusedColumnChanged);
            gvDetailHorz.CellValueChanged += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(gvDetailHorz_CellValueChanged);
            gvDetailHorz.CustomColumnDisplayText += new DevExpress.XtraGrid.Views.Base.CustomColumnDisplayTextEventHandler(gvDetailHorz_CustomColumnDisplayText);
            gvDetailHorz.ValidatingEditor += new DevExpress.XtraEditors.Controls.BaseContainerValidateEditorEventHandler(gvDetailHorz_ValidatingEditor);
            // 
            // dgOtherInfoHorz
            // 
            dgOtherInfoHorz.Dock = System.Windows.Forms.DockStyle.Fill;
            dgOtherInfoHorz.Location = new System.Drawing.Point(0, 0);
            dgOtherInfoHorz.MainView = gvOtherInfoHorz;
            dgOtherInfoHorz.Name = "dgOtherInfoHorz";
            dgOtherInfoHorz.Size = new System.Drawing.Size(177, 150);
            dgOtherInfoHorz.TabIndex = 20;
            dgOtherInfoHorz.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { gvOtherInfoHorz });
            dgOtherInfoHorz.DataSourceChanged += new System.EventHandler(dgOtherInfoHorz_DataSourceChanged);
            // 
            // gvOtherInfoHorz
            // 
            gvOtherInfoHorz.GridControl = dgOtherInfoHorz;
            gvOtherInfoHorz.Name = "gvOtherInfoHorz";
            gvOtherInfoHorz.OptionsBehavior.Editable = false;
            gvOtherInfoHorz.OptionsView.ColumnAutoWidth = false;
            gvOtherInfoHorz.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
            gvOtherInfoHorz.OptionsView.ShowGroupPanel = false;
            // 
            // seRate
            // 
            seRate.EditValue = new decimal(new int[] { 1, 0, 0, 0 });
            seRate.Location = new System.Drawing.Point(76, 434);
            seRate.Name = "seRate";
            seRate.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton() });
            seRate.Properties.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
            seRate.Properties.MaxValue = new decimal(new int[] { 1, 0, 0, 0 });
            seRate.Properties.MinValue = new decimal(new int[] { 1, 0, 0, 65536 });
            seRate.Size = new System.Drawing.Size(96, 20);
            seRate.TabIndex = 31;
            // 
            // btnSerchDetail
            // 
            btnSerchDetail.Dock = System.Windows.Forms.DockStyle.Right;
            btnSerchDetail.Location = new System.Drawing.Point(418, 2);
            btnSerchDetail.Name = "btnSerchDetail";
            btnSerchDetail.Size = new System.Drawing.Size(70, 26);
            btnSerchDetail.TabIndex = 29;
            btnSerchDetail.Text = "   统计   ";
            btnSerchDetail.Click += new System.EventHandler(btnSerchDetail_Click);
            // 
            // btnSorting
            // 
            btnSorting.Dock = System.Windows.Forms.DockStyle.Right;
            btnSorting.Location = new System.Drawing.Point(488, 2);
            btnSorting.Name = "btnSorting";
            btnSorting.Size = new System.Drawing.Size(70, 26);
            btnSorting.TabIndex = 29;
            btnSorting.Text = "   配货   ";
            btnSorting.Click += new System.EventHandler(btnSorting_Click);
            // 
            // btnTempSave
            // 
            btnTempSave.Dock = System.Windows.Forms.DockStyle.Right;
            btnTempSave.Location = new System.Drawing.Point(558, 2);
            btnTempSave.Name = "btnTempSave";
            btnTempSave.Size = new System.Drawing.Size(70, 26);
            btnTempSave.TabIndex = 29;
            btnTempSave.Text = "临时保存";
            btnTempSave.Click += new System.EventHandler(btnTempSave_Click);
            // 
            // btnCancel
            // 
            btnCancel.Dock = System.Windows.Forms.DockStyle.Right;
            btnCancel.Location = new System.Drawing.Point(628, 2);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new System.Drawing.Size(72, 26);
            btnCancel.TabIndex = 28;
            btnCancel.Text = " 取消(&C) ";
            btnCancel.Click += new System.EventHandler(btnCancel_Click);
            // 
            // btnSaveSorting
            // 
            btnSaveSorting.Dock = System.Windows.Forms.DockStyle.Right;
            btnSaveSorting.Location = new System.Drawing.Point(630, 2);
            btnSaveSorting.Name = "btnSaveSorting";
            btnSaveSorting.Size = new System.Drawing.Size(70, 26);
            btnSaveSorting.TabIndex = 27;
            btnSaveSorting.Text = "生成配货单";
            btnSaveSorting.Click += new System.EventHandler(btnSaveSorting_Click);
            // 
            // btnSearchCredit
            // 
            btnSearchCredit.Dock = System.Windows.Forms.DockStyle.Right;
            btnSearchCredit.Location = new System.Drawing.Point(630, 2);
            btnSearchCredit.Name = "btnSearchCredit";
            btnSearchCredit.Size = new System.Drawing.Size(70, 26);
            btnSearchCredit.TabIndex = 29;
            btnSearchCredit.Text = "统计";
            btnSearchCredit.Click += new System.EventHandler(btnSearchCredit_Click);
            // 
            // dgCreditDetail
            // 
            dgCreditDetail.Dock = System.Windows.Forms.DockStyle.Fill;
            dgCreditDetail.Location = new System.Drawing.Point(0, 0);
            dgCreditDetail.MainView = gvCreditDetail;
            dgCreditDetail.Name = "dgCreditDetail";
            dgCreditDetail.Size = new System.Drawing.Size(695, 414);
            dgCreditDetail.TabIndex = 30;
            dgCreditDetail.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { gvCreditDetail });
            dgCreditDetail.DataSourceChanged += new System.EventHandler(dgCreditDetail_DataSourceChanged);
            // 
            // gvCreditDetail
            // 
            gvCreditDetail.GridControl = dgCreditDetail;
            gvCreditDetail.Name = "gvCreditDetail";
            gvCreditDetail.OptionsBehavior.Editable = false;
            gvCreditDetail.OptionsView.ColumnAutoWidth = false;
            gvCreditDetail.OptionsView.ShowGroupPanel = false;
            // 
            // dgDetail
            // 
            dgDetail.Dock = System.Windows.Forms.DockStyle.Fill;
            dgDetail.Location = new System.Drawing.Point(0, 0);
            dgDetail.MainView = gvDetail;
            dgDetail.Name = "dgDetail";
            dgDetail.Size = new System.Drawing.Size(375, 260);
            dgDetail.TabIndex = 20;
            dgDetail.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { gvDetail, cardView1 });
            dgDetail.DataSourceChanged += new System.EventHandler(dgDetail_DataSourceChanged);
            // 
            // gvDetail
            // 
            gvDetail.GridControl = dgDetail;
            gvDetail.Name = "gvDetail";
            gvDetail.OptionsBehavior.EditorShowMode = DevExpress.Utils.EditorShowMode.Click;
            gvDetail.OptionsMenu.EnableColumnMenu = false;
            gvDetail.OptionsNavigation.EnterMoveNextColumn = true;
            gvDetail.OptionsView.AllowCellMerge = true;
            gvDetail.OptionsView.ColumnAutoWidth = false;
            gvDetail.OptionsView.ShowFooter = true;
            gvDetail.OptionsView.ShowGroupPanel = false;
            gvDetail.CellMerge += new DevExpress.XtraGrid.Views.Grid.CellMergeEventHandler(gvDetail_CellMerge);
            gvDetail.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(gvDetail_FocusedRowChanged);
            gvDetail.FocusedColumnChanged += new DevExpress.XtraGrid.Views.Base.FocusedColumnChangedEventHandler(gvDetail_FocusedColumnChanged);
            gvDetail.CellValueChanged += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(gvDetail_CellValueChanged);
            gvDetail.CustomColumnDisplayText += new DevExpress.XtraGrid.Views.Base.CustomColumnDisplayTextEventHandler(gvDetail_CustomColumnDisplayText);
            gvDetail.ValidatingEditor += new DevExpress.XtraEditors.Controls.BaseContainerValidateEditorEventHandler(gvDetail_ValidatingEditor);
            // 
            // cardView1
            // 
            cardView1.FocusedCardTopFieldIndex = 0;
            cardView1.GridControl = dgDetail;
            cardView1.Name = "cardView1";
            cardView1.VertScrollVisibility = DevExpress.XtraGrid.Views.Base.ScrollVisibility.Auto;
            // 
            // dgCustomerCredit
            // 
            dgCustomerCredit.Dock = System.Windows.Forms.DockStyle.Fill;
            dgCustomerCredit.Location = new System.Drawing.Point(0, 0);
            dgCustomerCredit.MainView = gvCustomerCredit;
            dgCustomerCredit.Name = "dgCustomerCredit";
            dgCustomerCredit.Size = new System.Drawing.Size(176, 150);
            dgCustomerCredit.TabIndex = 20;
            dgCustomerCredit.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { gvCustomerCredit });
            dgCustomerCredit.DataSourceChanged += new System.EventHandler(dgCustomerCredit_DataSourceChanged);
            // 
            // gvCustomerCredit
            // 
            gvCustomerCredit.GridControl = dgCustomerCredit;
            gvCustomerCredit.Name = "gvCustomerCredit";
            gvCustomerCredit.OptionsBehavior.Editable = false;
            gvCustomerCredit.OptionsView.ColumnAutoWidth = false;
            gvCustomerCredit.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
            gvCustomerCredit.OptionsView.ShowGroupPanel = false;
            // 
            // dgOtherInfo
            // 
            dgOtherInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            dgOtherInfo.Location = new System.Drawing.Point(0, 0);
            dgOtherInfo.MainView = gvOtherInfo;
            dgOtherInfo.Name = "dgOtherInfo";
            dgOtherInfo.Size = new System.Drawing.Size(210, 150);
            dgOtherInfo.TabIndex = 19;
            dgOtherInfo.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { gvOtherInfo });
            dgOtherInfo.DataSourceChanged += new System.EventHandler(dgOtherInfo_DataSourceChanged);
            // 
            // gvOtherInfo
            // 
            gvOtherInfo.GridControl = dgOtherInfo;
            gvOtherInfo.Name = "gvOtherInfo";
            gvOtherInfo.OptionsBehavior.Editable = false;
            gvOtherInfo.OptionsView.ColumnAutoWidth = false;
            gvOtherInfo.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
            gvOtherInfo.OptionsView.ShowGroupPanel = false;
            gvOtherInfo.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(gvOtherInfo_FocusedRowChanged);
            // 
            // pictureEdit1
            // 
            pictureEdit1.Dock = System.Windows.Forms.DockStyle.Fill;
            pictureEdit1.Location = new System.Drawing.Point(0, 0);
            pictureEdit1.Name = "pictureEdit1";
            pictureEdit1.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            pictureEdit1.Properties.Appearance.Options.UseBackColor = true;
            pictureEdit1.Properties.NullText = " ";
            pictureEdit1.Properties.ReadOnly = true;
            pictureEdit1.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Zoom;
            pictureEdit1.Size = new System.Drawing.Size(140, 150);
            pictureEdit1.TabIndex = 18;
            // 
            // btnPrevious
            // 
            btnPrevious.Dock = System.Windows.Forms.DockStyle.Right;
            btnPrevious.Enabled = false;
            btnPrevious.Location = new System.Drawing.Point(483, 2);
            btnPrevious.Name = "btnPrevious";
            btnPrevious.Size = new System.Drawing.Size(74, 26);
            btnPrevious.TabIndex = 17;
            btnPrevious.Text = "上一步(&P)";
            btnPrevious.Click += new System.EventHandler(btnPrevious_Click);
            // 
            // btnNext
            // 
            btnNext.Dock = System.Windows.Forms.DockStyle.Right;
            btnNext.Location = new System.Drawing.Point(557, 2);
            btnNext.Name = "btnNext";
            btnNext.Size = new System.Drawing.Size(72, 26);
            btnNext.TabIndex = 16;
            btnNext.Text = "下一步(&N)";
            btnNext.Click += new System.EventHandler(btnNext_Click);
            // 
            // dgMain
            // 
            dgMain.Dock = System.Windows.Forms.DockStyle.Fill;
            dgMain.Location = new System.Drawing.Point(0, 234);
            dgMain.MainView = gvMain;
            dgMain.Name = "dgMain";
            dgMain.Size = new System.Drawing.Size(722, 212);
            dgMain.TabIndex = 14;
            dgMain.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { gvMain });
            dgMain.DataSourceChanged += new System.EventHandler(dgMain_DataSourceChanged);
            // 
            // gvMain
            // 
            gvMain.GridControl = dgMain;
            gvMain.Name = "gvMain";
            gvMain.OptionsMenu.EnableColumnMenu = false;
            gvMain.OptionsView.ColumnAutoWidth = false;
            gvMain.OptionsView.ShowGroupPanel = false;
            // 
            // btnSearchOrder
            // 
            btnSearchOrder.Dock = System.Windows.Forms.DockStyle.Right;
            btnSearchOrder.Location = new System.Drawing.Point(645, 2);
            btnSearchOrder.Name = "btnSearchOrder";
            btnSearchOrder.Size = new System.Drawing.Size(70, 26);
            btnSearchOrder.TabIndex = 13;
            btnSearchOrder.Text = "统计";
            btnSearchOrder.Click += new System.EventHandler(btnSearchOrder_Click);
            // 
            // popupMenu1
            // 
            popupMenu1.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] { new DevExpress.XtraBars.LinkPersistInfo(barButtonItemFull), new DevExpress.XtraBars.LinkPersistInfo(barButtonItemNull) });
            popupMenu1.Manager = barManager1;
            popupMenu1.Name = "popupMenu1";
            // 
            // panelControl1
            // 
            panelControl1.Controls.Add(btnPrevious);
            panelControl1.Controls.Add(btnNext);
            panelControl1.Controls.Add(btnCancel);
            panelControl1.Dock = System.Windows.Forms.DockStyle.Bottom;
            panelControl1.Location = new System.Drawing.Point(0, 470);
            panelControl1.Name = "panelControl1";
            panelControl1.Size = new System.Drawing.Size(722, 30);
            panelControl1.TabIndex = 10;
            // 
            // xtraTabControl1
            // 
            xtraTabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            xtraTabControl1.Location = new System.Drawing.Point(0, 0);
            xtraTabControl1.Name = "xtraTabControl1";
            xtraTabControl1.SelectedTabPage = xtraTabPage1;
            xtraTabControl1.Size = new System.Drawing.Size(722, 470);
            xtraTabControl1.TabIndex = 11;
            xtraTabControl1.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] { xtraTabPage1, xtraTabPage2, xtraTabPage3 });
            xtraTabControl1.SelectedPageChanged += new DevExpress.XtraTab.TabPageChangedEventHandler(xtraTabControl1_SelectedPageChanged);
            xtraTabControl1.SelectedPageChanging += new DevExpress.XtraTab.TabPageChangingEventHandler(xtraTabControl1_SelectedPageChanging);
            // 
            // xtraTabPage1
            // 
            xtraTabPage1.Controls.Add(dgMain);
            xtraTabPage1.Controls.Add(panelControl2);
            xtraTabPage1.Controls.Add(groupControl3);
            xtraTabPage1.Controls.Add(groupControl2);
            xtraTabPage1.Controls.Add(groupControl1);
            xtraTabPage1.Name = "xtraTabPage1";
            xtraTabPage1.Size = new System.Drawing.Size(716, 441);
            xtraTabPage1.Text = "配货信息";
            // 
            // panelControl2
            // 
            panelControl2.Controls.Add(btnSearchOrder);
            panelControl2.Dock = System.Windows.Forms.DockStyle.Top;
            panelControl2.Location = new System.Drawing.Point(0, 204);
            panelControl2.Name = "panelControl2";
            panelControl2.Size = new System.Drawing.Size(716, 30);
            panelControl2.TabIndex = 9;
            // 
            // groupControl3
            // 
            groupControl3.Controls.Add(tableLayoutPanel3);
            groupControl3.Dock = System.Windows.Forms.DockStyle.Top;
            groupControl3.Location = new System.Drawing.Point(0, 150);
            groupControl3.Name = "groupControl3";
            groupControl3.Size = new System.Drawing.Size(716, 54);
            groupControl3.TabIndex = 8;
            groupControl3.Text = "其它";
            // 
            // tableLayoutPanel3
            // 
            tableLayoutPanel3.ColumnCount = 6;
            tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 35F));
            tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 40F));
            tableLayoutPanel3.Controls.Add(chkCustomerHorz, 0, 0);
            tableLayoutPanel3.Controls.Add(bcsOtherInfoItem, 2, 0);
            tableLayoutPanel3.Controls.Add(bteTemp, 4, 0);
            tableLayoutPanel3.Controls.Add(label10, 1, 0);
            tableLayoutPanel3.Controls.Add(label11, 3, 0);
            tableLayoutPanel3.Dock = System.Windows.Forms.DockStyle.Fill;
            tableLayoutPanel3.Location = new System.Drawing.Point(2, 22);
            tableLayoutPanel3.Name = "tableLayoutPanel3";
            tableLayoutPanel3.RowCount = 2;
            tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle());
            tableLayoutPanel3.Size = new System.Drawing.Size(712, 30);
            tableLayoutPanel3.TabIndex = 0;
            // 
            // chkCustomerHorz
            // 
            chkCustomerHorz.AutoSizeInLayoutControl = true;
            chkCustomerHorz.Location = new System.Drawing.Point(3, 3);
            chkCustomerHorz.Name = "chkCustomerHorz";
            chkCustomerHorz.Properties.Caption = "渠道横排";
            chkCustomerHorz.Size = new System.Drawing.Size(71, 19);
            chkCustomerHorz.TabIndex = 12;
            chkCustomerHorz.CheckedChanged += new System.EventHandler(chkCustomerHorz_CheckedChanged);
            // 
            // bcsOtherInfoItem
            // 
            bcsOtherInfoItem.Caption = "";
            bcsOtherInfoItem.Dock = System.Windows.Forms.DockStyle.Fill;
            bcsOtherInfoItem.EnterMoveNextControl = true;
            bcsOtherInfoItem.Location = new System.Drawing.Point(153, 3);
            bcsOtherInfoItem.Name = "bcsOtherInfoItem";
            bcsOtherInfoItem.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Right), new DevExpress.XtraEditors.Controls.EditorButton() });
            bcsOtherInfoItem.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            bcsOtherInfoItem.Properties.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(bcsOtherInfoItem_ButtonClick);
            bcsOtherInfoItem.Size = new System.Drawing.Size(185, 20);
            bcsOtherInfoItem.TabIndex = 34;
            // 
            // bteTemp
            // 
            bteTemp.Dock = System.Windows.Forms.DockStyle.Fill;
            bteTemp.EnterMoveNextControl = true;
            bteTemp.Location = new System.Drawing.Point(389, 3);
            bteTemp.MenuManager = barManager1;
            bteTemp.Name = "bteTemp";
            bteTemp.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton() });
            bteTemp.Properties.ReadOnly = true;
            bteTemp.Properties.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(bteTemp_ButtonClick);
            bteTemp.Size = new System.Drawing.Size(135, 20);
            bteTemp.TabIndex = 35;
            // 
            // label10
            // 
            label10.AutoSize = true;
            label10.Dock = System.Windows.Forms.DockStyle.Right;
            label10.Location = new System.Drawing.Point(82, 0);
            label10.Name = "label10";
            label10.Size = new System.Drawing.Size(65, 25);
            label10.TabIndex = 16;
            label10.Text = "输出参考项";
            label10.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label11
            // 
            label11.AutoSize = true;
            label11.Dock = System.Windows.Forms.DockStyle.Right;
            label11.Location = new System.Drawing.Point(344, 0);
            label11.Name = "label11";
            label11.Size = new System.Drawing.Size(39, 25);
            label11.TabIndex = 16;
            label11.Text = "临时单";
            label11.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // groupControl2
            // 
            groupControl2.Controls.Add(tableLayoutPanel2);
            groupControl2.Dock = System.Windows.Forms.DockStyle.Top;
            groupControl2.Location = new System.Drawing.Point(0, 98);
            groupControl2.Name = "groupControl2";
            groupControl2.Size = new System.Drawing.Size(716, 52);
            groupControl2.TabIndex = 7;
            groupControl2.Text = "订单过滤条件";
            // 
            // tableLayoutPanel2
            // 
            tableLayoutPanel2.ColumnCount = 10;
            tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            tableLayoutPanel2.Controls.Add(cboOrderType, 1, 0);
            tableLayoutPanel2.Controls.Add(customerTreeButtonEdit1, 3, 0);
            tableLayoutPanel2.Controls.Add(bmsGoods, 5, 0);
            tableLayoutPanel2.Controls.Add(deOrderFrom, 7, 0);
            tableLayoutPanel2.Controls.Add(deOrderTo, 8, 0);
            tableLayoutPanel2.Controls.Add(label6, 0, 0);
            tableLayoutPanel2.Controls.Add(label7, 2, 0);
            tableLayoutPanel2.Controls.Add(label8, 4, 0);
            tableLayoutPanel2.Controls.Add(label9, 6, 0);
            tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            tableLayoutPanel2.Location = new System.Drawing.Point(2, 22);
            tableLayoutPanel2.Name = "tableLayoutPanel2";
            tableLayoutPanel2.RowCount = 2;
            tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            tableLayoutPanel2.Size = new System.Drawing.Size(712, 28);
            tableLayoutPanel2.TabIndex = 0;
            // 
            // cboOrderType
            // 
            cboOrderType.Dock = System.Windows.Forms.DockStyle.Fill;
            cboOrderType.EditValue = "期货";
            cboOrderType.EnterMoveNextControl = true;
            cboOrderType.Location = new System.Drawing.Point(66, 3);
            cboOrderType.Name = "cboOrderType";
            cboOrderType.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo) });
            cboOrderType.Properties.Items.AddRange(new object[] { "期货", "补货", "铺货", "买断" });
            cboOrderType.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            cboOrderType.Size = new System.Drawing.Size(94, 20);
            cboOrderType.TabIndex = 7;
            cboOrderType.Validating += new System.ComponentModel.CancelEventHandler(cboOrderType_Validating);
            // 
            // customerTreeButtonEdit1
            // 
            customerTreeButtonEdit1.Dock = System.Windows.Forms.DockStyle.Fill;
            customerTreeButtonEdit1.EditValue = "";
            customerTreeButtonEdit1.EnterMoveNextControl = true;
            customerTreeButtonEdit1.IsByCustomerGroup = false;
            customerTreeButtonEdit1.Location = new System.Drawing.Point(227, 3);
            customerTreeButtonEdit1.Name = "customerTreeButtonEdit1";
            customerTreeButtonEdit1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton() });
            customerTreeButtonEdit1.Properties.ReadOnly = true;
            customerTreeButtonEdit1.SelectData = null;
            customerTreeButtonEdit1.Size = new System.Drawing.Size(94, 20);
            customerTreeButtonEdit1.TabIndex = 36;
            customerTreeButtonEdit1.BeforeButtonClick += new System.EventHandler<Torvoza.Controls.BeforeFireEventArgs>(customerTreeButtonEdit1_BeforeButtonClick);
            customerTreeButtonEdit1.AfterButtonClick += new System.EventHandler<Torvoza.Controls.PopupFormResultEventArgs>(customerTreeButtonEdit1_AfterButtonClick);
            // 
            // bmsGoods
            // 
            bmsGoods.Caption = "多选控件";
            bmsGoods.Dock = System.Windows.Forms.DockStyle.Fill;
            bmsGoods.EnterMoveNextControl = true;
            bmsGoods.Location = new System.Drawing.Point(387, 3);
            bmsGoods.Name = "bmsGoods";
            bmsGoods.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton() });
            bmsGoods.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            bmsGoods.Size = new System.Drawing.Size(94, 20);
            bmsGoods.TabIndex = 9;
            // 
            // deOrderFrom
            // 
            deOrderFrom.Dock = System.Windows.Forms.DockStyle.Fill;
            deOrderFrom.EditValue = null;
            deOrderFrom.EnterMoveNextControl = true;
            deOrderFrom.Location = new System.Drawing.Point(549, 3);
            deOrderFrom.Name = "deOrderFrom";
            deOrderFrom.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo) });
            deOrderFrom.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton() });
            deOrderFrom.Size = new System.Drawing.Size(94, 20);
            deOrderFrom.TabIndex = 10;
            // 
            // deOrderTo
            // 
            deOrderTo.Dock = System.Windows.Forms.DockStyle.Fill;
            deOrderTo.EditValue = null;
            deOrderTo.EnterMoveNextControl = true;
            deOrderTo.Location = new System.Drawing.Point(649, 3);
            deOrderTo.Name = "deOrderTo";
            deOrderTo.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo) });
            deOrderTo.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton() });
            deOrderTo.Size = new System.Drawing.Size(94, 20);
            deOrderTo.TabIndex = 11;
            // 
            // label6
            // 
            label6.AutoSize = true;
            label6.Dock = System.Windows.Forms.DockStyle.Right;
            label6.Location = new System.Drawing.Point(3, 0);
            label6.Name = "label6";
            label6.Size = new System.Drawing.Size(57, 25);
            label6.TabIndex = 16;
            label6.Text = "订单类型";
            label6.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label7
            // 
            label7.AutoSize = true;
            label7.Dock = System.Windows.Forms.DockStyle.Right;
            label7.Location = new System.Drawing.Point(165, 0);
            label7.Name = "label7";
            label7.Size = new System.Drawing.Size(55, 25);
            label7.TabIndex = 16;
            label7.Text = "渠道条件";
            label7.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label8
            // 
            label8.AutoSize = true;
            label8.Dock = System.Windows.Forms.DockStyle.Right;
            label8.Location = new System.Drawing.Point(327, 0);
            label8.Name = "label8";
            label8.Size = new System.Drawing.Size(54, 25);
            label8.TabIndex = 16;
            label8.Text = "货号条件";
            label8.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label9
            // 
            label9.AutoSize = true;
            label9.Dock = System.Windows.Forms.DockStyle.Right;
            label9.Location = new System.Drawing.Point(487, 0);
            label9.Name = "label9";
            label9.Size = new System.Drawing.Size(56, 25);
            label9.TabIndex = 16;
            label9.Text = "订货日期";
            label9.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // groupControl1
            // 
            groupControl1.Controls.Add(tableLayoutPanel1);
            groupControl1.Dock = System.Windows.Forms.DockStyle.Top;
            groupControl1.Location = new System.Drawing.Point(0, 0);
            groupControl1.Name = "groupControl1";
            groupControl1.Size = new System.Drawing.Size(716, 98);
            groupControl1.TabIndex = 6;
            groupControl1.Text = "配货资料";
            // 
            // tableLayoutPanel1
            // 
            tableLayoutPanel1.ColumnCount = 9;
            tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            tableLayoutPanel1.Controls.Add(sltWarehouse, 1, 0);
            tableLayoutPanel1.Controls.Add(deSorting_Date, 3, 0);
            tableLayoutPanel1.Controls.Add(txtManual_ID, 5, 0);
            tableLayoutPanel1.Controls.Add(sltAssignScalar, 7, 0);
            tableLayoutPanel1.Controls.Add(txtRemark, 1, 1);
            tableLayoutPanel1.Controls.Add(label1, 0, 0);
            tableLayoutPanel1.Controls.Add(label2, 2, 0);
            tableLayoutPanel1.Controls.Add(label3, 4, 0);
            tableLayoutPanel1.Controls.Add(label4, 6, 0);
            tableLayoutPanel1.Controls.Add(label5, 0, 1);
            tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            tableLayoutPanel1.Location = new System.Drawing.Point(2, 22);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            tableLayoutPanel1.RowCount = 3;
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            tableLayoutPanel1.Size = new System.Drawing.Size(712, 74);
            tableLayoutPanel1.TabIndex = 0;
            // 
            // sltWarehouse
            // 
            sltWarehouse.CurrentRow = null;
            sltWarehouse.DataSource = null;
            sltWarehouse.Display = "";
            sltWarehouse.DisplayMember = "";
            sltWarehouse.Dock = System.Windows.Forms.DockStyle.Fill;
            sltWarehouse.EditValue = "";
            sltWarehouse.EnterMoveNextControl = true;
            sltWarehouse.Location = new System.Drawing.Point(66, 3);
            sltWarehouse.Name = "sltWarehouse";
            sltWarehouse.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Ellipsis, "", -1, true, true, false, DevExpress.XtraEditors.ImageLocation.MiddleCenter, null, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.F4), serializableAppearanceObject1, "", null, null, false) });
            sltWarehouse.Separator = "/";
            sltWarehouse.Size = new System.Drawing.Size(124, 20);
            sltWarehouse.TabIndex = 4;
            sltWarehouse.Value = "";
            sltWarehouse.ValueMember = "";
            sltWarehouse.Validating += new System.ComponentModel.CancelEventHandler(sltWarehouse_Validating);
            // 
            // deSorting_Date
            // 
            deSorting_Date.Dock = System.Windows.Forms.DockStyle.Fill;
            deSorting_Date.EditValue = null;
            deSorting_Date.EnterMoveNextControl = true;
            deSorting_Date.Location = new System.Drawing.Point(256, 3);
            deSorting_Date.Name = "deSorting_Date";
            deSorting_Date.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo) });
            deSorting_Date.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton() });
            deSorting_Date.Size = new System.Drawing.Size(124, 20);
            deSorting_Date.TabIndex = 15;
            // 
            // txtManual_ID
            // 
            txtManual_ID.Dock = System.Windows.Forms.DockStyle.Fill;
            txtManual_ID.EnterMoveNextControl = true;
            txtManual_ID.Location = new System.Drawing.Point(446, 3);
            txtManual_ID.Name = "txtManual_ID";
            txtManual_ID.Size = new System.Drawing.Size(124, 20);
            txtManual_ID.TabIndex = 5;
            // 
            // sltAssignScalar
            // 
            sltAssignScalar.CurrentRow = null;
            sltAssignScalar.DataSource = null;
            sltAssignScalar.Display = "";
            sltAssignScalar.DisplayMember = "";
            sltAssignScalar.Dock = System.Windows.Forms.DockStyle.Fill;
            sltAssignScalar.EditValue = "";
            sltAssignScalar.EnterMoveNextControl = true;
            sltAssignScalar.Location = new System.Drawing.Point(626, 3);
            sltAssignScalar.Name = "sltAssignScalar";
            sltAssignScalar.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Ellipsis, "", -1, true, true, false, DevExpress.XtraEditors.ImageLocation.MiddleCenter, null, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.F4), serializableAppearanceObject2, "", null, null, false) });
            sltAssignScalar.Properties.ReadOnly = true;
            sltAssignScalar.Separator = "/";
            sltAssignScalar.Size = new System.Drawing.Size(83, 20);
            sltAssignScalar.TabIndex = 6;
            sltAssignScalar.Value = "";
            sltAssignScalar.ValueMember = "";
            sltAssignScalar.Validating += new System.ComponentModel.CancelEventHandler(sltAssignScalar_Validating);
            // 
            // txtRemark
            // 
            tableLayoutPanel1.SetColumnSpan(txtRemark, 7);
            txtRemark.Dock = System.Windows.Forms.DockStyle.Fill;
            txtRemark.EditValue = "";
            txtRemark.EnterMoveNextControl = true;
            txtRemark.Location = new System.Drawing.Point(66, 28);
            txtRemark.Name = "txtRemark";
            txtRemark.Size = new System.Drawing.Size(643, 44);
            txtRemark.TabIndex = 6;
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Dock = System.Windows.Forms.DockStyle.Right;
            label1.Location = new System.Drawing.Point(3, 0);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(57, 25);
            label1.TabIndex = 16;
            label1.Text = "配货仓库";
            label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Dock = System.Windows.Forms.DockStyle.Right;
            label2.Location = new System.Drawing.Point(195, 0);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(55, 25);
            label2.TabIndex = 16;
            label2.Text = "配货日期";
            label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Dock = System.Windows.Forms.DockStyle.Right;
            label3.Location = new System.Drawing.Point(385, 0);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(55, 25);
            label3.TabIndex = 16;
            label3.Text = "手工单号";
            label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label4
            // 
            label4.AutoSize = true;
            label4.Dock = System.Windows.Forms.DockStyle.Right;
            label4.Location = new System.Drawing.Point(575, 0);
            label4.Name = "label4";
            label4.Size = new System.Drawing.Size(45, 25);
            label4.TabIndex = 16;
            label4.Text = "额度";
            label4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label5
            // 
            label5.AutoSize = true;
            label5.Dock = System.Windows.Forms.DockStyle.Right;
            label5.Location = new System.Drawing.Point(29, 25);
            label5.Name = "label5";
            label5.Size = new System.Drawing.Size(31, 50);
            label5.TabIndex = 16;
            label5.Text = "备注";
            label5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // xtraTabPage2
            // 
            xtraTabPage2.Controls.Add(splitContainerControl1);
            xtraTabPage2.Controls.Add(panelControl3);
            xtraTabPage2.Name = "xtraTabPage2";
            xtraTabPage2.Size = new System.Drawing.Size(716, 441);
            xtraTabPage2.Text = "配货明细";
            // 
            // barButtonItemFull
            // 
            barButtonItemFull.Caption = "全部";
            barButtonItemFull.Id = 0;
            barButtonItemFull.Name = "barButtonItemFull";
            barButtonItemFull.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(barButtonItemFull_ItemClick);
            // 
            // barButtonItemNull
            // 
            barButtonItemNull.Caption = "清空";
            barButtonItemNull.Id = 1;
            barButtonItemNull.Name = "barButtonItemNull";
            barButtonItemNull.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(barButtonItemNull_ItemClick);
            // 
            // splitContainerControl1
            // 
            splitContainerControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            splitContainerControl1.Horizontal = false;
            splitContainerControl1.Location = new System.Drawing.Point(0, 0);
            splitContainerControl1.Name = "splitContainerControl1";
            splitContainerControl1.Panel1.Controls.Add(splitContainerControl2);
            splitContainerControl1.Panel1.Text = "Panel1";
            splitContainerControl1.Panel2.Controls.Add(splitContainerControl5);
            splitContainerControl1.Panel2.Text = "Panel2";
            splitContainerControl1.Size = new System.Drawing.Size(716, 411);
            splitContainerControl1.SplitterPosition = 150;
            splitContainerControl1.TabIndex = 0;
            splitContainerControl1.Text = "splitContainerControl1";
            // 
            // splitContainerControl2
            // 
            splitContainerControl2.Dock = System.Windows.Forms.DockStyle.Fill;
            splitContainerControl2.Location = new System.Drawing.Point(0, 0);
            splitContainerControl2.Name = "splitContainerControl2";
            splitContainerControl2.Panel1.Controls.Add(pictureEdit1);
            splitContainerControl2.Panel1.Text = "Panel1";
            splitContainerControl2.Panel2.Controls.Add(splitContainerControl3);
            splitContainerControl2.Panel2.Text = "Panel2";
            splitContainerControl2.Size = new System.Drawing.Size(716, 150);
            splitContainerControl2.SplitterPosition = 140;
            splitContainerControl2.TabIndex = 0;
            splitContainerControl2.Text = "splitContainerControl2";
            // 
            // splitContainerControl3
            // 
            splitContainerControl3.Dock = System.Windows.Forms.DockStyle.Fill;
            splitContainerControl3.Location = new System.Drawing.Point(0, 0);
            splitContainerControl3.Name = "splitContainerControl3";
            splitContainerControl3.Panel1.Controls.Add(dgCustomerCredit);
            splitContainerControl3.Panel1.Text = "Panel1";
            splitContainerControl3.Panel2.Controls.Add(splitContainerControl4);
            splitContainerControl3.Panel2.Text = "Panel2";
            splitContainerControl3.Size = new System.Drawing.Size(571, 150);
            splitContainerControl3.SplitterPosition = 180;
            splitContainerControl3.TabIndex = 0;
            splitContainerControl3.Text = "splitContainerControl3";
            // 
            // splitContainerControl4
            // 
            splitContainerControl4.Dock = System.Windows.Forms.DockStyle.Fill;
            splitContainerControl4.FixedPanel = DevExpress.XtraEditors.SplitFixedPanel.None;
            splitContainerControl4.Location = new System.Drawing.Point(0, 0);
            splitContainerControl4.Name = "splitContainerControl4";
            splitContainerControl4.Panel1.Controls.Add(dgOtherInfo);
            splitContainerControl4.Panel1.Text = "Panel1";
            splitContainerControl4.Panel2.Controls.Add(dgOtherInfoHorz);
            splitContainerControl4.Panel2.Text = "Panel2";
            splitContainerControl4.Size = new System.Drawing.Size(386, 150);
            splitContainerControl4.SplitterPosition = 210;
            splitContainerControl4.TabIndex = 0;
            splitContainerControl4.Text = "splitContainerControl4";
            // 
            // splitContainerControl5
            // 
            splitContainerControl5.Dock = System.Windows.Forms.DockStyle.Fill;
            splitContainerControl5.FixedPanel = DevExpress.XtraEditors.SplitFixedPanel.None;
            splitContainerControl5.Location = new System.Drawing.Point(0, 0);
            splitContainerControl5.Name = "splitContainerControl5";
            splitContainerControl5.Panel1.Controls.Add(dgDetail);
            splitContainerControl5.Panel1.Text = "Panel1";
            splitContainerControl5.Panel2.Controls.Add(dgDetailHorz);
            splitContainerControl5.Panel2.Text = "Panel2";
            splitContainerControl5.Size = new System.Drawing.Size(716, 260);
            splitContainerControl5.SplitterPosition = 375;
            splitContainerControl5.TabIndex = 0;
            splitContainerControl5.Text = "splitContainerControl5";
            // 
            // panelControl3
            // 
            panelControl3.Controls.Add(btnSerchDetail);
            panelControl3.Controls.Add(btnSorting);
            panelControl3.Controls.Add(btnTempSave);
            panelControl3.Controls.Add(btnSaveSorting);
            panelControl3.Controls.Add(chkSelectAll);
            panelControl3.Dock = System.Windows.Forms.DockStyle.Bottom;
            panelControl3.Location = new System.Drawing.Point(0, 411);
            panelControl3.Name = "panelControl3";
            panelControl3.Size = new System.Drawing.Size(716, 30);
            panelControl3.TabIndex = 1;
            // 
            // xtraTabPage3
            // 
            xtraTabPage3.Controls.Add(dgCreditDetail);
            xtraTabPage3.Controls.Add(panelControl4);
            xtraTabPage3.Name = "xtraTabPage3";
            xtraTabPage3.Size = new System.Drawing.Size(716, 441);
            xtraTabPage3.Text = "信用明细";
            // 
            // panelControl4
            // 
            panelControl4.Controls.Add(btnSearchCredit);
            panelControl4.Dock = System.Windows.Forms.DockStyle.Bottom;
            panelControl4.Location = new System.Drawing.Point(0, 411);
            panelControl4.Name = "panelControl4";
            panelControl4.Size = new System.Drawing.Size(716, 30);
            panelControl4.TabIndex = 21;
            // 
            // SmartSortingByAssignScalarForm
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(722, 500);
            Controls.Add(xtraTabControl1);
            Controls.Add(panelControl1);
            Controls.Add(barDockControlLeft);
            Controls.Add(barDockControlRight);
            Controls.Add(barDockControlBottom);
            Controls.Add(barDockControlTop);
            Name = "SmartSortingByAssignScalarForm";
            Text = "额度智能配货";
            FormClosing += new System.Windows.Forms.FormClosingEventHandler(SmartSortingForm_FormClosing);
            Load += new System.EventHandler(SmartSortingForm_Load);
            ((System.ComponentModel.ISupportInitialize)barManager1).EndInit();
            ((System.ComponentModel.ISupportInitialize)chkSelectAll.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)dgDetailHorz).EndInit();
            ((System.ComponentModel.ISupportInitialize)gvDetailHorz).EndInit();
            ((System.ComponentModel.ISupportInitialize)dgOtherInfoHorz).EndInit();
            ((System.ComponentModel.ISupportInitialize)gvOtherInfoHorz).EndInit();
            ((System.ComponentModel.ISupportInitialize)seRate.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)dgCreditDetail).EndInit();
            ((System.ComponentModel.ISupportInitialize)gvCreditDetail).EndInit();
            ((System.ComponentModel.ISupportInitialize)dgDetail).EndInit();
            ((System.ComponentModel.ISupportInitialize)gvDetail).EndInit();
            ((System.ComponentModel.ISupportInitialize)cardView1).EndInit();
            ((System.ComponentModel.ISupportInitialize)dgCustomerCredit).EndInit();
            ((System.ComponentModel.ISupportInitialize)gvCustomerCredit).EndInit();
            ((System.ComponentModel.ISupportInitialize)dgOtherInfo).EndInit();
            ((System.ComponentModel.ISupportInitialize)gvOtherInfo).EndInit();
            ((System.ComponentModel.ISupportInitialize)pictureEdit1.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)dgMain).EndInit();
            ((System.ComponentModel.ISupportInitialize)gvMain).EndInit();
            ((System.ComponentModel.ISupportInitialize)popupMenu1).EndInit();
            ((System.ComponentModel.ISupportInitialize)panelControl1).EndInit();
            panelControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)xtraTabControl1).EndInit();
            xtraTabControl1.ResumeLayout(false);
            xtraTabPage1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)panelControl2).EndInit();
            panelControl2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)groupControl3).EndInit();
            groupControl3.ResumeLayout(false);
            tableLayoutPanel3.ResumeLayout(false);
            tableLayoutPanel3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)chkCustomerHorz.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)bcsOtherInfoItem.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)bteTemp.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)groupControl2).EndInit();
            groupControl2.ResumeLayout(false);
            tableLayoutPanel2.ResumeLayout(false);
            tableLayoutPanel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)cboOrderType.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)customerTreeButtonEdit1.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)bmsGoods.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)deOrderFrom.Properties.CalendarTimeProperties).EndInit();
            ((System.ComponentModel.ISupportInitialize)deOrderFrom.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)deOrderTo.Properties.CalendarTimeProperties).EndInit();
            ((System.ComponentModel.ISupportInitialize)deOrderTo.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)groupControl1).EndInit();
            groupControl1.ResumeLayout(false);
            tableLayoutPanel1.ResumeLayout(false);
            tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)sltWarehouse.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)deSorting_Date.Properties.CalendarTimeProperties).EndInit();
            ((System.ComponentModel.ISupportInitialize)deSorting_Date.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)txtManual_ID.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)sltAssignScalar.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)txtRemark.Properties).EndInit();
            xtraTabPage2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)splitContainerControl1).EndInit();
            splitContainerControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)splitContainerControl2).EndInit();
            splitContainerControl2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)splitContainerControl3).EndInit();
            splitContainerControl3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)splitContainerControl4).EndInit();
            splitContainerControl4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)splitContainerControl5).EndInit();
            splitContainerControl5.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)panelControl3).EndInit();
            panelControl3.ResumeLayout(false);
            xtraTabPage3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)panelControl4).EndInit();
            panelControl4.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion
    }
}
