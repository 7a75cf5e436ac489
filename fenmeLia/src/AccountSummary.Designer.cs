namespace fenmeLia
{
    partial class AccountSummary
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
                _registeredRowFont?.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            DevExpress.XtraEditors.DXErrorProvider.CompareAgainstControlValidationRule compareAgainstControlValidationRule1 = new DevExpress.XtraEditors.DXErrorProvider.CompareAgainstControlValidationRule();
            DevExpress.XtraEditors.DXErrorProvider.CompareAgainstControlValidationRule compareAgainstControlValidationRule2 = new DevExpress.XtraEditors.DXErrorProvider.CompareAgainstControlValidationRule();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AccountSummary));
            this.dtStart = new DevExpress.XtraEditors.DateEdit();
            this.dtEnd = new DevExpress.XtraEditors.DateEdit();
            this.getErpBankCodeRepoItemButtonEdit = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.getErpCustomerCodeRepoItemButtonEdit = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.getErpAccountingCodeRepoItemButtonEdit = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.getErpCreditCardNoRepoItemButtonEdit = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.getProjectCodeRepoItemButtonEdit = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.getMuhRefCodeRepoItemButtonEdit = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.getPlasiyerCodeRepoItemButtonEdit = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.getErpCheckBillNoRepoItemButtonEdit = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.grdAccountSummary = new DevExpress.XtraGrid.GridControl();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.fisDegistirToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ficInceleToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.changeSlipTypeMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.remittalOrEftSlipMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.virementSlipMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.bankSlipMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.checkSlipMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.billSlipMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.creditCardSlipMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.accountSummaryDataBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.gridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colDate = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colDescription = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colStringAmount = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colCurrency = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colTransactionCode = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colReceiverBankBranchCode = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colReceiverAccountIban = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colErpBankCode = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colErpCustomerCode = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colErpAccountingCode = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colErpCreditCardNo = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colFicheType = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colStatus = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colErpFicheNo = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colCustomerCodeManual = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colBankCodeManual = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colProjectCode = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colMuhRefCode = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colPlasiyerCode = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colErpCheckBillNo = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colTransactionResult = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colUserDescription = new DevExpress.XtraGrid.Columns.GridColumn();
            this.getDataButton = new DevExpress.XtraEditors.SimpleButton();
            this.saveButton = new DevExpress.XtraEditors.SimpleButton();
            this.dxValidationProvider1 = new DevExpress.XtraEditors.DXErrorProvider.DXValidationProvider(this.components);
            this.dxValidationProvider2 = new DevExpress.XtraEditors.DXErrorProvider.DXValidationProvider(this.components);
            this.dxValidationProvider3 = new DevExpress.XtraEditors.DXErrorProvider.DXValidationProvider(this.components);
            this.notificationLabel = new DevExpress.XtraEditors.LabelControl();
            this.panel1 = new System.Windows.Forms.Panel();
            this.bankBLabelControl = new DevExpress.XtraEditors.LabelControl();
            this.bankALabelControl = new DevExpress.XtraEditors.LabelControl();
            this.accountLabelControl = new DevExpress.XtraEditors.LabelControl();
            this.bankLabelControl = new DevExpress.XtraEditors.LabelControl();
            this.changeSlipTypeButton = new DevExpress.XtraEditors.SimpleButton();
            this.saveAsPdfButton = new DevExpress.XtraEditors.SimpleButton();
            this.saveAsExcelButton = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.dtStart.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtStart.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtEnd.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtEnd.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.getErpBankCodeRepoItemButtonEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.getErpCustomerCodeRepoItemButtonEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.getErpAccountingCodeRepoItemButtonEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.getErpCreditCardNoRepoItemButtonEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.getProjectCodeRepoItemButtonEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.getMuhRefCodeRepoItemButtonEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.getPlasiyerCodeRepoItemButtonEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.getErpCheckBillNoRepoItemButtonEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdAccountSummary)).BeginInit();
            this.contextMenuStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.accountSummaryDataBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dxValidationProvider1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dxValidationProvider2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dxValidationProvider3)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // dtStart
            // 
            this.dtStart.EditValue = new System.DateTime(2021, 12, 31, 0, 0, 0, 0);
            this.dxValidationProvider2.SetIconAlignment(this.dtStart, System.Windows.Forms.ErrorIconAlignment.MiddleRight);
            this.dxValidationProvider1.SetIconAlignment(this.dtStart, System.Windows.Forms.ErrorIconAlignment.MiddleRight);
            this.dxValidationProvider3.SetIconAlignment(this.dtStart, System.Windows.Forms.ErrorIconAlignment.MiddleRight);
            this.dtStart.Location = new System.Drawing.Point(8, 31);
            this.dtStart.Name = "dtStart";
            this.dtStart.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.dtStart.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.dtStart.Size = new System.Drawing.Size(100, 20);
            this.dtStart.TabIndex = 1;
            compareAgainstControlValidationRule1.CompareControlOperator = DevExpress.XtraEditors.DXErrorProvider.CompareControlOperator.LessOrEqual;
            compareAgainstControlValidationRule1.Control = this.dtEnd;
            compareAgainstControlValidationRule1.ErrorText = "Başlangıç tarihi, bitiş tarihinden büyük olamaz.";
            compareAgainstControlValidationRule1.ErrorType = DevExpress.XtraEditors.DXErrorProvider.ErrorType.Critical;
            this.dxValidationProvider2.SetValidationRule(this.dtStart, compareAgainstControlValidationRule1);
            // 
            // dtEnd
            // 
            this.dtEnd.EditValue = null;
            this.dxValidationProvider2.SetIconAlignment(this.dtEnd, System.Windows.Forms.ErrorIconAlignment.MiddleRight);
            this.dxValidationProvider1.SetIconAlignment(this.dtEnd, System.Windows.Forms.ErrorIconAlignment.MiddleRight);
            this.dxValidationProvider3.SetIconAlignment(this.dtEnd, System.Windows.Forms.ErrorIconAlignment.MiddleRight);
            this.dtEnd.Location = new System.Drawing.Point(114, 31);
            this.dtEnd.Name = "dtEnd";
            this.dtEnd.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.dtEnd.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.dtEnd.Size = new System.Drawing.Size(100, 20);
            this.dtEnd.TabIndex = 3;
            compareAgainstControlValidationRule2.CompareControlOperator = DevExpress.XtraEditors.DXErrorProvider.CompareControlOperator.GreaterOrEqual;
            compareAgainstControlValidationRule2.Control = this.dtStart;
            compareAgainstControlValidationRule2.ErrorText = "Bitiş tarihi, başlangıç tarihinden küçük olamaz.";
            compareAgainstControlValidationRule2.ErrorType = DevExpress.XtraEditors.DXErrorProvider.ErrorType.Critical;
            this.dxValidationProvider2.SetValidationRule(this.dtEnd, compareAgainstControlValidationRule2);
            // 
            // getErpBankCodeRepoItemButtonEdit
            // 
            this.getErpBankCodeRepoItemButtonEdit.AutoHeight = false;
            this.getErpBankCodeRepoItemButtonEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(),
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Delete)});
            this.getErpBankCodeRepoItemButtonEdit.Name = "getErpBankCodeRepoItemButtonEdit";
            this.getErpBankCodeRepoItemButtonEdit.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.getErpBankCodeRepoItemButtonEdit.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.GetErpBankCodeRepoItemButtonEdit_ButtonClick);
            // 
            // getErpCustomerCodeRepoItemButtonEdit
            // 
            this.getErpCustomerCodeRepoItemButtonEdit.AutoHeight = false;
            this.getErpCustomerCodeRepoItemButtonEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(),
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Delete)});
            this.getErpCustomerCodeRepoItemButtonEdit.Name = "getErpCustomerCodeRepoItemButtonEdit";
            this.getErpCustomerCodeRepoItemButtonEdit.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.getErpCustomerCodeRepoItemButtonEdit.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.GetErpCustomerCodeRepoItemButtonEdit_ButtonClick);
            // 
            // getErpAccountingCodeRepoItemButtonEdit
            // 
            this.getErpAccountingCodeRepoItemButtonEdit.AutoHeight = false;
            this.getErpAccountingCodeRepoItemButtonEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(),
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Delete)});
            this.getErpAccountingCodeRepoItemButtonEdit.Name = "getErpAccountingCodeRepoItemButtonEdit";
            this.getErpAccountingCodeRepoItemButtonEdit.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.getErpAccountingCodeRepoItemButtonEdit.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.GetErpAccountingCodeRepoItemButtonEdit_ButtonClick);
            // 
            // getErpCreditCardNoRepoItemButtonEdit
            // 
            this.getErpCreditCardNoRepoItemButtonEdit.AutoHeight = false;
            this.getErpCreditCardNoRepoItemButtonEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(),
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Delete)});
            this.getErpCreditCardNoRepoItemButtonEdit.Name = "getErpCreditCardNoRepoItemButtonEdit";
            this.getErpCreditCardNoRepoItemButtonEdit.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.getErpCreditCardNoRepoItemButtonEdit.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.getErpCreditCardNoRepoItemButtonEdit_ButtonClick);
            // 
            // getProjectCodeRepoItemButtonEdit
            // 
            this.getProjectCodeRepoItemButtonEdit.AutoHeight = false;
            this.getProjectCodeRepoItemButtonEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(),
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Delete)});
            this.getProjectCodeRepoItemButtonEdit.Name = "getProjectCodeRepoItemButtonEdit";
            this.getProjectCodeRepoItemButtonEdit.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.getProjectCodeRepoItemButtonEdit.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.GetProjectCodeRepoItemButtonEdit_ButtonClick);
            // 
            // getMuhRefCodeRepoItemButtonEdit
            // 
            this.getMuhRefCodeRepoItemButtonEdit.AutoHeight = false;
            this.getMuhRefCodeRepoItemButtonEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(),
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Delete)});
            this.getMuhRefCodeRepoItemButtonEdit.Name = "getMuhRefCodeRepoItemButtonEdit";
            this.getMuhRefCodeRepoItemButtonEdit.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.getMuhRefCodeRepoItemButtonEdit.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.GetMuhRefCodeRepoItemButtonEdit_ButtonClick);
            // 
            // getPlasiyerCodeRepoItemButtonEdit
            // 
            this.getPlasiyerCodeRepoItemButtonEdit.AutoHeight = false;
            this.getPlasiyerCodeRepoItemButtonEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(),
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Delete)});
            this.getPlasiyerCodeRepoItemButtonEdit.Name = "getPlasiyerCodeRepoItemButtonEdit";
            this.getPlasiyerCodeRepoItemButtonEdit.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.getPlasiyerCodeRepoItemButtonEdit.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.GetPlasiyerCodeRepoItemButtonEdit_ButtonClick);
            // 
            // getErpCheckBillNoRepoItemButtonEdit
            // 
            this.getErpCheckBillNoRepoItemButtonEdit.AutoHeight = false;
            this.getErpCheckBillNoRepoItemButtonEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(),
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Delete)});
            this.getErpCheckBillNoRepoItemButtonEdit.Name = "getErpCheckBillNoRepoItemButtonEdit";
            this.getErpCheckBillNoRepoItemButtonEdit.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.getErpCheckBillNoRepoItemButtonEdit.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.GetErpCheckBillNoRepoItemButtonEdit_ButtonClick);
            // 
            // grdAccountSummary
            // 
            this.grdAccountSummary.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grdAccountSummary.ContextMenuStrip = this.contextMenuStrip1;
            this.grdAccountSummary.DataSource = this.accountSummaryDataBindingSource;
            this.grdAccountSummary.Location = new System.Drawing.Point(3, 65);
            this.grdAccountSummary.MainView = this.gridView;
            this.grdAccountSummary.Name = "grdAccountSummary";
            this.grdAccountSummary.Size = new System.Drawing.Size(1534, 274);
            this.grdAccountSummary.TabIndex = 2;
            this.grdAccountSummary.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView});
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fisDegistirToolStripMenuItem,
            this.ficInceleToolStripMenuItem,
            this.changeSlipTypeMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(159, 70);
            this.contextMenuStrip1.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip1_Opening);
            // 
            // fisDegistirToolStripMenuItem
            // 
            this.fisDegistirToolStripMenuItem.Name = "fisDegistirToolStripMenuItem";
            this.fisDegistirToolStripMenuItem.Size = new System.Drawing.Size(158, 22);
            this.fisDegistirToolStripMenuItem.Text = "Fiş Değiştir";
            this.fisDegistirToolStripMenuItem.Click += new System.EventHandler(this.fisDegistirToolStripMenuItem_Click);
            // 
            // ficInceleToolStripMenuItem
            // 
            this.ficInceleToolStripMenuItem.Name = "ficInceleToolStripMenuItem";
            this.ficInceleToolStripMenuItem.Size = new System.Drawing.Size(158, 22);
            this.ficInceleToolStripMenuItem.Text = "Fiş İncele";
            this.ficInceleToolStripMenuItem.Click += new System.EventHandler(this.ficInceleToolStripMenuItem_Click);
            // 
            // changeSlipTypeMenuItem
            // 
            this.changeSlipTypeMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.remittalOrEftSlipMenuItem,
            this.virementSlipMenuItem,
            this.bankSlipMenuItem,
            this.checkSlipMenuItem,
            this.billSlipMenuItem,
            this.creditCardSlipMenuItem});
            this.changeSlipTypeMenuItem.Name = "changeSlipTypeMenuItem";
            this.changeSlipTypeMenuItem.Size = new System.Drawing.Size(158, 22);
            this.changeSlipTypeMenuItem.Text = "Fiş Türü Değiştir";
            // 
            // remittalOrEftSlipMenuItem
            // 
            this.remittalOrEftSlipMenuItem.Name = "remittalOrEftSlipMenuItem";
            this.remittalOrEftSlipMenuItem.Size = new System.Drawing.Size(199, 22);
            this.remittalOrEftSlipMenuItem.Text = "Havale/EFT Fişi";
            this.remittalOrEftSlipMenuItem.Click += new System.EventHandler(this.RemittalOrEftSlipMenuItem_Click);
            // 
            // virementSlipMenuItem
            // 
            this.virementSlipMenuItem.Name = "virementSlipMenuItem";
            this.virementSlipMenuItem.Size = new System.Drawing.Size(199, 22);
            this.virementSlipMenuItem.Text = "Virman Fişi";
            this.virementSlipMenuItem.Click += new System.EventHandler(this.VirementSlipMenuItem_Click);
            // 
            // bankSlipMenuItem
            // 
            this.bankSlipMenuItem.Name = "bankSlipMenuItem";
            this.bankSlipMenuItem.Size = new System.Drawing.Size(199, 22);
            this.bankSlipMenuItem.Text = "Banka İşlem Fişi";
            this.bankSlipMenuItem.Click += new System.EventHandler(this.BankSlipMenuItem_Click);
            // 
            // checkSlipMenuItem
            // 
            this.checkSlipMenuItem.Name = "checkSlipMenuItem";
            this.checkSlipMenuItem.Size = new System.Drawing.Size(199, 22);
            this.checkSlipMenuItem.Text = "Çek Tahsil/Ödeme Fişi";
            this.checkSlipMenuItem.Click += new System.EventHandler(this.CheckSlipMenuItem_Click);
            // 
            // billSlipMenuItem
            // 
            this.billSlipMenuItem.Name = "billSlipMenuItem";
            this.billSlipMenuItem.Size = new System.Drawing.Size(199, 22);
            this.billSlipMenuItem.Text = "Senet Tahsil/Ödeme Fişi";
            this.billSlipMenuItem.Click += new System.EventHandler(this.BillSlipMenuItem_Click);
            // 
            // creditCardSlipMenuItem
            // 
            this.creditCardSlipMenuItem.Name = "creditCardSlipMenuItem";
            this.creditCardSlipMenuItem.Size = new System.Drawing.Size(199, 22);
            this.creditCardSlipMenuItem.Text = "Kredi Kartı Fişi";
            this.creditCardSlipMenuItem.Click += new System.EventHandler(this.CreditCardSlipMenuItem_Click);
            // 
            // accountSummaryDataBindingSource
            // 
            this.accountSummaryDataBindingSource.DataSource = typeof(fenmeLia.Models.NetsisAccountSummaryData);
            // 
            // gridView
            // 
            this.gridView.Appearance.HeaderPanel.Options.UseTextOptions = true;
            this.gridView.Appearance.HeaderPanel.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colDate,
            this.colDescription,
            this.colStringAmount,
            this.colCurrency,
            this.colTransactionCode,
            this.colReceiverBankBranchCode,
            this.colReceiverAccountIban,
            this.colErpBankCode,
            this.colErpCustomerCode,
            this.colErpAccountingCode,
            this.colErpCreditCardNo,
            this.colFicheType,
            this.colStatus,
            this.colErpFicheNo,
            this.colCustomerCodeManual,
            this.colBankCodeManual,
            this.colProjectCode,
            this.colMuhRefCode,
            this.colPlasiyerCode,
            this.colErpCheckBillNo,
            this.colTransactionResult,
            this.colUserDescription});
            this.gridView.GridControl = this.grdAccountSummary;
            this.gridView.Name = "gridView";
            this.gridView.OptionsPrint.RtfPageHeader = resources.GetString("gridView.OptionsPrint.RtfPageHeader");
            this.gridView.OptionsSelection.MultiSelect = true;
            this.gridView.OptionsSelection.MultiSelectMode = DevExpress.XtraGrid.Views.Grid.GridMultiSelectMode.CheckBoxRowSelect;
            this.gridView.OptionsView.ShowAutoFilterRow = true;
            this.gridView.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
            this.gridView.OptionsView.ShowGroupPanel = false;
            this.gridView.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.colDate, DevExpress.Data.ColumnSortOrder.Ascending)});
            this.gridView.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(this.GridView_CustomDrawCell);
            this.gridView.SelectionChanged += new DevExpress.Data.SelectionChangedEventHandler(this.GridView_SelectionChanged);
            this.gridView.ShowingEditor += new System.ComponentModel.CancelEventHandler(this.GridView_ShowingEditor);
            this.gridView.CellValueChanged += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(this.GridView_CellValueChanged);
            this.gridView.PrintInitialize += new DevExpress.XtraGrid.Views.Base.PrintInitializeEventHandler(this.GridView_PrintInitialize);
            this.gridView.Click += new System.EventHandler(this.GridView_Click);
            // 
            // colDate
            // 
            this.colDate.FieldName = "Date";
            this.colDate.Name = "colDate";
            this.colDate.OptionsColumn.AllowEdit = false;
            this.colDate.Visible = true;
            this.colDate.VisibleIndex = 1;
            this.colDate.Width = 110;
            // 
            // colDescription
            // 
            this.colDescription.FieldName = "Description";
            this.colDescription.Name = "colDescription";
            this.colDescription.OptionsColumn.AllowEdit = false;
            this.colDescription.Visible = true;
            this.colDescription.VisibleIndex = 2;
            this.colDescription.Width = 200;
            // 
            // colStringAmount
            // 
            this.colStringAmount.AppearanceCell.Options.UseTextOptions = true;
            this.colStringAmount.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.colStringAmount.FieldName = "StringAmount";
            this.colStringAmount.Name = "colStringAmount";
            this.colStringAmount.OptionsColumn.AllowEdit = false;
            this.colStringAmount.Visible = true;
            this.colStringAmount.VisibleIndex = 3;
            this.colStringAmount.Width = 150;
            // 
            // colCurrency
            // 
            this.colCurrency.FieldName = "Currency";
            this.colCurrency.Name = "colCurrency";
            this.colCurrency.OptionsColumn.AllowEdit = false;
            this.colCurrency.Visible = true;
            this.colCurrency.VisibleIndex = 4;
            this.colCurrency.Width = 65;
            // 
            // colTransactionCode
            // 
            this.colTransactionCode.FieldName = "TransactionCode";
            this.colTransactionCode.Name = "colTransactionCode";
            this.colTransactionCode.OptionsColumn.AllowEdit = false;
            this.colTransactionCode.Visible = true;
            this.colTransactionCode.VisibleIndex = 5;
            this.colTransactionCode.Width = 68;
            // 
            // colReceiverBankBranchCode
            // 
            this.colReceiverBankBranchCode.FieldName = "ReceiverBankBranchCode";
            this.colReceiverBankBranchCode.Name = "colReceiverBankBranchCode";
            this.colReceiverBankBranchCode.OptionsColumn.AllowEdit = false;
            this.colReceiverBankBranchCode.Visible = true;
            this.colReceiverBankBranchCode.VisibleIndex = 6;
            this.colReceiverBankBranchCode.Width = 68;
            // 
            // colReceiverAccountIban
            // 
            this.colReceiverAccountIban.FieldName = "ReceiverAccountIban";
            this.colReceiverAccountIban.Name = "colReceiverAccountIban";
            this.colReceiverAccountIban.OptionsColumn.AllowEdit = false;
            this.colReceiverAccountIban.Visible = true;
            this.colReceiverAccountIban.VisibleIndex = 7;
            this.colReceiverAccountIban.Width = 112;
            // 
            // colErpBankCode
            // 
            this.colErpBankCode.ColumnEdit = this.getErpBankCodeRepoItemButtonEdit;
            this.colErpBankCode.FieldName = "ErpBankCode";
            this.colErpBankCode.Name = "colErpBankCode";
            this.colErpBankCode.Visible = true;
            this.colErpBankCode.VisibleIndex = 8;
            this.colErpBankCode.Width = 120;
            // 
            // colErpCustomerCode
            // 
            this.colErpCustomerCode.ColumnEdit = this.getErpCustomerCodeRepoItemButtonEdit;
            this.colErpCustomerCode.FieldName = "ErpCustomerCode";
            this.colErpCustomerCode.Name = "colErpCustomerCode";
            this.colErpCustomerCode.Visible = true;
            this.colErpCustomerCode.VisibleIndex = 9;
            this.colErpCustomerCode.Width = 120;
            // 
            // colErpAccountingCode
            // 
            this.colErpAccountingCode.ColumnEdit = this.getErpAccountingCodeRepoItemButtonEdit;
            this.colErpAccountingCode.FieldName = "AccountingCode";
            this.colErpAccountingCode.Name = "colErpAccountingCode";
            this.colErpAccountingCode.Visible = true;
            this.colErpAccountingCode.VisibleIndex = 10;
            this.colErpAccountingCode.Width = 112;
            // 
            // colErpCreditCardNo
            // 
            this.colErpCreditCardNo.ColumnEdit = this.getErpCreditCardNoRepoItemButtonEdit;
            this.colErpCreditCardNo.FieldName = "ErpCreditCardNo";
            this.colErpCreditCardNo.Name = "colErpCreditCardNo";
            this.colErpCreditCardNo.Visible = true;
            this.colErpCreditCardNo.VisibleIndex = 11;
            this.colErpCreditCardNo.Width = 150;
            // 
            // colFicheType
            // 
            this.colFicheType.DisplayFormat.FormatString = "c2";
            this.colFicheType.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.colFicheType.FieldName = "FicheType";
            this.colFicheType.Name = "colFicheType";
            this.colFicheType.OptionsColumn.AllowEdit = false;
            this.colFicheType.Visible = true;
            this.colFicheType.VisibleIndex = 13;
            this.colFicheType.Width = 114;
            // 
            // colStatus
            // 
            this.colStatus.FieldName = "Status";
            this.colStatus.Name = "colStatus";
            this.colStatus.OptionsColumn.AllowEdit = false;
            this.colStatus.Visible = true;
            this.colStatus.VisibleIndex = 14;
            this.colStatus.Width = 149;
            // 
            // colErpFicheNo
            // 
            this.colErpFicheNo.FieldName = "ErpFicheNo";
            this.colErpFicheNo.Name = "colErpFicheNo";
            this.colErpFicheNo.OptionsColumn.AllowEdit = false;
            this.colErpFicheNo.Visible = true;
            this.colErpFicheNo.VisibleIndex = 15;
            this.colErpFicheNo.Width = 185;
            // 
            // colCustomerCodeManual
            // 
            this.colCustomerCodeManual.FieldName = "CustomerCodeManual";
            this.colCustomerCodeManual.Name = "colCustomerCodeManual";
            // 
            // colBankCodeManual
            // 
            this.colBankCodeManual.FieldName = "BankCodeManual";
            this.colBankCodeManual.Name = "colBankCodeManual";
            // 
            // colProjectCode
            // 
            this.colProjectCode.ColumnEdit = this.getProjectCodeRepoItemButtonEdit;
            this.colProjectCode.FieldName = "ProjectCode";
            this.colProjectCode.MinWidth = 30;
            this.colProjectCode.Name = "colProjectCode";
            this.colProjectCode.Tag = "<Null>";
            this.colProjectCode.Visible = true;
            this.colProjectCode.VisibleIndex = 16;
            this.colProjectCode.Width = 100;
            // 
            // colMuhRefCode
            // 
            this.colMuhRefCode.ColumnEdit = this.getMuhRefCodeRepoItemButtonEdit;
            this.colMuhRefCode.FieldName = "MuhRefCode";
            this.colMuhRefCode.MinWidth = 30;
            this.colMuhRefCode.Name = "colMuhRefCode";
            this.colMuhRefCode.Visible = true;
            this.colMuhRefCode.VisibleIndex = 17;
            this.colMuhRefCode.Width = 100;
            // 
            // colPlasiyerCode
            // 
            this.colPlasiyerCode.ColumnEdit = this.getPlasiyerCodeRepoItemButtonEdit;
            this.colPlasiyerCode.FieldName = "PlasiyerCode";
            this.colPlasiyerCode.MinWidth = 30;
            this.colPlasiyerCode.Name = "colPlasiyerCode";
            this.colPlasiyerCode.Visible = true;
            this.colPlasiyerCode.VisibleIndex = 18;
            this.colPlasiyerCode.Width = 100;
            // 
            // colErpCheckBillNo
            // 
            this.colErpCheckBillNo.ColumnEdit = this.getErpCheckBillNoRepoItemButtonEdit;
            this.colErpCheckBillNo.FieldName = "ErpCheckBillNo";
            this.colErpCheckBillNo.Name = "colErpCheckBillNo";
            this.colErpCheckBillNo.Visible = true;
            this.colErpCheckBillNo.VisibleIndex = 12;
            this.colErpCheckBillNo.Width = 120;
            // 
            // colTransactionResult
            // 
            this.colTransactionResult.FieldName = "TransactionResult";
            this.colTransactionResult.MinWidth = 30;
            this.colTransactionResult.Name = "colTransactionResult";
            this.colTransactionResult.OptionsColumn.AllowEdit = false;
            this.colTransactionResult.Visible = true;
            this.colTransactionResult.VisibleIndex = 20;
            this.colTransactionResult.Width = 130;
            // 
            // colUserDescription
            // 
            this.colUserDescription.FieldName = "GeneralExplanation";
            this.colUserDescription.MinWidth = 30;
            this.colUserDescription.Name = "colUserDescription";
            this.colUserDescription.Visible = true;
            this.colUserDescription.VisibleIndex = 19;
            this.colUserDescription.Width = 112;
            // 
            // getDataButton
            // 
            this.getDataButton.Location = new System.Drawing.Point(220, 31);
            this.getDataButton.Name = "getDataButton";
            this.getDataButton.Size = new System.Drawing.Size(75, 20);
            this.getDataButton.TabIndex = 5;
            this.getDataButton.Text = "Aktar";
            this.getDataButton.Click += new System.EventHandler(this.GetDataButton_Click);
            // 
            // saveButton
            // 
            this.saveButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.saveButton.Location = new System.Drawing.Point(1462, 354);
            this.saveButton.Name = "saveButton";
            this.saveButton.Size = new System.Drawing.Size(75, 20);
            this.saveButton.TabIndex = 6;
            this.saveButton.Text = "Kaydet";
            this.saveButton.Click += new System.EventHandler(this.SaveButton_Click);
            // 
            // notificationLabel
            // 
            this.notificationLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.notificationLabel.Appearance.BackColor = System.Drawing.Color.White;
            this.notificationLabel.Appearance.Options.UseBackColor = true;
            this.notificationLabel.Location = new System.Drawing.Point(4, 343);
            this.notificationLabel.Name = "notificationLabel";
            this.notificationLabel.Size = new System.Drawing.Size(701, 13);
            this.notificationLabel.TabIndex = 7;
            this.notificationLabel.Text = "Karşı hesap olarak manuel seçilen Cari Hesap/Banka ERP banka kartındaki banka bilgileri, hesap ekstresinde tanımlı bilgilere göre güncellenmektedir.";
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.White;
            this.panel1.Controls.Add(this.bankBLabelControl);
            this.panel1.Controls.Add(this.bankALabelControl);
            this.panel1.Controls.Add(this.accountLabelControl);
            this.panel1.Controls.Add(this.bankLabelControl);
            this.panel1.Controls.Add(this.changeSlipTypeButton);
            this.panel1.Controls.Add(this.saveAsPdfButton);
            this.panel1.Controls.Add(this.saveAsExcelButton);
            this.panel1.Controls.Add(this.saveButton);
            this.panel1.Controls.Add(this.notificationLabel);
            this.panel1.Controls.Add(this.grdAccountSummary);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(5, 26);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(1540, 387);
            this.panel1.TabIndex = 8;
            // 
            // bankBLabelControl
            // 
            this.bankBLabelControl.Appearance.Font = new System.Drawing.Font("Tahoma", 7F, System.Drawing.FontStyle.Bold);
            this.bankBLabelControl.Appearance.Options.UseFont = true;
            this.bankBLabelControl.Location = new System.Drawing.Point(4, 48);
            this.bankBLabelControl.Name = "bankBLabelControl";
            this.bankBLabelControl.Size = new System.Drawing.Size(295, 11);
            this.bankBLabelControl.TabIndex = 14;
            this.bankBLabelControl.Text = "(B): Banka hesabına para giriş hareketini ifade etmektedir.";
            // 
            // bankALabelControl
            // 
            this.bankALabelControl.Appearance.Font = new System.Drawing.Font("Tahoma", 7F, System.Drawing.FontStyle.Bold);
            this.bankALabelControl.Appearance.Options.UseFont = true;
            this.bankALabelControl.Location = new System.Drawing.Point(4, 32);
            this.bankALabelControl.Name = "bankALabelControl";
            this.bankALabelControl.Size = new System.Drawing.Size(308, 11);
            this.bankALabelControl.TabIndex = 13;
            this.bankALabelControl.Text = "(A): Banka hesabından para çıkış hareketini ifade etmektedir.";
            // 
            // accountLabelControl
            // 
            this.accountLabelControl.Appearance.Font = new System.Drawing.Font("Tahoma", 7.25F, System.Drawing.FontStyle.Bold);
            this.accountLabelControl.Appearance.Options.UseFont = true;
            this.accountLabelControl.Location = new System.Drawing.Point(294, 15);
            this.accountLabelControl.Name = "accountLabelControl";
            this.accountLabelControl.Size = new System.Drawing.Size(0, 12);
            this.accountLabelControl.TabIndex = 12;
            // 
            // bankLabelControl
            // 
            this.bankLabelControl.Appearance.Font = new System.Drawing.Font("Tahoma", 7.25F, System.Drawing.FontStyle.Bold);
            this.bankLabelControl.Appearance.Options.UseFont = true;
            this.bankLabelControl.Location = new System.Drawing.Point(294, 2);
            this.bankLabelControl.Name = "bankLabelControl";
            this.bankLabelControl.Size = new System.Drawing.Size(0, 12);
            this.bankLabelControl.TabIndex = 11;
            // 
            // changeSlipTypeButton
            // 
            this.changeSlipTypeButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.changeSlipTypeButton.Location = new System.Drawing.Point(1312, 354);
            this.changeSlipTypeButton.Name = "changeSlipTypeButton";
            this.changeSlipTypeButton.Size = new System.Drawing.Size(128, 20);
            this.changeSlipTypeButton.TabIndex = 10;
            this.changeSlipTypeButton.Text = "Fiş Türü Değiştir";
            this.changeSlipTypeButton.Click += new System.EventHandler(this.ChangeSlipTypeButton_Click);
            // 
            // saveAsPdfButton
            // 
            this.saveAsPdfButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.saveAsPdfButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("saveAsPdfButton.ImageOptions.Image")));
            this.saveAsPdfButton.Location = new System.Drawing.Point(1427, 5);
            this.saveAsPdfButton.Name = "saveAsPdfButton";
            this.saveAsPdfButton.Size = new System.Drawing.Size(110, 20);
            this.saveAsPdfButton.TabIndex = 9;
            this.saveAsPdfButton.Text = "PDF'e Aktar";
            this.saveAsPdfButton.Click += new System.EventHandler(this.SaveAsPdfButton_Click);
            // 
            // saveAsExcelButton
            // 
            this.saveAsExcelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.saveAsExcelButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("saveAsExcelButton.ImageOptions.Image")));
            this.saveAsExcelButton.Location = new System.Drawing.Point(1307, 5);
            this.saveAsExcelButton.Name = "saveAsExcelButton";
            this.saveAsExcelButton.Size = new System.Drawing.Size(110, 20);
            this.saveAsExcelButton.TabIndex = 8;
            this.saveAsExcelButton.Text = "Excel'e Aktar";
            this.saveAsExcelButton.Click += new System.EventHandler(this.SaveAsExcel_Click);
            // 
            // AccountSummary
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1550, 418);
            this.Controls.Add(this.getDataButton);
            this.Controls.Add(this.dtStart);
            this.Controls.Add(this.dtEnd);
            this.Controls.Add(this.panel1);
            this.KeyPreview = true;
            this.Name = "AccountSummary";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.TopMost = false;
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.AccountSummary_FormClosed);
            this.Load += new System.EventHandler(this.AccountSummary_Load);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.AccountSummary_KeyUp);
            this.Controls.SetChildIndex(this.panel1, 0);
            this.Controls.SetChildIndex(this.dtEnd, 0);
            this.Controls.SetChildIndex(this.dtStart, 0);
            this.Controls.SetChildIndex(this.getDataButton, 0);
            ((System.ComponentModel.ISupportInitialize)(this.dtStart.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtStart.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtEnd.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtEnd.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.getErpBankCodeRepoItemButtonEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.getErpCustomerCodeRepoItemButtonEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.getErpAccountingCodeRepoItemButtonEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.getErpCreditCardNoRepoItemButtonEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.getProjectCodeRepoItemButtonEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.getMuhRefCodeRepoItemButtonEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.getPlasiyerCodeRepoItemButtonEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.getErpCheckBillNoRepoItemButtonEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdAccountSummary)).EndInit();
            this.contextMenuStrip1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.accountSummaryDataBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dxValidationProvider1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dxValidationProvider2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dxValidationProvider3)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);

        }

        public DevExpress.XtraGrid.GridControl grdAccountSummary;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView;
        private DevExpress.XtraGrid.Columns.GridColumn colDate;
        private DevExpress.XtraGrid.Columns.GridColumn colDescription;
        private DevExpress.XtraGrid.Columns.GridColumn colStringAmount;
        private DevExpress.XtraGrid.Columns.GridColumn colCurrency;
        private DevExpress.XtraGrid.Columns.GridColumn colTransactionCode;
        private DevExpress.XtraGrid.Columns.GridColumn colReceiverBankBranchCode;
        private DevExpress.XtraGrid.Columns.GridColumn colReceiverAccountIban;
        private DevExpress.XtraGrid.Columns.GridColumn colErpBankCode;
        private DevExpress.XtraGrid.Columns.GridColumn colErpCustomerCode;
        private DevExpress.XtraGrid.Columns.GridColumn colFicheType;
        private DevExpress.XtraGrid.Columns.GridColumn colStatus;
        private DevExpress.XtraGrid.Columns.GridColumn colErpFicheNo;
        private DevExpress.XtraEditors.DateEdit dtEnd;
        private DevExpress.XtraEditors.DateEdit dtStart;
        private DevExpress.XtraEditors.SimpleButton getDataButton;
        private DevExpress.XtraEditors.SimpleButton saveButton;
        private DevExpress.XtraEditors.DXErrorProvider.DXValidationProvider dxValidationProvider1;
        private DevExpress.XtraEditors.DXErrorProvider.DXValidationProvider dxValidationProvider2;
        private DevExpress.XtraEditors.DXErrorProvider.DXValidationProvider dxValidationProvider3;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem fisDegistirToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ficInceleToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem changeSlipTypeMenuItem;
        private System.Windows.Forms.ToolStripMenuItem remittalOrEftSlipMenuItem;
        private System.Windows.Forms.ToolStripMenuItem virementSlipMenuItem;
        private System.Windows.Forms.ToolStripMenuItem creditCardSlipMenuItem;
        private System.Windows.Forms.ToolStripMenuItem bankSlipMenuItem;
        private System.Windows.Forms.ToolStripMenuItem checkSlipMenuItem;
        private System.Windows.Forms.ToolStripMenuItem billSlipMenuItem;
        private DevExpress.XtraEditors.LabelControl notificationLabel;
        private System.Windows.Forms.Panel panel1;
        private DevExpress.XtraGrid.Columns.GridColumn colCustomerCodeManual;
        private DevExpress.XtraGrid.Columns.GridColumn colBankCodeManual;
        private DevExpress.XtraEditors.SimpleButton saveAsExcelButton;
        private DevExpress.XtraEditors.SimpleButton saveAsPdfButton;
        private DevExpress.XtraEditors.SimpleButton changeSlipTypeButton;
        private DevExpress.XtraGrid.Columns.GridColumn colProjectCode;
        private System.Windows.Forms.BindingSource accountSummaryDataBindingSource;
        private DevExpress.XtraGrid.Columns.GridColumn colMuhRefCode;
        private DevExpress.XtraGrid.Columns.GridColumn colPlasiyerCode;
        private DevExpress.XtraEditors.LabelControl accountLabelControl;
        private DevExpress.XtraEditors.LabelControl bankLabelControl;
        private DevExpress.XtraGrid.Columns.GridColumn colErpAccountingCode;
        private DevExpress.XtraGrid.Columns.GridColumn colErpCreditCardNo;
        private DevExpress.XtraGrid.Columns.GridColumn colErpCheckBillNo;
        private DevExpress.XtraGrid.Columns.GridColumn colTransactionResult;
        private DevExpress.XtraGrid.Columns.GridColumn colUserDescription;
        private DevExpress.XtraEditors.LabelControl bankBLabelControl;
        private DevExpress.XtraEditors.LabelControl bankALabelControl;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit getErpBankCodeRepoItemButtonEdit;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit getErpCustomerCodeRepoItemButtonEdit;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit getErpAccountingCodeRepoItemButtonEdit;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit getErpCreditCardNoRepoItemButtonEdit;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit getProjectCodeRepoItemButtonEdit;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit getMuhRefCodeRepoItemButtonEdit;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit getPlasiyerCodeRepoItemButtonEdit;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit getErpCheckBillNoRepoItemButtonEdit;
    }
}
