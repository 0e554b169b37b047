/*
 * Loads one table's column list from the database, merges in any per-column settings saved
 * earlier, and lets the user edit them in a grid before generating code. The DataTable bound to
 * gridControl1 is the shared state: BindTable fills it on Load, AutoDBType rewrites its setting
 * columns, and every Create method hands that same table to a generator. The form keeps TableName
 * and TableId from its constructor and uses them for the database query, the saved settings, the
 * file names and the title. The create button saves the settings, runs the seven generators in a
 * fixed order, then reads the generated files back into the editor tabs through ShowCode.
 */
using System;
using System.Text;
using System.Windows.Forms;
using WinAutoCode.BULayer.Data;
using WinAutoCode.BULayer;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraEditors.Repository;
using System.IO;
using DevExpress.Data.Filtering;
using System.Data;
using ICSharpCode.TextEditor;
using ICSharpCode.TextEditor.Document;
using System.Xml;
using MinoDex.SubstrateLayer.DALayer;

namespace WinAutoCode
{
    public partial class frmCodeCreator : DevExpress.XtraEditors.XtraForm
    {
        private string TableName = string.Empty;
        private string TableId = string.Empty;
        /// <summary>
        /// paramId is used only as TableId for the column query in BindTable. paramTableName keys
        /// the saved settings, names the generated files when the class-name box is empty, and is
        /// added to the window title.
        /// </summary>
        public frmCodeCreator(string paramTableName, string paramId)
        {
            InitializeComponent();
            TableName = paramTableName;
            this.Text = this.Text + "--" + TableName;
            TableId = paramId;
        }
        /// <summary>
        /// Turns off the whitespace, EOL and ruler markers that the designer switches on for every
        /// editor, shows line numbers, and picks a highlighting mode by name ("C#" or "HTML").
        /// </summary>
        public static void InitEditor(ICSharpCode.TextEditor.TextEditorControl txtEditor,string Type)
        {
            txtEditor.Encoding = Encoding.Default;
            txtEditor.ShowInvalidLines = false;
            txtEditor.ShowLineNumbers = true;
            txtEditor.ShowSpaces = false;
            txtEditor.ShowTabs = false;
            txtEditor.ShowVRuler = false;
            txtEditor.ShowEOLMarkers = false;
            txtEditor.ShowHRuler = false;
            txtEditor.IsIconBarVisible = false;
            txtEditor.SetHighlighting(Type);
        }
        public void InitEditor()
        {
            InitEditor(this.txtSchema, "C#");
            InitEditor(this.txtData, "C#");
            InitEditor(this.txtManager, "C#");
            InitEditor(this.txtSearchHtml, "HTML");
            InitEditor(this.txtSearchCS, "C#");
            InitEditor(this.txtEditHtml, "HTML");
            InitEditor(this.txtEditCS, "C#");
        }
        /// <summary>
        /// Fills the role lookup used by the DBType grid column. The grid stores Value and shows
        /// Text, so the Value strings must match what AutoDBType writes (for example "CreateDate")
        /// for those cells to show a label. The first row has an empty value so that a column can
        /// have no role, which is the default AddDefault writes.
        /// </summary>
        private void getColumnType()
        {
            DataTable aDataTable = null;
            if (aDataTable == null)
            {
                aDataTable = new DataTable();
                aDataTable.Columns.Add("Text");
                aDataTable.Columns.Add("Value");
                DataRow aDataRow = aDataTable.NewRow();
                aDataRow["Text"] = "";
                aDataRow["Value"] = "";
                aDataTable.Rows.Add(aDataRow);
                aDataRow = aDataTable.NewRow();
                aDataRow["Text"] = "普通列";
                aDataRow["Value"] = "CommonField";
                aDataTable.Rows.Add(aDataRow);
                aDataRow = aDataTable.NewRow();
                aDataRow["Text"] = "主键";
                aDataRow["Value"] = "PrimaryKey";
                aDataTable.Rows.Add(aDataRow);
                aDataRow = aDataTable.NewRow();
                aDataRow["Text"] = "有效";
                aDataRow["Value"] = "Enabled";
                aDataTable.Rows.Add(aDataRow);
                aDataRow = aDataTable.NewRow();
                aDataRow["Text"] = "创建人";
                aDataRow["Value"] = "CreateStaff";
                aDataTable.Rows.Add(aDataRow);
                aDataRow = aDataTable.NewRow();
                aDataRow["Text"] = "创建时间";
                aDataRow["Value"] = "CreateDate";
                aDataTable.Rows.Add(aDataRow);
                aDataRow = aDataTable.NewRow();
                aDataRow["Text"] = "修改人";
                aDataRow["Value"] = "ModifyStaff";
                aDataTable.Rows.Add(aDataRow);
                aDataRow = aDataTable.NewRow();
                aDataRow["Text"] = "修改时间";
                aDataRow["Value"] = "ModifyDate";
                aDataTable.Rows.Add(aDataRow);
            }
            this.lookupType.DataSource = aDataTable;
            this.lookupType.DisplayMember = "Text";
            this.lookupType.ValueMember = "Value";
        }
        /// <summary>
        /// Fills the lookup for the SearchType column. The "不查询" entry has the empty value, so rows
        /// that AddDefault left with SearchType "" show that label.
        /// </summary>
        private void getSearchType()
        {
            DataTable aDataTable = null;
            if (aDataTable == null)
            {
                aDataTable = new DataTable();
                aDataTable.Columns.Add("Text");
                aDataTable.Columns.Add("Value");
                DataRow aDataRow = aDataTable.NewRow();
                aDataRow["Text"] = "不查询";
                aDataRow["Value"] = "";
                aDataTable.Rows.Add(aDataRow);
                aDataRow = aDataTable.NewRow();
                aDataRow["Text"] = "EQUAL";
                aDataRow["Value"] = "EQUAL";
                aDataTable.Rows.Add(aDataRow);
                aDataRow = aDataTable.NewRow();
                aDataRow["Text"] = "LIKE";
                aDataRow["Value"] = "LIKE";
                aDataTable.Rows.Add(aDataRow);
                aDataRow = aDataTable.NewRow();
                aDataRow["Text"] = "AREA";
                aDataRow["Value"] = "AREA";
                aDataTable.Rows.Add(aDataRow);
            }
            this.lookupSearchType.DataSource = aDataTable;
            this.lookupSearchType.DisplayMember = "Text";
            this.lookupSearchType.ValueMember = "Value";
        }
        private void BindTable()
        {
            this.getColumnType();
            this.getSearchType();
            BaseDBCon aBaseDBCon = new BaseDBCon(BUDBCenter.getConnectString(Glob.getDBEntity()));
            aBaseDBCon.Open();
            DataSet myDs;
            try
            {
                myDs = BUDBCenter.GetColumns(aBaseDBCon, Glob.getDBEntity(), TableId);
            }
            finally
            {
                aBaseDBCon.Close();
            }
            gridControl1.DataSource = AddDefault(myDs).Tables[0];
        }
        /// <summary>
        /// Adds five string setting columns to the first table from the database. Each row is then
        /// matched by "字段名" against the saved settings for this table and solution. A match copies
        /// the saved values, and only the first match is used. Rows with no match, or every row
        /// when nothing was saved, get "" for DBType and SearchType and "0" for the three flags.
        /// </summary>
        private DataSet AddDefault(DataSet myDs)
        {
            myDs.Tables[0].Columns.Add(new DataColumn("IsNull"));
            myDs.Tables[0].Columns.Add(new DataColumn("DBType"));
            myDs.Tables[0].Columns.Add(new DataColumn("SearchType"));
            myDs.Tables[0].Columns.Add(new DataColumn("IsShow"));
            myDs.Tables[0].Columns.Add(new DataColumn("IsEdit"));
            TableSetConfig aTableSetConfig = new TableSetConfig();
            DataTable aDataTable= aTableSetConfig.getConfig(TableName, Glob.Solution);
            for (int i = 0; i < myDs.Tables[0].Rows.Count; i++)
            {
                if (aDataTable.Rows.Count > 0)
                {
                    // Single quotes are doubled so the filter expression stays valid. A field
                    // named O'Name becomes the filter 字段名='O''Name'.
                    DataRow[] myRows = aDataTable.Select("字段名='" + myDs.Tables[0].Rows[i]["字段名"].ToString().Replace("'", "''") + "'");
                    if (myRows.Length > 0)
                    {
                        myDs.Tables[0].Rows[i]["DBType"] = myRows[0]["DBType"].ToString();
                        myDs.Tables[0].Rows[i]["SearchType"] = myRows[0]["SearchType"].ToString();
                        myDs.Tables[0].Rows[i]["IsShow"] = myRows[0]["IsShow"].ToString();
                        myDs.Tables[0].Rows[i]["IsEdit"] = myRows[0]["IsEdit"].ToString();
                        myDs.Tables[0].Rows[i]["IsNull"] = myRows[0]["IsNull"].ToString();
                    }
                    else
                    {
                        myDs.Tables[0].Rows[i]["DBType"] = "";
                        myDs.Tables[0].Rows[i]["SearchType"] = "";
                        myDs.Tables[0].Rows[i]["IsShow"] = "0";
                        myDs.Tables[0].Rows[i]["IsEdit"] = "0";
                        myDs.Tables[0].Rows[i]["IsNull"] = "0";
                    }
                }
                else
                {
                    myDs.Tables[0].Rows[i]["DBType"] = "";
                    myDs.Tables[0].Rows[i]["SearchType"] = "";
                    myDs.Tables[0].Rows[i]["IsShow"] = "0";
                    myDs.Tables[0].Rows[i]["IsEdit"] = "0";
                    myDs.Tables[0].Rows[i]["IsNull"] = "0";
                }
            }
            return myDs;
        }
        /// <summary>
        /// The editors are set up before any text goes into them. The class-name box is filled
        /// after binding, so a failure in BindTable leaves it empty.
        /// </summary>
        private void frmCodeCreator_Load(object sender, EventArgs e)
        {
            this.InitEditor();
            BindTable();
            this.txtClassName.Text = Glob.Solution.getClassName(TableName);
        }
        /// <summary>
        /// Loads Schema.config from the application base directory and passes its root "ACG" node
        /// to the generator. Errors here are shown in a message box and swallowed, so btnCreate
        /// goes on to the other generators even when schema generation fails.
        /// </summary>
        private void CreateSchema()
        {
            try
            {
                DataTable myDt = (DataTable)this.gridControl1.DataSource;
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.Load(AppDomain.CurrentDomain.BaseDirectory + "Schema.config");
                XmlNode node = xmlDoc.SelectSingleNode("ACG");
                BUACGT aBUACGT = new BUACGT(myDt, node, TableName, this.txtClassName.Text, Glob.Solution);
                aBUACGT.Generator();
            }
            catch (Exception aException)
            {
                MessageBox.Show(aException.Message + "\r\n Source:" + aException.Source + "\r\n StackTrace:" + aException.StackTrace);
            }
        }
        /// <summary>
        /// Like the other Create methods below, this casts the grid's DataSource to DataTable and
        /// depends on BindTable having bound one. Its exceptions are not caught here. They reach
        /// btnCreate's handler and skip every later step, ShowCode included.
        /// </summary>
        private void CreateData()
        {
            DataTable myDt = (DataTable)this.gridControl1.DataSource;
            CreateDataClass aCreateDataClass = new CreateDataClass(myDt, TableName, this.txtClassName.Text, Glob.Solution);
            aCreateDataClass.Create();
        }
        private void CreateManager()
        {
            DataTable myDt = (DataTable)this.gridControl1.DataSource;
            CreateManagerClass aCreateManagerClass = new CreateManagerClass(TableName, this.txtClassName.Text, myDt, Glob.Solution);
            aCreateManagerClass.Create();
        }
        public void CreateEditCS()
        {
            DataTable myDt = (DataTable)this.gridControl1.DataSource;
            UICodeCreater aUICodeCreater = new UICodeCreater(myDt, TableName, this.txtClassName.Text, Glob.Solution);
            aUICodeCreater.Create();
        }
        public void CreateEditHtml()
        {
            DataTable myDt = (DataTable)this.gridControl1.DataSource;
            UIHTMLCreater aUIHTMLCreater = new UIHTMLCreater(myDt, TableName, this.txtClassName.Text, Glob.Solution);
            aUIHTMLCreater.Create();
        }
        public void CreateSearchCS()
        {
            DataTable myDt = (DataTable)this.gridControl1.DataSource;
            UISearchCreater aUISearchCreater = new UISearchCreater(myDt, TableName, this.txtClassName.Text, Glob.Solution);
            aUISearchCreater.Create();
        }
        public void CreateSearchHTML()
        {
            DataTable myDt = (DataTable)this.gridControl1.DataSource;
            UISearchHTMLCreater aUISearchHTMLCreater = new UISearchHTMLCreater(myDt, TableName, this.txtClassName.Text, Glob.Solution);
            aUISearchHTMLCreater.Create();
        }
        /// <summary>
        /// Reads each generated file back into its tab. Failed reads show a message per file and
        /// leave that tab empty.
        /// </summary>
        public void ShowCode()
        {
            string BUDirectory = Glob.Solution.getBUDir(this.txtClassName.Text);
            string UIDirectory = Glob.Solution.getUIDir(this.txtClassName.Text);
            string aClassName = this.txtClassName.Text;
            string aBasePath = Glob.Solution.SaveDir;
            // Paths are built by plain concatenation, so SaveDir and the directory from getBUDir
            // must end with a separator. For example, "C:\Out\" + "BULayer\Order\" + "Order" +
            // SchemaClassName + ".cs".
            // Without a class name the Schema, Data and Manager files are named after the table.
            string aFileName = aClassName.Length > 0 ? aClassName : TableName;
            this.txtSchema.Text = getCode(aBasePath + BUDirectory + aFileName + Glob.Solution.SchemaClassName + ".cs");
            this.txtData.Text = getCode(aBasePath + BUDirectory + aFileName + Glob.Solution.DataClassName + ".cs");
            this.txtManager.Text = getCode(aBasePath + BUDirectory + aFileName + Glob.Solution.ManagerClassName + ".cs");
            // The UI file names use the class-name text as it stands, with no fallback to the
            // table name.
            this.txtEditCS.Text= getCode(aBasePath + UIDirectory +"UI"+ aClassName + Glob.Solution.EditClassName + ".aspx.cs");
            this.txtEditHtml.Text= getCode(aBasePath + UIDirectory + "UI" + aClassName + Glob.Solution.EditClassName + ".aspx");
            this.txtSearchCS.Text = getCode(aBasePath + UIDirectory + "UI" + aClassName + Glob.Solution.SearchClassName + ".aspx.cs");
            this.txtSearchHtml.Text = getCode(aBasePath + UIDirectory + "UI" + aClassName + Glob.Solution.SearchClassName + ".aspx");
        }
        /// <summary>
        /// Rebuilds the file line by line, so any line ending becomes "\r\n" and a final one is
        /// always added. A file holding "a\nb" comes back as "a\r\nb\r\n". If opening fails, for
        /// example when the file is missing, the result is empty. A failure partway through returns
        /// the lines read so far.
        /// </summary>
        private string getCode(string path)
        {
            StreamReader objreader = null;
            string myCode = string.Empty;
            try
            {
                objreader = new StreamReader(path);
                string sLine = "";                
                while (sLine != null)
                {
                    sLine = objreader.ReadLine();
                    if (sLine != null)
                    {
                        myCode += sLine + "\r\n";
                    }
                }
            }
            catch (Exception)
            {
                MessageBox.Show("读取文件出错");
            }
            finally
            {
                if (objreader != null)
                {
                    objreader.Close();
                }
            }
            return myCode;
        }
        /// <summary>
        /// Marks every row editable and shown, then assigns roles by case-insensitive substring
        /// tests on the field name. Rows that match no rule keep whatever DBType they had before,
        /// and IsNull is never changed.
        /// </summary>
        private void AutoDBType()
        {
            DataTable aTable = (DataTable)gridControl1.DataSource;
            for (int row = 0; row < aTable.Rows.Count; row++)
            {
                aTable.Rows[row]["IsEdit"] = "1";
                aTable.Rows[row]["IsShow"] = "1";
                string columnName = aTable.Rows[row]["字段名"].ToString();
                // Within the CREATE branch the STAFF test runs after the DATE test, so a name
                // containing both, such as CreateStaffDate, ends up as CreateStaff. A name with
                // CREATE but neither word keeps its old DBType and is still hidden.
                if (columnName.ToUpper().IndexOf("CREATE") > -1)
                {
                    if (columnName.ToUpper().IndexOf("DATE") > -1)
                    {
                        aTable.Rows[row]["DBType"] = "CreateDate";
                    }
                    if (columnName.ToUpper().IndexOf("STAFF") > -1)
                    {
                        aTable.Rows[row]["DBType"] = "CreateStaff";
                    }
                    aTable.Rows[row]["IsEdit"] = "0";
                    aTable.Rows[row]["IsShow"] = "0";
                }
                else if (columnName.ToUpper().IndexOf("MODIFY") > -1 || columnName.ToUpper().IndexOf("MODIFL") > -1)
                {
                    if (columnName.ToUpper().IndexOf("DATE") > -1)
                    {
                        aTable.Rows[row]["DBType"] = "ModifyDate";
                    }
                    if (columnName.ToUpper().IndexOf("STAFF") > -1)
                    {
                        aTable.Rows[row]["DBType"] = "ModifyStaff";
                    }
                    aTable.Rows[row]["IsEdit"] = "0";
                    aTable.Rows[row]["IsShow"] = "0";
                }
                else if (columnName.ToUpper().IndexOf("ENABLE") > -1)
                {
                    aTable.Rows[row]["DBType"] = "Enabled";
                    aTable.Rows[row]["IsEdit"] = "0";
                    aTable.Rows[row]["IsShow"] = "0";
                }
                // The primary-key rules run after the name rules and override them. A row whose
                // "主键" cell holds the check mark, or whose name is exactly ID in any case, becomes
                // PrimaryKey and is hidden from both pages.
                if (aTable.Rows[row]["主键"].ToString() == "√")
                {
                    aTable.Rows[row]["DBType"] = "PrimaryKey";
                    aTable.Rows[row]["IsEdit"] = "0";
                    aTable.Rows[row]["IsShow"] = "0";
                }
                else if (columnName.ToUpper() == "ID")
                {
                    aTable.Rows[row]["DBType"] = "PrimaryKey";
                    aTable.Rows[row]["IsShow"] = "0";
                    aTable.Rows[row]["IsEdit"] = "0";
                }
            }
        }
        private void btnSelect_Click(object sender, EventArgs e)
        {
            this.AutoDBType();
        }
        /// <summary>
        /// The grid settings are saved first, so the user's choices are kept even if a later
        /// generator throws. The generators run in a fixed order, and ShowCode then reads the files
        /// they wrote. Any exception outside CreateSchema stops the remaining steps and is reported
        /// in a message box.
        /// </summary>
        private void btnCreate_Click(object sender, EventArgs e)
        {
            try
            {
                TableSetConfig aTableSetConfig = new TableSetConfig();
                DataTable aDataTable = (DataTable)gridControl1.DataSource;
                aTableSetConfig.SaveConfig(aDataTable,Glob.Solution, TableName);
                this.CreateSchema();
                this.CreateData();
                this.CreateManager();
                this.CreateEditCS();
                this.CreateEditHtml();
                this.CreateSearchCS();
                this.CreateSearchHTML();
                this.ShowCode();
                // Index 1 is the Schema tab, the second page added to the tab control.
                xtraTabControl1.SelectedTabPageIndex = 1;
            }
            catch (Exception aException)
            {
                MessageBox.Show(aException.Message + "\r\n Source:" + aException.Source + "\r\n StackTrace:" + aException.StackTrace);
            }
        }
    }
}
