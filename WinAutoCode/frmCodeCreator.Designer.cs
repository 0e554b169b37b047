namespace WinAutoCode
{
    partial class frmCodeCreator
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.txtClassName = new DevExpress.XtraEditors.TextEdit();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.panelControl2 = new DevExpress.XtraEditors.PanelControl();
            this.btnCreate = new DevExpress.XtraEditors.SimpleButton();
            this.btnSelect = new DevExpress.XtraEditors.SimpleButton();
            this.xtraTabControl1 = new DevExpress.XtraTab.XtraTabControl();
            this.tabSet = new DevExpress.XtraTab.XtraTabPage();
            this.gridControl1 = new DevExpress.XtraGrid.GridControl();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.类型 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.查询类型 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.查询显示列 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.checkShow = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.编辑页面 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.checkEdit = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.是否必填 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.checkNull = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.ColNo = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn2 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn4 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn5 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn7 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn8 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn9 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn10 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn3 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn6 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.cmbColumnType = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.cmbSearchType = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.gridView2 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.tabSchema = new DevExpress.XtraTab.XtraTabPage();
            this.txtSchema = new ICSharpCode.TextEditor.TextEditorControl();
            this.tabData = new DevExpress.XtraTab.XtraTabPage();
            this.txtData = new ICSharpCode.TextEditor.TextEditorControl();
            this.tabManager = new DevExpress.XtraTab.XtraTabPage();
            this.txtManager = new ICSharpCode.TextEditor.TextEditorControl();
            this.tabSearchHtml = new DevExpress.XtraTab.XtraTabPage();
            this.txtSearchHtml = new ICSharpCode.TextEditor.TextEditorControl();
            this.tabSearchCS = new DevExpress.XtraTab.XtraTabPage();
            this.txtSearchCS = new ICSharpCode.TextEditor.TextEditorControl();
            this.tabEditHtml = new DevExpress.XtraTab.XtraTabPage();
            this.txtEditHtml = new ICSharpCode.TextEditor.TextEditorControl();
            this.tabEditCS = new DevExpress.XtraTab.XtraTabPage();
            this.txtEditCS = new ICSharpCode.TextEditor.TextEditorControl();
            this.lookupType = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
            this.lookupSearchType = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtClassName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl2)).BeginInit();
            this.panelControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).BeginInit();
            this.xtraTabControl1.SuspendLayout();
            this.tabSet.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lookupType)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lookupSearchType)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkShow)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkNull)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbColumnType)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbSearchType)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView2)).BeginInit();
            this.tabSchema.SuspendLayout();
            this.tabData.SuspendLayout();
            this.tabManager.SuspendLayout();
            this.tabSearchHtml.SuspendLayout();
            this.tabSearchCS.SuspendLayout();
            this.tabEditHtml.SuspendLayout();
            this.tabEditCS.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelControl1
            // 
            this.panelControl1.Controls.Add(this.txtClassName);
            this.panelControl1.Controls.Add(this.labelControl1);
            this.panelControl1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelControl1.Location = new System.Drawing.Point(0, 0);
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Size = new System.Drawing.Size(1028, 45);
            this.panelControl1.TabIndex = 1;
            // 
            // txtClassName
            // 
            this.txtClassName.Location = new System.Drawing.Point(42, 13);
            this.txtClassName.Name = "txtClassName";
            this.txtClassName.Properties.Appearance.BackColor = System.Drawing.Color.White;
            this.txtClassName.Properties.Appearance.Options.UseBackColor = true;
            this.txtClassName.Size = new System.Drawing.Size(246, 21);
            this.txtClassName.TabIndex = 1;
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(12, 16);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(24, 14);
            this.labelControl1.TabIndex = 0;
            this.labelControl1.Text = "类名";
            // 
            // panelControl2
            // 
            this.panelControl2.Controls.Add(this.btnCreate);
            this.panelControl2.Controls.Add(this.btnSelect);
            this.panelControl2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelControl2.Location = new System.Drawing.Point(0, 711);
            this.panelControl2.Name = "panelControl2";
            this.panelControl2.Size = new System.Drawing.Size(1028, 37);
            this.panelControl2.TabIndex = 2;
            // 
            // btnCreate
            // 
            this.btnCreate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCreate.Location = new System.Drawing.Point(941, 7);
            this.btnCreate.Name = "btnCreate";
            this.btnCreate.Size = new System.Drawing.Size(75, 23);
            this.btnCreate.TabIndex = 1;
            this.btnCreate.Text = "生成";
            this.btnCreate.Click += new System.EventHandler(this.btnCreate_Click);
            // 
            // btnSelect
            // 
            this.btnSelect.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSelect.Location = new System.Drawing.Point(860, 7);
            this.btnSelect.Name = "btnSelect";
            this.btnSelect.Size = new System.Drawing.Size(75, 23);
            this.btnSelect.TabIndex = 0;
            this.btnSelect.Text = "自动匹配";
            this.btnSelect.Click += new System.EventHandler(this.btnSelect_Click);
            // 
            // xtraTabControl1
            // 
            this.xtraTabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.xtraTabControl1.HeaderLocation = DevExpress.XtraTab.TabHeaderLocation.Bottom;
            this.xtraTabControl1.Location = new System.Drawing.Point(0, 45);
            this.xtraTabControl1.Name = "xtraTabControl1";
            this.xtraTabControl1.SelectedTabPage = this.tabSet;
            this.xtraTabControl1.Size = new System.Drawing.Size(1028, 666);
            this.xtraTabControl1.TabIndex = 3;
            this.xtraTabControl1.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.tabSet,
            this.tabSchema,
            this.tabData,
            this.tabManager,
            this.tabSearchHtml,
            this.tabSearchCS,
            this.tabEditHtml,
            this.tabEditCS});
            this.xtraTabControl1.Text = "xtraTabControl1";
            // 
            // tabSet
            // 
            this.tabSet.Controls.Add(this.gridControl1);
            this.tabSet.Name = "tabSet";
            this.tabSet.Size = new System.Drawing.Size(1019, 635);
            this.tabSet.Text = "设置";
            // 
            // gridControl1
            // 
            this.gridControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridControl1.EmbeddedNavigator.Buttons.CancelEdit.Visible = false;
            this.gridControl1.EmbeddedNavigator.Buttons.EndEdit.Visible = false;
            this.gridControl1.EmbeddedNavigator.Name = "";
            this.gridControl1.Location = new System.Drawing.Point(0, 0);
            this.gridControl1.MainView = this.gridView1;
            this.gridControl1.Name = "gridControl1";
            this.gridControl1.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.cmbColumnType,
            this.checkNull,
            this.checkEdit,
            this.checkShow,
            this.cmbSearchType,
            this.lookupType,
            this.lookupSearchType});
            this.gridControl1.Size = new System.Drawing.Size(1019, 635);
            this.gridControl1.TabIndex = 1;
            this.gridControl1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView1,
            this.gridView2});
            // 
            // gridView1
            // 
            this.gridView1.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.类型,
            this.查询类型,
            this.查询显示列,
            this.编辑页面,
            this.是否必填,
            this.ColNo,
            this.gridColumn2,
            this.gridColumn4,
            this.gridColumn5,
            this.gridColumn7,
            this.gridColumn1,
            this.gridColumn8,
            this.gridColumn9,
            this.gridColumn10,
            this.gridColumn3,
            this.gridColumn6});
            this.gridView1.GridControl = this.gridControl1;
            this.gridView1.Name = "gridView1";
            this.gridView1.OptionsSelection.MultiSelect = true;
            this.gridView1.OptionsView.ColumnAutoWidth = false;
            this.gridView1.OptionsView.ShowGroupPanel = false;
            // 
            // 类型
            // 
            this.类型.Caption = "类型";
            this.类型.ColumnEdit = this.lookupType;
            this.类型.FieldName = "DBType";
            this.类型.Name = "类型";
            this.类型.OptionsColumn.FixedWidth = true;
            this.类型.Visible = true;
            this.类型.VisibleIndex = 0;
            this.类型.Width = 89;
            // 
            // lookupType
            // 
            this.lookupType.AutoHeight = false;
            this.lookupType.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.lookupType.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Text", "类型", 20, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Default, DevExpress.Data.ColumnSortOrder.None)});
            this.lookupType.Name = "lookupType";
            // 
            // 查询类型
            // 
            this.查询类型.Caption = "查询类型";
            this.查询类型.ColumnEdit = this.lookupSearchType;
            this.查询类型.FieldName = "SearchType";
            this.查询类型.Name = "查询类型";
            this.查询类型.Visible = true;
            this.查询类型.VisibleIndex = 1;
            this.查询类型.Width = 84;
            // 
            // lookupSearchType
            // 
            this.lookupSearchType.AutoHeight = false;
            this.lookupSearchType.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.lookupSearchType.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Text", "查询类型", 20, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Default, DevExpress.Data.ColumnSortOrder.None)});
            this.lookupSearchType.Name = "lookupSearchType";
            // 
            // 查询显示列
            // 
            this.查询显示列.Caption = "查询显示列";
            this.查询显示列.ColumnEdit = this.checkShow;
            this.查询显示列.FieldName = "IsShow";
            this.查询显示列.Name = "查询显示列";
            this.查询显示列.Visible = true;
            this.查询显示列.VisibleIndex = 2;
            this.查询显示列.Width = 76;
            // 
            // checkShow
            // 
            this.checkShow.AllowGrayed = true;
            this.checkShow.AutoHeight = false;
            this.checkShow.Name = "checkShow";
            this.checkShow.ValueChecked = "1";
            this.checkShow.ValueUnchecked = "0";
            // 
            // 编辑页面
            // 
            this.编辑页面.Caption = "编辑页面";
            this.编辑页面.ColumnEdit = this.checkEdit;
            this.编辑页面.FieldName = "IsEdit";
            this.编辑页面.Name = "编辑页面";
            this.编辑页面.Visible = true;
            this.编辑页面.VisibleIndex = 3;
            this.编辑页面.Width = 72;
            // 
            // checkEdit
            // 
            this.checkEdit.AutoHeight = false;
            this.checkEdit.Name = "checkEdit";
            this.checkEdit.ValueChecked = "1";
            this.checkEdit.ValueUnchecked = "0";
            // 
            // 是否必填
            // 
            this.是否必填.Caption = "是否必填";
            this.是否必填.ColumnEdit = this.checkNull;
            this.是否必填.FieldName = "IsNull";
            this.是否必填.Name = "是否必填";
            this.是否必填.Visible = true;
            this.是否必填.VisibleIndex = 4;
            this.是否必填.Width = 71;
            // 
            // checkNull
            // 
            this.checkNull.AutoHeight = false;
            this.checkNull.Name = "checkNull";
            this.checkNull.NullText = "1";
            this.checkNull.ValueChecked = "1";
            this.checkNull.ValueGrayed = "1";
            this.checkNull.ValueUnchecked = "0";
            // 
            // ColNo
            // 
            this.ColNo.Caption = "字段序号";
            this.ColNo.FieldName = "字段序号";
            this.ColNo.Name = "ColNo";
            this.ColNo.Visible = true;
            this.ColNo.VisibleIndex = 5;
            // 
            // gridColumn2
            // 
            this.gridColumn2.Caption = "字段名";
            this.gridColumn2.FieldName = "字段名";
            this.gridColumn2.Name = "gridColumn2";
            this.gridColumn2.Visible = true;
            this.gridColumn2.VisibleIndex = 6;
            // 
            // gridColumn4
            // 
            this.gridColumn4.Caption = "主键";
            this.gridColumn4.FieldName = "主键";
            this.gridColumn4.Name = "gridColumn4";
            this.gridColumn4.Visible = true;
            this.gridColumn4.VisibleIndex = 8;
            // 
            // gridColumn5
            // 
            this.gridColumn5.Caption = "类型";
            this.gridColumn5.FieldName = "类型";
            this.gridColumn5.Name = "gridColumn5";
            this.gridColumn5.Visible = true;
            this.gridColumn5.VisibleIndex = 9;
            // 
            // gridColumn7
            // 
            this.gridColumn7.Caption = "长度";
            this.gridColumn7.FieldName = "长度";
            this.gridColumn7.Name = "gridColumn7";
            this.gridColumn7.Visible = true;
            this.gridColumn7.VisibleIndex = 10;
            this.gridColumn7.Width = 57;
            // 
            // gridColumn1
            // 
            this.gridColumn1.Caption = "小数位";
            this.gridColumn1.FieldName = "小数位";
            this.gridColumn1.Name = "gridColumn1";
            this.gridColumn1.Visible = true;
            this.gridColumn1.VisibleIndex = 11;
            // 
            // gridColumn8
            // 
            this.gridColumn8.Caption = "允许空";
            this.gridColumn8.FieldName = "允许空";
            this.gridColumn8.Name = "gridColumn8";
            this.gridColumn8.Visible = true;
            this.gridColumn8.VisibleIndex = 12;
            // 
            // gridColumn9
            // 
            this.gridColumn9.Caption = "默认值";
            this.gridColumn9.FieldName = "默认值";
            this.gridColumn9.Name = "gridColumn9";
            this.gridColumn9.Visible = true;
            this.gridColumn9.VisibleIndex = 13;
            // 
            // gridColumn10
            // 
            this.gridColumn10.Caption = "字段说明";
            this.gridColumn10.FieldName = "字段说明";
            this.gridColumn10.Name = "gridColumn10";
            this.gridColumn10.Visible = true;
            this.gridColumn10.VisibleIndex = 7;
            // 
            // gridColumn3
            // 
            this.gridColumn3.Caption = "标识";
            this.gridColumn3.FieldName = "标识";
            this.gridColumn3.Name = "gridColumn3";
            this.gridColumn3.Visible = true;
            this.gridColumn3.VisibleIndex = 14;
            // 
            // gridColumn6
            // 
            this.gridColumn6.Caption = "占用字节数";
            this.gridColumn6.FieldName = "占用字节数";
            this.gridColumn6.Name = "gridColumn6";
            this.gridColumn6.Visible = true;
            this.gridColumn6.VisibleIndex = 15;
            // 
            // cmbColumnType
            // 
            this.cmbColumnType.AutoHeight = false;
            this.cmbColumnType.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cmbColumnType.Name = "cmbColumnType";
            // 
            // cmbSearchType
            // 
            this.cmbSearchType.AutoHeight = false;
            this.cmbSearchType.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cmbSearchType.Items.AddRange(new object[] {
            "不查询",
            "Equal",
            "LIKE",
            "AREA"});
            this.cmbSearchType.Name = "cmbSearchType";
            this.cmbSearchType.NullText = "  ";
            // 
            // gridView2
            // 
            this.gridView2.GridControl = this.gridControl1;
            this.gridView2.Name = "gridView2";
            // 
            // tabSchema
            // 
            this.tabSchema.Controls.Add(this.txtSchema);
            this.tabSchema.Name = "tabSchema";
            this.tabSchema.Size = new System.Drawing.Size(1019, 634);
            this.tabSchema.Text = "Schema";
            // 
            // txtSchema
            // 
            this.txtSchema.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtSchema.Location = new System.Drawing.Point(0, 0);
            this.txtSchema.Name = "txtSchema";
            this.txtSchema.ShowEOLMarkers = true;
            this.txtSchema.ShowSpaces = true;
            this.txtSchema.ShowTabs = true;
            this.txtSchema.ShowVRuler = true;
            this.txtSchema.Size = new System.Drawing.Size(1019, 634);
            this.txtSchema.TabIndex = 0;
            // 
            // tabData
            // 
            this.tabData.Controls.Add(this.txtData);
            this.tabData.Name = "tabData";
            this.tabData.Size = new System.Drawing.Size(1019, 634);
            this.tabData.Text = "Data";
            // 
            // txtData
            // 
            this.txtData.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtData.Location = new System.Drawing.Point(0, 0);
            this.txtData.Name = "txtData";
            this.txtData.ShowEOLMarkers = true;
            this.txtData.ShowSpaces = true;
            this.txtData.ShowTabs = true;
            this.txtData.ShowVRuler = true;
            this.txtData.Size = new System.Drawing.Size(1019, 634);
            this.txtData.TabIndex = 1;
            // 
            // tabManager
            // 
            this.tabManager.Controls.Add(this.txtManager);
            this.tabManager.Name = "tabManager";
            this.tabManager.Size = new System.Drawing.Size(1019, 634);
            this.tabManager.Text = "Manager";
            // 
            // txtManager
            // 
            this.txtManager.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtManager.Location = new System.Drawing.Point(0, 0);
            this.txtManager.Name = "txtManager";
            this.txtManager.ShowEOLMarkers = true;
            this.txtManager.ShowSpaces = true;
            this.txtManager.ShowTabs = true;
            this.txtManager.ShowVRuler = true;
            this.txtManager.Size = new System.Drawing.Size(1019, 634);
            this.txtManager.TabIndex = 1;
            // 
            // tabSearchHtml
            // 
            this.tabSearchHtml.Controls.Add(this.txtSearchHtml);
            this.tabSearchHtml.Name = "tabSearchHtml";
            this.tabSearchHtml.Size = new System.Drawing.Size(1019, 634);
            this.tabSearchHtml.Text = "SearchHtml";
            // 
            // txtSearchHtml
            // 
            this.txtSearchHtml.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtSearchHtml.Location = new System.Drawing.Point(0, 0);
            this.txtSearchHtml.Name = "txtSearchHtml";
            this.txtSearchHtml.ShowEOLMarkers = true;
            this.txtSearchHtml.ShowSpaces = true;
            this.txtSearchHtml.ShowTabs = true;
            this.txtSearchHtml.ShowVRuler = true;
            this.txtSearchHtml.Size = new System.Drawing.Size(1019, 634);
            this.txtSearchHtml.TabIndex = 1;
            // 
            // tabSearchCS
            // 
            this.tabSearchCS.Controls.Add(this.txtSearchCS);
            this.tabSearchCS.Name = "tabSearchCS";
            this.tabSearchCS.Size = new System.Drawing.Size(1019, 634);
            this.tabSearchCS.Text = "SearchCS";
            // 
            // txtSearchCS
            // 
            this.txtSearchCS.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtSearchCS.Location = new System.Drawing.Point(0, 0);
            this.txtSearchCS.Name = "txtSearchCS";
            this.txtSearchCS.ShowEOLMarkers = true;
            this.txtSearchCS.ShowSpaces = true;
            this.txtSearchCS.ShowTabs = true;
            this.txtSearchCS.ShowVRuler = true;
            this.txtSearchCS.Size = new System.Drawing.Size(1019, 634);
            this.txtSearchCS.TabIndex = 1;
            // 
            // tabEditHtml
            // 
            this.tabEditHtml.Controls.Add(this.txtEditHtml);
            this.tabEditHtml.Name = "tabEditHtml";
            this.tabEditHtml.Size = new System.Drawing.Size(1019, 634);
            this.tabEditHtml.Text = "EditHtml";
            // 
            // txtEditHtml
            // 
            this.txtEditHtml.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtEditHtml.Location = new System.Drawing.Point(0, 0);
            this.txtEditHtml.Name = "txtEditHtml";
            this.txtEditHtml.ShowEOLMarkers = true;
            this.txtEditHtml.ShowSpaces = true;
            this.txtEditHtml.ShowTabs = true;
            this.txtEditHtml.ShowVRuler = true;
            this.txtEditHtml.Size = new System.Drawing.Size(1019, 634);
            this.txtEditHtml.TabIndex = 1;
            // 
            // tabEditCS
            // 
            this.tabEditCS.Controls.Add(this.txtEditCS);
            this.tabEditCS.Name = "tabEditCS";
            this.tabEditCS.Size = new System.Drawing.Size(1019, 634);
            this.tabEditCS.Text = "EditCS";
            // 
            // txtEditCS
            // 
            this.txtEditCS.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtEditCS.Location = new System.Drawing.Point(0, 0);
            this.txtEditCS.Name = "txtEditCS";
            this.txtEditCS.ShowEOLMarkers = true;
            this.txtEditCS.ShowSpaces = true;
            this.txtEditCS.ShowTabs = true;
            this.txtEditCS.ShowVRuler = true;
            this.txtEditCS.Size = new System.Drawing.Size(1019, 634);
            this.txtEditCS.TabIndex = 1;
            // 
            // frmCodeCreator
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1028, 748);
            this.Controls.Add(this.xtraTabControl1);
            this.Controls.Add(this.panelControl2);
            this.Controls.Add(this.panelControl1);
            this.Name = "frmCodeCreator";
            this.Text = "代码生成";
            this.Load += new System.EventHandler(this.frmCodeCreator_Load);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            this.panelControl1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtClassName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl2)).EndInit();
            this.panelControl2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).EndInit();
            this.xtraTabControl1.ResumeLayout(false);
            this.tabSet.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lookupType)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lookupSearchType)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkShow)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkNull)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbColumnType)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbSearchType)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView2)).EndInit();
            this.tabSchema.ResumeLayout(false);
            this.tabData.ResumeLayout(false);
            this.tabManager.ResumeLayout(false);
            this.tabSearchHtml.ResumeLayout(false);
            this.tabSearchCS.ResumeLayout(false);
            this.tabEditHtml.ResumeLayout(false);
            this.tabEditCS.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit lookupType;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit lookupSearchType;
        private DevExpress.XtraEditors.PanelControl panelControl1;
        private DevExpress.XtraEditors.TextEdit txtClassName;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.PanelControl panelControl2;
        private DevExpress.XtraTab.XtraTabControl xtraTabControl1;
        private DevExpress.XtraTab.XtraTabPage tabSet;
        private DevExpress.XtraGrid.GridControl gridControl1;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private DevExpress.XtraGrid.Columns.GridColumn 类型;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox cmbColumnType;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView2;
        private DevExpress.XtraTab.XtraTabPage tabSchema;
        private DevExpress.XtraEditors.SimpleButton btnSelect;
        private DevExpress.XtraGrid.Columns.GridColumn 查询类型;
        private DevExpress.XtraGrid.Columns.GridColumn 查询显示列;
        private DevExpress.XtraGrid.Columns.GridColumn 编辑页面;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox cmbSearchType;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit checkShow;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit checkEdit;
        private DevExpress.XtraGrid.Columns.GridColumn 是否必填;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit checkNull;
        private DevExpress.XtraTab.XtraTabPage tabData;
        private DevExpress.XtraTab.XtraTabPage tabManager;
        private DevExpress.XtraTab.XtraTabPage tabSearchHtml;
        private DevExpress.XtraTab.XtraTabPage tabSearchCS;
        private DevExpress.XtraTab.XtraTabPage tabEditHtml;
        private DevExpress.XtraTab.XtraTabPage tabEditCS;
        private DevExpress.XtraEditors.SimpleButton btnCreate;
        private ICSharpCode.TextEditor.TextEditorControl txtSchema;
        private ICSharpCode.TextEditor.TextEditorControl txtData;
        private ICSharpCode.TextEditor.TextEditorControl txtManager;
        private ICSharpCode.TextEditor.TextEditorControl txtSearchHtml;
        private ICSharpCode.TextEditor.TextEditorControl txtSearchCS;
        private ICSharpCode.TextEditor.TextEditorControl txtEditHtml;
        private ICSharpCode.TextEditor.TextEditorControl txtEditCS;
        private DevExpress.XtraGrid.Columns.GridColumn ColNo;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn2;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn3;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn4;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn5;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn6;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn7;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn1;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn8;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn9;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn10;
    }
}
