/*
 * Hosts the main window of the code tool: a ribbon, a status bar and auto-hide dock panels holding
 * database object trees, with the other tools opened as MDI children. Picking a solution from the
 * menu that LoadSolution builds replaces Glob.Solution, and many handlers then require a non-empty
 * Glob.Solution.ID and ask Glob.getDBEntity for the database to work on. Tree reloads, column
 * binding and search rebuilds are posted with BeginInvoke, so they run from the message loop after
 * the triggering handler returns. One context menu serves all the trees: its Opening handler
 * stores the source tree in CurrentTree and hides items by node type, and the click handlers read
 * the TreeNodeTag of the focused node. Child windows are kept single either by Name in ShowForm or
 * by exact type and caption in FindWindow.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.LookAndFeel;
using DevExpress.Skins;
using System.Data;
using MinoDex.SubstrateLayer.DALayer;
using MinoDex.SubstrateLayer.BULayer;
using WinAutoCode.BULayer;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using Microsoft.SqlServer.Management.Common;
using Microsoft.SqlServer.Management.Smo;
using System.Reflection;
using DevExpress.XtraEditors.Controls;

namespace WinAutoCode
{
    /// <summary>
    /// Ribbon MDI host. Its dock panels hold trees of tables, functions, procedures and views for
    /// the solution in Glob.Solution, plus a search tree, and child tools open as tabbed MDI
    /// windows.
    /// </summary>
    public class frmMain : DevExpress.XtraBars.Ribbon.RibbonForm
    {
        /// <summary>
        /// The single structure window, reused for every table selected.
        /// </summary>
        public WebExplorer SchemaExplorer;
        /// <summary>
        /// The tree the context menu was last opened on.
        /// </summary>
        DevExpress.XtraTreeList.TreeList CurrentTree;
        /// <summary>
        /// Holds the non-control components created with it, such as the image list, look-and-feel,
        /// tabbed MDI manager, image collections, application menu, dock manager and context menu;
        /// Dispose releases them.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ImageList imageList1;
        private DevExpress.LookAndFeel.DefaultLookAndFeel defaultLookAndFeel1;
        /// <summary>
        /// Given this form as MdiParent in InitializeComponent, so MDI children appear as tabs
        /// instead of floating windows.
        /// </summary>
        private DevExpress.XtraTabbedMdi.XtraTabbedMdiManager xtraTabbedMdiManager1;
        private DevExpress.Utils.ImageCollection imageCollection1;
        private DevExpress.XtraBars.Ribbon.RibbonControl ribbonControl1;
        private DevExpress.XtraBars.Ribbon.RibbonPage ribbonPage1;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup1;
        private DevExpress.XtraBars.BarButtonItem barButtonItem4;
        private DevExpress.XtraBars.BarButtonGroup barButtonGroup1;
        private DevExpress.XtraBars.Ribbon.RibbonStatusBar ribbonStatusBar1;
        private DevExpress.XtraBars.BarStaticItem barStaticItem1;
        private DevExpress.XtraEditors.Repository.RepositoryItemHyperLinkEdit repositoryItemHyperLinkEdit1;
        private DevExpress.XtraBars.BarEditItem barEditItem2;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit repositoryItemTextEdit1;
        private DevExpress.XtraBars.BarEditItem barEditItem3;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit repositoryItemTextEdit2;
        private DevExpress.XtraBars.BarEditItem barEditItem4;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit repositoryItemTextEdit3;
        private DevExpress.XtraBars.BarEditItem barEditItem5;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit repositoryItemTextEdit4;
        private DevExpress.XtraBars.BarEditItem barEditItem6;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit repositoryItemTextEdit5;
        private DevExpress.XtraBars.BarEditItem barEditItem7;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit repositoryItemTextEdit6;
        private DevExpress.XtraBars.BarButtonItem barButtonItem1;
        private DevExpress.XtraBars.BarButtonItem barButtonItem2;
        private DevExpress.XtraBars.BarButtonItem barButtonItem3;
        private DevExpress.XtraBars.BarButtonItem barButtonItem5;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup3;
        /// <summary>
        /// Skin gallery with two groups built in InitializeComponent; InitSkinGallery fills index 0
        /// with the main skins and index 1 with names containing "Office".
        /// </summary>
        private DevExpress.XtraBars.RibbonGalleryBarItem rgbiSkins;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup4;
        private DevExpress.XtraBars.BarButtonItem barButtonItem6;
        private DevExpress.XtraBars.BarButtonItem barButtonItem7;
        private DevExpress.XtraBars.BarEditItem barEditItem8;
        private DevExpress.XtraBars.BarEditItem barEditItem9;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit repositoryItemButtonEdit1;
        private DevExpress.XtraBars.BarButtonItem btnEnCryption;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit repositoryItemButtonEdit2;
        /// <summary>
        /// Table tree panel; it starts auto-hidden and is switched to Visible when a solution is
        /// opened.
        /// </summary>
        private DevExpress.XtraBars.Docking.DockPanel dockpanelSchema;
        private DevExpress.XtraBars.Docking.ControlContainer dockPanel1_Container;
        private DevExpress.XtraBars.Docking.DockManager dockManager1;
        private DevExpress.XtraBars.BarButtonItem barButtonItem8;
        /// <summary>
        /// Open-solution menu. Its first two links are fixed designer items, and LoadSolution
        /// appends one button per stored solution after them.
        /// </summary>
        private DevExpress.XtraBars.BarSubItem menuSolution;
        private DevExpress.XtraBars.BarButtonItem btnNewSolution;
        private DevExpress.XtraBars.Docking.DockPanel dockPanel2;
        private DevExpress.XtraBars.Docking.ControlContainer dockPanel2_Container;
        private DevExpress.XtraNavBar.NavBarControl navBarControl1;
        private DevExpress.Utils.ImageCollection imageCollection2;
        /// <summary>
        /// Attached to treeList1, treeSearch, treeFunction, treeView and treeSP, so SourceControl
        /// tells the handlers which tree was right-clicked.
        /// </summary>
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem menuSearch;
        private System.Windows.Forms.ToolStripMenuItem 修改表结构ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 生成代码ToolStripMenuItem;
        private DevExpress.XtraBars.BarButtonItem btnSearch;
        private DevExpress.XtraBars.BarButtonItem btnNewTable;
        private DevExpress.XtraBars.BarButtonItem btnQCode;
        private DevExpress.XtraBars.BarStaticItem barStaticItem2;
        /// <summary>
        /// Status bar caption that shows the name of the open solution once myItem_ItemClick
        /// succeeds.
        /// </summary>
        private DevExpress.XtraBars.BarStaticItem txtSolution;
        private DevExpress.XtraBars.BarListItem barListItem1;
        private DevExpress.XtraBars.BarButtonItem barButtonItem9;
        /// <summary>
        /// Table tree. Its first root node's direct children are the nodes SearchTable scans.
        /// </summary>
        private DevExpress.XtraTreeList.TreeList treeList1;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn1;
        private DevExpress.XtraBars.BarButtonItem btnCurrentSolution;
        private DevExpress.XtraBars.BarButtonItem btnRefresh;
        private DevExpress.XtraBars.BarButtonItem btnIE;
        private DevExpress.XtraBars.BarButtonItem btnHide;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup2;
        private DevExpress.XtraBars.Ribbon.ApplicationMenu applicationMenu1;
        private DevExpress.XtraBars.BarButtonItem barButtonItem10;
        private DevExpress.XtraBars.BarButtonItem btnRss;
        private System.Windows.Forms.ToolStripMenuItem btnDelete;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn2;
        /// <summary>
        /// Holds copies of the nodes that SearchTable matches; it is cleared on each search.
        /// </summary>
        private DevExpress.XtraTreeList.TreeList treeSearch;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeColumn;
        /// <summary>
        /// Each text change posts a new SearchTable call through txtSearch_TextChanged.
        /// </summary>
        private DevExpress.XtraEditors.TextEdit txtSearch;
        private DevExpress.XtraBars.Docking.AutoHideContainer hideContainerLeft;
        private System.Windows.Forms.ToolStripMenuItem 编写脚本ToolStripMenuItem;
        /// <summary>
        /// The five script items share btnCreateScript_Click, which tells them apart only by their
        /// Text.
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem btnCreateScript_Select;
        private System.Windows.Forms.ToolStripMenuItem btnCreateScript_Insert;
        private System.Windows.Forms.ToolStripMenuItem btnCreateScript_Update;
        private System.Windows.Forms.ToolStripMenuItem btnCreateScript_Delete;
        private System.Windows.Forms.ToolStripMenuItem btnCreateScript_Create;
        private DevExpress.XtraBars.BarButtonItem findCode;
        private DevExpress.XtraBars.BarButtonItem FileEncode;
        private DevExpress.XtraBars.Docking.DockPanel dockpanelSP;
        private DevExpress.XtraBars.Docking.ControlContainer controlContainer1;
        private DevExpress.XtraBars.Docking.DockPanel dockpanelFunction;
        private DevExpress.XtraBars.Docking.ControlContainer dockPanel3_Container;
        private DevExpress.XtraTreeList.TreeList treeList2;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn3;
        private DevExpress.XtraEditors.PanelControl panelControl1;
        /// <summary>
        /// Filled with functions by RefreshTreeThread.
        /// </summary>
        private DevExpress.XtraTreeList.TreeList treeFunction;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn5;
        private DevExpress.XtraEditors.PanelControl panelControl2;
        /// <summary>
        /// Filled with stored procedures by RefreshTreeThread.
        /// </summary>
        private DevExpress.XtraTreeList.TreeList treeSP;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn6;
        private DevExpress.XtraTreeList.TreeList treeList4;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn4;
        private DevExpress.XtraBars.Docking.DockPanel dockpanelView;
        private DevExpress.XtraBars.Docking.ControlContainer controlContainer2;
        private DevExpress.XtraEditors.PanelControl panelControl3;
        /// <summary>
        /// Filled with views by RefreshTreeThread.
        /// </summary>
        private DevExpress.XtraTreeList.TreeList treeView;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn7;

        public frmMain()
        {
            // Only controls are built here; the start page, solution menu and skins are loaded in
            // frmMain_Load.
            InitializeComponent();
            
        }
        private void btnEnCryption_Click(object sender, EventArgs e)
        {
          
        }
        /// <summary>
        /// Reuses an open MDI child whose Name equals FormName; otherwise it creates one by
        /// reflection. FormName must be the simple name of a Form class in the WinAutoCode
        /// namespace with a public parameterless constructor. Reuse only works when that form's
        /// Name matches its class name.
        /// </summary>
        private void ShowForm(string FormName)
        {
            Form myForm = null;
            // The first child whose Name matches is activated and the method returns, so no second
            // instance is created.
            for (int i = 0; i < this.MdiChildren.Length; i++)
            {
                myForm = this.MdiChildren[i];
                if (myForm.Name == FormName)
                {
                    myForm.Activate();
                    return;
                }
            }

            // The assembly is loaded by simple name, so the type is looked up in the WinAutoCode
            // assembly itself, not in a referenced library.
            Assembly myAssembly = Assembly.Load("WinAutoCode");
            // CreateInstance gives null when no type of that full name exists, so the MdiParent
            // assignment below then throws NullReferenceException.
            myForm = (Form)myAssembly.CreateInstance("WinAutoCode." + FormName);

            // Setting MdiParent before Show makes the form open inside this window, as a tab,
            // rather than as a separate top-level window.
            myForm.MdiParent = this;
            myForm.Show();
        }


        #region 皮肤载入
        /// <summary>
        /// Previews are drawn by switching one throwaway button through each installed skin. Skins
        /// whose name contains "Office" go to group 1, the rest to group 0. Group 1 is kept hidden.
        /// </summary>
        void InitSkinGallery()
        {
            // The button is never added to a form or shown; it only supplies a painter whose skin
            // is switched before each pair of images is drawn.
            DevExpress.XtraEditors.SimpleButton btnTmp = new DevExpress.XtraEditors.SimpleButton();

            // One gallery item is made for every skin registered with SkinManager.Default.
            foreach (SkinContainer cnt in SkinManager.Default.Skins)
            {
                btnTmp.LookAndFeel.SetSkinStyle(cnt.SkinName);
                GalleryItem item = new GalleryItem();
                int index = 0;
                // IndexOf here is case-sensitive, so a name containing "office" in lower case
                // stays in group 0.
                if (cnt.SkinName.IndexOf("Office") > -1)
                {
                    index = 1;
                }
                // The item is added to its group before its caption and images are set; the group
                // keeps the same item object.
                rgbiSkins.Gallery.Groups[index].Items.Add(item);
                item.Caption = cnt.SkinName;
                // The small image matches the ribbon gallery's 32x17 ImageSize. The hover image
                // matches the 70x36 size that the drop-down sets in
                // rgbiSkins_Gallery_InitDropDownGallery.
                item.Image = GetSkinImage(btnTmp, 32, 17, 2);
                // Both images come from the same button state, so they show the same skin at two
                // sizes.
                item.HoverImage = GetSkinImage(btnTmp, 70, 36, 5);
                item.Caption = cnt.SkinName;
                item.Hint = cnt.SkinName;
                rgbiSkins.Gallery.Groups[1].Visible = false;
            }


        }




        /// <summary>
        /// Fills the whole bitmap with the skin's group panel and border, then draws a button inset
        /// by indent on every side. For example, 32x17 with indent 2 draws the button at (2,2)
        /// sized 28x13. The caller owns the returned bitmap.
        /// </summary>
        Bitmap GetSkinImage(DevExpress.XtraEditors.SimpleButton button, int width, int height, int indent)
        {
            // A new bitmap is made per call, so each gallery item owns its own image.
            Bitmap bmp = new Bitmap(width, height);
            // The using block disposes only the Graphics; the bitmap stays alive for the caller.
            using (Graphics gr = Graphics.FromImage(bmp))
            {
                DevExpress.Utils.Drawing.StyleObjectInfoArgs e = new DevExpress.Utils.Drawing.StyleObjectInfoArgs(new DevExpress.Utils.Drawing.GraphicsCache(gr));
                e.Bounds = new Rectangle(0, 0, width, height);
                // The group panel and border are painted over the full bounds first, so they form
                // the background under the button.
                button.LookAndFeel.Painter.GroupPanel.DrawObject (e);
                button.LookAndFeel.Painter.Border.DrawObject(e);
                // With 70x36 and indent 5 the button is drawn at (5,5) sized 60x26.
                e.Bounds = new Rectangle(indent, indent, width - (indent * 2), height - (indent * 2));
                button.LookAndFeel.Painter.Button.DrawObject(e);
            }
            return bmp;
        }

        /// <summary>
        /// The chosen skin is applied and saved under the "Skin" key; frmMain_Load reads it back on
        /// the next start.
        /// </summary>
        private void rgbiSkins_Gallery_ItemClick(object sender, GalleryItemClickEventArgs e)
        {
            // UserLookAndFeel.Default drives every control that follows the default look and feel,
            // so the whole application repaints in the chosen skin.
            UserLookAndFeel.Default.SetSkinStyle(e.Item.Caption);
            MinoDex.SubstrateLayer.DALayer.XmlRead.myXml.SetXml("Skin", e.Item.Caption);
        }

        /// <summary>
        /// The drop-down is a copy of the ribbon gallery. Each item's Image is swapped for its
        /// larger HoverImage, and ImageSize is set to the same 70x36. Hover images are switched off
        /// because the plain image is already the large one.
        /// </summary>
        private void rgbiSkins_Gallery_InitDropDownGallery(object sender, InplaceGalleryEventArgs e)
        {
            // Because the gallery is copied, replacing Image below changes only the drop-down
            // items and leaves the ribbon's small images as they are.
            e.PopupGallery.CreateFrom(rgbiSkins.Gallery);
            e.PopupGallery.AllowFilter = false;
            e.PopupGallery.ShowItemText = true;
            e.PopupGallery.ShowGroupCaption = true;
            e.PopupGallery.AllowHoverImages = false;
            foreach (GalleryItemGroup gipg in e.PopupGallery.Groups)
            {
                foreach (GalleryItem gi in gipg.Items)
                {
                    gi.Image = gi.HoverImage;
                }
            }
            // Two columns fit the larger 70x36 images in the drop-down, where the ribbon gallery
            // uses four.
            e.PopupGallery.ColumnCount = 2;
            e.PopupGallery.ImageSize = new Size(70, 36);
        }
        #endregion



        private void btnQCode_Click(object sender, EventArgs e)
        {
            
        }
        private void btnAutoCode_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
           
            
        }

        private void btnEnCryption_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            ShowForm("EnCryption");
        }


        private void btnQCode_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
           
            frmCodeFavorite f = new frmCodeFavorite();
            f.MdiParent = this;
            f.Show();
        }

        /// <summary>
        /// The wait dialog covers the whole start-up. The skin gallery is filled before the saved
        /// skin is applied. Activate brings the main form back to the front once the dialog closes.
        /// </summary>
        private void frmMain_Load(object sender, EventArgs e)
        {
            // The wait dialog appears as soon as it is constructed and stays until the finally
            // block closes it.
            DevExpress.Utils.WaitDialogForm f = new DevExpress.Utils.WaitDialogForm("", "代码生成器正在加载请稍后....");
            try
            {
                // The ribbon is initialised before its menu and gallery are filled below.
                ribbonControl1.ForceInitialize();
                string SvrURL = MinoDex.SubstrateLayer.DALayer.XmlRead.myXml.GetXml("BaseURL");
                // A start page is opened only when a BaseURL value is configured.
                if (SvrURL.Length>0)
                {
                    // The configured address is passed to WebExplorer as its start page and opened
                    // as an MDI child.
                    WebExplorer we = new WebExplorer(SvrURL);
                    we.MdiParent = this;
                    we.Show();
                }


                // The solution list is built first, so the open-solution menu is ready when the
                // form appears.
                LoadSolution();
           
                InitSkinGallery();
                string Skin = MinoDex.SubstrateLayer.DALayer.XmlRead.myXml.GetXml("Skin");
                // With no saved skin the designer default set on defaultLookAndFeel1 ("Black")
                // stays in effect.
                if (Skin.Length > 0)
                    DevExpress.LookAndFeel.UserLookAndFeel.Default.SetSkinStyle(Skin);
            }
            finally
            {
                // Closing in finally removes the dialog even when loading throws; the exception
                // still leaves this handler afterwards.
                f.Close();
            }
            // Without this call the main form could stay behind other windows once the dialog
            // closes.
            Activate();
        }

        /// <summary>
        /// Rebuilds the solution list under the open-solution menu. It is public so it can be
        /// called again after a solution is added or changed.
        /// </summary>
        public void LoadSolution()
        {
            // The first two links are the fixed new-solution and current-solution buttons set up
            // in the designer. Removal runs from the end down to index 2 so they survive and
            // indexes stay valid while removing.
            for (int i = this.menuSolution.ItemLinks.Count - 1; i > 1; i--)
            {
                this.menuSolution.ItemLinks.RemoveAt(i);
            }
            // getList returns a DataSet whose first table holds one row per solution, with
            // FullName and ID columns.
            SolutionManager sm = new SolutionManager();
            DataSet ds = sm.getList();

            BarItem myItem = null;
            // An empty table leaves only the two fixed links in the menu.
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                myItem = new BarButtonItem();
                myItem.Caption = ds.Tables[0].Rows[i]["FullName"].ToString();
                // The Tag keeps the solution ID as a string; myItem_ItemClick reads it back to
                // load that solution.
                myItem.Tag = ds.Tables[0].Rows[i]["ID"].ToString();

                // Every solution button shares myItem_ItemClick, which tells them apart by Tag.
                myItem.ItemClick += new ItemClickEventHandler(myItem_ItemClick);
                // AddItem appends after the fixed links, so the buttons follow the row order of
                // the table.
                this.menuSolution.AddItem(myItem);
            }
        }

        /// <summary>
        /// Opening a solution replaces Glob.Solution and closes the previous solution's windows.
        /// The user is asked first only when a solution is already open, meaning its ID is
        /// non-empty.
        /// </summary>
        private void myItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
               
                if (Glob.Solution.ID.Length > 0)
                {
                    DialogResult MyDialogResult = MessageBox.Show("打开新方案会关闭已经打开的方案是否继续?", "打开方案", MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
                    if (MyDialogResult == DialogResult.Cancel)
                        return;
                }
                // The Tag was stored as a string in LoadSolution, so ToString returns the solution
                // ID.
                string ID = e.Item.Tag.ToString();
                // The old solution's windows are closed before Glob.Solution is replaced.
                Glob.CloseSolutionForm(this);
                SolutionManager solution = new SolutionManager();
                // getSolution loads the chosen solution into this manager, which then becomes the
                // shared Glob.Solution.
                solution.getSolution(ID);
                // If getSolution throws, this assignment is skipped but the old solution's windows
                // are already closed by the call above.
                Glob.Solution = solution;
                Glob.getDBEntity();
                // RefreshTree only queues the reload, so the trees fill after this handler
                // returns.
                this.RefreshTree();
                   // The table panel leaves auto-hide so the new solution's tables are on screen.
                   this.dockpanelSchema.Visibility = DevExpress.XtraBars.Docking.DockVisibility.Visible ;
                     this.txtSolution.Caption="当前方案:"+Glob.Solution.FullName; 
            }
            catch (Exception ex)
            {
                // Any failure while closing, loading or queuing the reload lands here; the cursor
                // is reset because the call that failed may have left a wait cursor set.
                MessageBox.Show("打开方案出错：" + ex.Message, "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.Cursor = Cursors.Default;
            }
        }

        private void btnNewSolution_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            ShowForm("frmSolution");
        }



        /// <summary>
        /// Shared by treeList1 and treeSearch. A table node renders its structure page. Procedure
        /// and view folder nodes load their children on first focus.
        /// </summary>
        private void treeList1_FocusedNodeChanged(object sender, DevExpress.XtraTreeList.FocusedNodeChangedEventArgs e)
        {
            // The cast holds because only tree lists are wired to this handler.
            DevExpress.XtraTreeList.TreeList myTreeList = (DevExpress.XtraTreeList.TreeList)sender;
            if (myTreeList.FocusedNode != null && myTreeList.FocusedNode.Tag != null)
            {
                try
                {
                    // Every tagged node in these trees is expected to carry a TreeNodeTag; another
                    // type throws InvalidCastException, which the catch below reports.
                    TreeNodeTag myTag = (TreeNodeTag)myTreeList.FocusedNode.Tag;
                    // This match is case-sensitive, while the procedure and view branches compare
                    // upper-cased text.
                    if (myTag.Tag == "Table")//显示表结构
                    {
                        // Every table shares one temporary file in the application folder, so each
                        // selection overwrites the previous page.
                        string TempFile = AppDomain.CurrentDomain.BaseDirectory + "Schema.html";
                        // The connection is opened here and closed in the finally below, even when
                        // reading columns or writing the file throws.
                        BaseDBCon myBaseDBCon = new BaseDBCon(BUDBCenter.getConnectString(Glob.getDBEntity()));
                        myBaseDBCon.Open();
                        try
                        {
                            // Columns are looked up by the node's ID, not by its displayed table
                            // name.
                            DataSet Schema = BUDBCenter.GetColumns(myBaseDBCon, Glob.getDBEntity(), myTag.ID);
                            // The HTML is built from the column data, the table name and remark,
                            // the entity and the solution, then written over Schema.html.
                            WinAutoCode.BULayer.FileMethond.SaveFile(SchemaHtml.CreateHtml(Schema,
                                myTag.Text,Glob.getDBEntity() ,Glob.Solution,myTag .Remark ), TempFile);
                        }
                        finally
                        {
                            myBaseDBCon.Close();
                        }
                        
                        // At most one structure window is kept, found by its caption. Navigation
                        // goes through the SchemaExplorer field, which holds the window created
                        // below.
                        object myWindow = FindWindow(typeof(WebExplorer),"表结构");
                        if (myWindow != null)
                        {
                            // The existing window reloads the page from the file just rewritten.
                            SchemaExplorer.Navigate(TempFile);

                        }
                        else
                        {
                            this.SchemaExplorer = new WebExplorer(TempFile);
                            this.SchemaExplorer.MdiParent = this;
                            // The caption is set before Show so that later FindWindow calls with
                            // the same caption find this window.
                            this.SchemaExplorer.Text = "表结构";
                            this.SchemaExplorer.Show();
                        }
                    }
                    else if (myTag.Tag.ToUpper() == "StoredProcedures".ToUpper())
                    {
                        // "Binded" is written into the node's ID to mark its children as loaded,
                        // so focusing the node again does not bind them twice.
                        if (myTag.ID != "Binded")
                        {
                            // The wait cursor covers binding, which may query the database; the
                            // finally block resets it if binding throws.
                            this.Cursor = Cursors.WaitCursor;
                            DBList myDBList = new DBList();
                            // Procedure children are appended under the focused folder node; no
                            // SMO Database is passed, only the entity.
                            myDBList.BindStoredProcedures(myTreeList.FocusedNode, myTreeList, null, Glob.getDBEntity());
                            // The marker is written only after binding succeeds, so a failed load
                            // is tried again on the next focus.
                            myTag.ID = "Binded";
                            this.Cursor = Cursors.Default;
                           
                        }
                    }
                    else if (myTag.Tag.ToUpper() == "Views".ToUpper())
                    {
                        if (myTag.ID != "Binded")
                        {
                            this.Cursor = Cursors.WaitCursor;
                            DBList myDBList = new DBList();
                          

                            // View children are added under the focused folder node in the same
                            // way as procedures.
                            myDBList.BindViews(myTreeList.FocusedNode, myTreeList, null, Glob.getDBEntity());
                            myTag.ID = "Binded";
                        }
                    }
                }
                catch (Exception Er)
                {
                    MessageBox.Show("出错:" + Er.Message, "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                finally
                {
                    // Runs for every tagged node, so the cursor returns to the default even on
                    // branches that set no wait cursor.
                    this.Cursor = Cursors.Default;
                }
            }
        }
  #region IWindow
       /// <summary>
       /// Returns the first MDI child whose exact type and caption both match, or null if none
       /// does. Callers rely on this to keep one window per caption.
       /// </summary>
       private object FindWindow(Type FormType, string Caption)
       {
           for (int i = 0; i < this.MdiChildren.Length; i++)
           {
               // GetType is compared with ==, so a subclass of FormType does not match; the
               // caption must match exactly, including case.
               if (this.MdiChildren[i].GetType() == FormType && this.MdiChildren[i].Text == Caption)
               {
                   return this.MdiChildren[i];
               }
           }
           return null;
       }
       #endregion

        private void barButtonItem5_ItemClick(object sender, ItemClickEventArgs e)
        {
            ShowForm("frmCode");
        }

        /// <summary>
        /// Dragging with the left button copies the focused table's or column's name as text, so it
        /// can be dropped into an editor.
        /// </summary>
        private void treeList1_MouseMove(object sender, MouseEventArgs e)
        {
            // MouseMove fires repeatedly while the button is held, so a drag starts as soon as the
            // mouse moves over the tree.
            if (e.Button == MouseButtons.Left)
            {
                DevExpress.XtraTreeList.TreeList myTreeList = (DevExpress.XtraTreeList.TreeList)(sender);
                // This check uses treeList1 even when the event comes from treeSearch, so a drag
                // from treeSearch also needs a tagged focused node in treeList1.
                if (this.treeList1.FocusedNode != null && this.treeList1.FocusedNode.Tag != null)
                {
                    if (myTreeList.FocusedNode != null && myTreeList.FocusedNode.Tag != null)
                    {
                        TreeNodeTag myTag = (TreeNodeTag)myTreeList.FocusedNode.Tag;
                        // Only "Table" and "Column" with this exact case start a drag; DoDragDrop
                        // returns only after the drop ends.
                        if (myTag.Tag == "Table" || myTag.Tag == "Column")
                        {
                            (sender as Control).DoDragDrop(myTag.Text, DragDropEffects.Copy );
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Query windows need an open solution, meaning a non-empty ID.
        /// </summary>
        private void menuSearch_Click(object sender, EventArgs e)
        {
            if (Glob.Solution.ID.Length > 0)
            {
                ShowForm("FrmSqlCode");
            }
            else
                MessageBox.Show("请先打开方案", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);

        }

        /// <summary>
        /// Bound to F5; it does nothing unless the active child is a query window.
        /// </summary>
        private void btnExcuteSQL_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // The as-cast gives null for any other child type or when no child is open, so F5 then
            // does nothing.
            FrmSqlCode frm = this.ActiveMdiChild as FrmSqlCode;
            if (frm != null)
            {
                frm.ExcuteSql();
            }
        }

        /// <summary>
        /// The source tree comes from the context menu. The database root node has no code to
        /// generate. The wait dialog is closed in finally, including on that early return.
        /// </summary>
        private void 生成代码ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DevExpress.Utils.WaitDialogForm f = new DevExpress.Utils.WaitDialogForm("", "正在加载生成代码页面");

            try
            {
                f.Text = "请稍后";
                // SourceControl is the control the menu was opened on; the cast assumes it is a
                // tree list.
                DevExpress.XtraTreeList.TreeList myTreeList = (DevExpress.XtraTreeList.TreeList)(this.contextMenuStrip1.SourceControl);
                if (myTreeList.FocusedNode != null && myTreeList.FocusedNode.Tag != null)
                {
                    TreeNodeTag myTag = (TreeNodeTag)(myTreeList.FocusedNode.Tag);
                    if (myTag.Tag == "DataBase")
                        return;
                    // A new code generator window is opened on each click, with the node's text
                    // and ID; no existing window is looked up.
                    frmCodeCreator  frmCreate = new frmCodeCreator(myTag.Text, myTag.ID);
                    frmCreate.MdiParent = this;
                    frmCreate.Show();
                }
            }
            catch (Exception ex)
            {

                // Concatenating the exception itself includes its type and stack trace in the
                // message, not only its text.
                MessageBox.Show("打开生成页面出错,错误信息:" + ex, "系统提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                f.Close();
            }
           
        }

        private void btnSearch_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // A new query window is created on each click; open ones are not reused.
            if (Glob.Solution.ID.Length > 0)
            {
                FrmSqlCode frmSearch = new FrmSqlCode();
                frmSearch.MdiParent = this;
                frmSearch.Show();
            }
            else
                MessageBox.Show("请先打开方案", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);

        }

        private void btnNewTable_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (Glob.Solution.ID.Length > 0)
            {
                // The parameterless editor is used for a new table, unlike the context menu, which
                // passes a table name.
                frmTableEdit frmEdit = new frmTableEdit();
                frmEdit.MdiParent = this;
                frmEdit.Show();
            }
            else
                MessageBox.Show("请先打开方案", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
        /// <summary>
        /// An open editor is found only when its caption is this prefix followed by the table name;
        /// otherwise a new one is opened for the table.
        /// </summary>
        private void 修改表结构ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DevExpress.XtraTreeList.TreeList myTreeList = (DevExpress.XtraTreeList.TreeList)(this.contextMenuStrip1.SourceControl);
            // All four conditions must hold; when any one fails, the same open-a-solution message
            // is shown.
            if (myTreeList != null && Glob.Solution.ID.Length > 0 && myTreeList.FocusedNode != null && myTreeList.FocusedNode.Tag != null)
            {
                TreeNodeTag myTag = (TreeNodeTag)(myTreeList.FocusedNode.Tag);
                // The database root node has no table structure to edit.
                if (myTag.Tag == "DataBase")
                    return;

                object myWindow = FindWindow(typeof(frmTableEdit), "修改表结构--" + myTag.Text);
                if (myWindow == null)
                {

                    frmTableEdit frmEdit = new frmTableEdit(myTag.Text);
                    frmEdit.MdiParent = this;
                    frmEdit.Show();
                }
                else
                {
                    ((Form)myWindow).Activate();

                }

            }

            else
                MessageBox.Show("请先打开方案", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        private void barButtonItem9_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            ShowForm("QCode");
        }

        /// <summary>
        /// An already open solution window is activated, matched by caption; otherwise the current
        /// solution is opened for editing when one is loaded.
        /// </summary>
        private void btnCurrentSolution_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // The caption must equal the one frmSolution sets for itself, or a second window is
            // opened.
            object myWindow = FindWindow(typeof(frmSolution), "方案管理");
            if (myWindow != null)
            {
                ((frmSolution)myWindow).Activate();
            }
            else
                if (Glob.Solution.ID.Length > 0)
                {
                    // The current solution's ID is passed so the window edits that solution.
                    frmSolution newForm = new frmSolution(Glob.Solution.ID);
                    newForm.MdiParent = this;
                    newForm.Show();
                }
                else
                    MessageBox.Show("您当前还没打开方案!请先打开方案", "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Information);

        }

        /// <summary>
        /// The cursor is reset as soon as the reload is queued; RefreshTreeThread sets its own wait
        /// cursor while it runs. The active child is refreshed through Iform when it implements it.
        /// </summary>
        private void btnRefresh_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            try
            {
                // Without an open solution nothing is queued, but the active child is still
                // refreshed below.
                if (Glob.Solution.ID.Length > 0)
                {
                    this.Cursor = Cursors.WaitCursor;
                    // Only queues the reload, so the finally block restores the cursor before the
                    // trees are rebuilt.
                    RefreshTree();
                        
                }
            }

            catch (Exception Er)
            {
                MessageBox.Show(Er.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }

            // Runs after the try block, so the active child is refreshed even if queuing the
            // reload failed.
            Iform mForm = ActiveMdiChild as Iform;
            if (mForm != null)
                mForm.Refresh();

            // A full garbage collection is forced after each refresh.
            GC.Collect();
        }

        private void btnIE_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // WebExplorers is a different type from WebExplorer used for structure pages, so the
            // two kinds of window never match each other here.
            object  myWindow = FindWindow(typeof(WinAutoCode.WebExplorers), "网页浏览器");
            if (myWindow != null)
            {
                ((WinAutoCode.WebExplorers )myWindow).Activate ();
            }
            else
            {
                WebExplorers f = new WebExplorers();
                f.MdiParent = this;
                f.Show();
            }

        }

        /// <summary>
        /// Toggles the ribbon page (F11) and lets an Iform child resize itself to the space gained
        /// or lost.
        /// </summary>
        private void btnHide_ItemClick(object sender, ItemClickEventArgs e)
        {
            // The ribbon page visibility is flipped on each press.
            if (this.ribbonPage1.Visible == true)
                this.ribbonPage1.Visible = false;
            else
                this.ribbonPage1.Visible = true;
            // Only children implementing Iform are told to resize; others keep their layout.
            Iform myform = ActiveMdiChild as Iform;
            if (myform != null)
                myform.btnMaxClick();
            
        }


        private void btnShowStoredProcedure_Click(object sender, EventArgs e)
        {
            DevExpress.XtraTreeList.TreeList myTreeList = (DevExpress.XtraTreeList.TreeList)(this.contextMenuStrip1.SourceControl);
            if (myTreeList.FocusedNode != null && myTreeList.FocusedNode.Tag != null)
            {
                try
                {
                    TreeNodeTag myTag = (TreeNodeTag)(myTreeList.FocusedNode.Tag);
                    if (myTag.Tag == "StoredProcedure")
                    {
                        string sql = DBList.getStoredProcedure(myTag.Text, Glob.getDBEntity(), Glob.Solution);
                        FrmSqlCode frm = new FrmSqlCode(sql);
                        frm.MdiParent = this;
                        frm.Show();
                    }
                    if (myTag.Tag.ToUpper () == "VIEW")
                    {
                        string sql = DBList.getView(myTag.Text, Glob.getDBEntity(), Glob.Solution);
                        FrmSqlCode frm = new FrmSqlCode(sql);
                        frm.MdiParent = this;
                        frm.Show();

                    }
                }
                catch (Exception Er)
                {
                    MessageBox.Show("打开存储过程失败:" + Er.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }


            }
        }
         
        /// <summary>
        /// One menu serves every tree, so all items are made visible again before hiding per node
        /// type. The source tree is stored in CurrentTree for btnCreateScript_Click. Non-table
        /// nodes lose the DML scripts and delete but keep CREATE.
        /// </summary>
        private void contextMenuStrip1_Opening(object sender, CancelEventArgs e)
        {
            // Items hidden for an earlier node must be restored first, because the same menu
            // object is reused for every tree and node.
            this.btnCreateScript_Delete.Visible = true;
            this.btnCreateScript_Insert.Visible = true;
            this.btnCreateScript_Select.Visible = true;
            this.btnCreateScript_Update.Visible = true;
            this.btnCreateScript_Create.Visible = true;
            this.btnDelete.Visible = true;
            DevExpress.XtraTreeList.TreeList myTreeList = (DevExpress.XtraTreeList.TreeList)(((ContextMenuStrip)sender).SourceControl);
            // Stored because btnCreateScript_Click reads the tree from this field instead of from
            // SourceControl.
            CurrentTree = myTreeList;
            if (myTreeList.FocusedNode != null && myTreeList.FocusedNode.Tag != null)
            {
                TreeNodeTag myTag = (TreeNodeTag)(myTreeList.FocusedNode.Tag);
                // The "StoredProcedure" comparison is case-sensitive, while "VIEW" is compared
                // upper-cased.
                if (myTag.Tag == "StoredProcedure" || myTag.Tag.ToUpper() == "VIEW" || myTag.Tag.ToUpper() == "Fuc")
                {
                    this.btnCreateScript_Delete.Visible = false;
                    this.btnCreateScript_Insert.Visible = false;
                    this.btnCreateScript_Select.Visible = false;
                    this.btnCreateScript_Update.Visible = false;
                    this.btnDelete.Visible = false;
                }
                else if (myTag.Tag.ToUpper() != "TABLE")
                {
                    // Reached for any other non-table node, such as a Column node or the database
                    // root, so of the scripts only CREATE stays visible for them.
                    this.btnCreateScript_Delete.Visible = false;
                    this.btnCreateScript_Insert.Visible = false;
                    this.btnCreateScript_Select.Visible = false;
                    this.btnCreateScript_Update.Visible = false;
                    this.btnDelete.Visible = false;
                }
            }
        }

        /// <summary>
        /// The node type is passed upper-cased. The trees are reloaded only after a successful
        /// delete.
        /// </summary>
        private void btnDelete_Click(object sender, EventArgs e)
        {
            DevExpress.XtraTreeList.TreeList myTreeList = (DevExpress.XtraTreeList.TreeList)(this.contextMenuStrip1.SourceControl);

            if (myTreeList.FocusedNode != null && myTreeList.FocusedNode.Tag != null)
            {
                try
                {

                    TreeNodeTag myTag = (TreeNodeTag)(myTreeList.FocusedNode.Tag);
                    // The database root node cannot be deleted from here.
                    if (myTag.Tag == "DataBase")
                        return;
                    // The upper-cased node type, such as "TABLE" or "VIEW", tells Del what kind of
                    // object to drop.
                    DBList.Del(myTag.Text, Glob.getDBEntity(), Glob.Solution, myTag.Tag.ToUpper());
                    MessageBox.Show("删除成功", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    // The reload is queued only after the success message is closed, and only when
                    // Del did not throw.
                    RefreshTree();
                }
                catch(Exception Er)
                {
                    MessageBox.Show("删除失败:"+Er.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                
                }
                
            }
        }

       

        /// <summary>
        /// Despite the name, this runs on the UI thread, because RefreshTree posts it with
        /// BeginInvoke on this form. Binding order is tables, functions, procedures, then views. An
        /// exception stops the remaining steps, but the cursor and wait dialog are still reset.
        /// </summary>
        public void RefreshTreeThread()
        {
            
            // The dialog text is updated between binding steps to show progress.
            DevExpress.Utils.WaitDialogForm f = new DevExpress.Utils.WaitDialogForm("", "正在加载方案请稍后");
            try
            {
                f.Text = "加载函数";
                // One DBList instance binds all four trees in turn.
                DBList myDBList = new DBList();
                this.Cursor = Cursors.WaitCursor;
             
                // Tables are bound into treeList1 first; SearchTable later depends on its first
                // root node.
                myDBList.BindDataTable(this.treeList1, Glob.getDBEntity());
                myDBList.BindFunctions(this.treeFunction,Glob.getDBEntity ());
                f.Text = "加载存储过程";
                myDBList.BindStoredProcedures(this.treeSP, Glob.getDBEntity());
                f.Text = "加载表结构";
                myDBList.BindViews(this.treeView, Glob.getDBEntity());
            }
            catch (Exception Er)
            {
                MessageBox.Show("加载表结构错误:" + Er.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // Resetting here also covers the case where a binding step threw and the rest were
                // skipped.
                this.Cursor = Cursors.Default;
                f.Close();
            }
            
        }
        /// <summary>
        /// BeginInvoke returns at once and the reload runs later from the message loop. Callers
        /// continue before the trees are rebuilt, and the form handle must already exist.
        /// </summary>
        public void RefreshTree()
        {

            // The form handle must exist; calling this before the handle is created throws
            // InvalidOperationException.
            this.BeginInvoke(new DelegateRefreshTree(RefreshTreeThread));
        }

        /// <summary>
        /// Takes no arguments, matching RefreshTreeThread.
        /// </summary>
        private delegate void DelegateRefreshTree();

        private void btnRss_ItemClick(object sender, ItemClickEventArgs e)
        {
            ShowForm("frmRss");
        }

        /// <summary>
        /// A table's columns are bound the first time it is expanded, while its Load flag is false.
        /// The binding is posted with BeginInvoke on the tree, so it runs after the expand event
        /// finishes.
        /// </summary>
        private void treeList1_BeforeExpand(object sender, BeforeExpandEventArgs e)
        {
            if (e.Node.Tag != null)
            {
                DevExpress.XtraTreeList.TreeList myTreeList = (DevExpress.XtraTreeList.TreeList)(sender);
                TreeNodeTag myTag = (TreeNodeTag)e.Node.Tag;//查项级结点
               
                // Only table nodes whose Load flag is still false post a binding; other node types
                // expand with the children they already have.
                if (myTag.Tag.ToUpper() == "TABLE" && myTag.Load == false)
                {
                    DBList myDBList = new DBList();
                                        // The object array must match DelegateBindColumn's
                                        // parameter order: table ID, node, entity, then tree.
                                        myTreeList.BeginInvoke(new DelegateBindColumn(myDBList.BindColumns), new Object[] {myTag.ID, e.Node, Glob.getDBEntity(),myTreeList });

                }
            }
        }


        /// <summary>
        /// Must match the signature of DBList.BindColumns, which is invoked through it in
        /// treeList1_BeforeExpand.
        /// </summary>
        public delegate void DelegateBindColumn(string ID, DevExpress.XtraTreeList.Nodes.TreeListNode myNode, DBEntity myDBEntity, TreeList myTree);
        public delegate void DelegateBindStored(DevExpress.XtraTreeList.Nodes.TreeListNode myNode, DevExpress.XtraTreeList.TreeList myTree, Database db, DBEntity myDBEntity);


        private void txtSearch_KeyPress(object sender, KeyPressEventArgs e)
        {

        }
        /// <summary>
        /// Takes the search text so txtSearch_TextChanged can pass the box text through
        /// BeginInvoke.
        /// </summary>
        private delegate void DelegateSearchTable(string TableRemark);


        /// <summary>
        /// An empty argument falls back to the search box text. Keys are comma-separated with empty
        /// entries dropped, so "ord,,cust" gives ["ord","cust"]. Only the direct children of
        /// treeList1's first root node are scanned, so that root must exist. Matches are copied
        /// together with their loaded subtrees.
        /// </summary>
        public void SearchTable(string TableRemark)
        {



            // Without an open solution the results tree is left as it was.
            if (Glob.Solution.ID.Length == 0)
            {
                MessageBox.Show("您当前还没打开方案!请先打开方案", "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            if (TableRemark.Length == 0)
                TableRemark = this.txtSearch.Text;
            if (TableRemark.Length == 0)
                return;
            DevExpress.XtraTreeList.Nodes.TreeListNode FatherNode = null;
            // The results tree is cleared before the keys are split, and with no keys nothing
            // matches. Input of only "," therefore leaves it empty.
            treeSearch.Nodes.Clear();
            string[] SearchKeys = TableRemark.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            // Throws ArgumentOutOfRangeException when treeList1 has no root, for example before
            // any solution is loaded.
            for (int j = 0; j < this.treeList1.Nodes[0].Nodes.Count; j++)
            {


                TreeNodeTag myTag = (TreeNodeTag)treeList1.Nodes[0].Nodes[j].Tag;//查项级结点
                // Type names are compared upper-cased, so "Table", "View" and "StoredProcedure" in
                // any case are searched.
                if (myTag.Tag.ToUpper() == "TABLE" || myTag.Tag.ToUpper() == "VIEW" || myTag.Tag.ToUpper() == "StoredProcedure".ToUpper())
                {

                    if (Search(myTag, SearchKeys))
                    {


                        // Each match becomes a root node of treeSearch, so results appear flat
                        // regardless of where they sat in treeList1.
                        FatherNode = treeSearch.AppendNode(new object[] { myTag.Text }, null);
                        // Icons are copied so results look like the original nodes.
                        FatherNode.ImageIndex = treeList1.Nodes[0].Nodes[j].ImageIndex;
                        FatherNode.SelectImageIndex = treeList1.Nodes[0].Nodes[j].SelectImageIndex;
                        // A fresh TreeNodeTag is made for the copy, so marking one tree's tag as
                        // "Binded" does not touch the other tree. It keeps the original's Load flag,
                        // since SearchColumn copies the columns already loaded.
                        FatherNode.Tag = new TreeNodeTag(myTag.Tag, myTag.Text, myTag.ID, myTag.Remark) { Load = myTag.Load };
                        this.SearchColumn(FatherNode, treeList1.Nodes[0].Nodes[j]);
                    }
                }

            }


        }

        /// <summary>
        /// Deep-copies every child already present under myOldNode into treeSearch, recursively.
        /// Columns not yet bound are not copied.
        /// </summary>
        public void SearchColumn(DevExpress.XtraTreeList.Nodes.TreeListNode myParentNode, DevExpress.XtraTreeList.Nodes.TreeListNode myOldNode)
        {
            DevExpress.XtraTreeList.Nodes.TreeListNode NewNode = null;

            for (int j = 0; j < myOldNode.Nodes.Count; j++)
            {
                // Each child node must carry a TreeNodeTag, or the cast throws.
                TreeNodeTag myTag = (TreeNodeTag)myOldNode.Nodes[j].Tag;
                NewNode = treeSearch.AppendNode(new object[] { myTag.Text }, myParentNode);
                NewNode.ImageIndex = myOldNode.Nodes[j].ImageIndex;
                NewNode.SelectImageIndex = myOldNode.Nodes[j].SelectImageIndex;
                // Child copies get a fresh tag without copying the Load flag, unlike the top-level
                // copy made in SearchTable.
                NewNode.Tag = new TreeNodeTag(myTag.Tag, myTag.Text, myTag.ID, myTag.Remark);

                // Recursion goes as deep as the source subtree, so column nodes under a table are
                // copied too.
                this.SearchColumn(NewNode, myOldNode.Nodes[j]);
            }

        }

        /// <summary>
        /// Every text change rebuilds the results. It is posted with BeginInvoke, so it runs after
        /// the key handling completes.
        /// </summary>
        private void txtSearch_TextChanged(object sender, EventArgs e)
        {
            // The text is captured now, when the event fires; SearchTable receives that value even
            // if the box changes before it runs.
            this.BeginInvoke(new DelegateSearchTable(SearchTable), new object[] { this.txtSearch.Text });

        }


        /// <summary>
        /// Case-insensitive substring match on Remark or Text; any single key is enough. For
        /// example, keys ["ord","cust"] match Text "Orders". Remark and Text must be non-null.
        /// </summary>
        private bool Search(TreeNodeTag myTag, string[] SearchKeys)
        {
            // Each key is tried on Remark and then on Text before the next key, and the first hit
            // returns.
            for (int i = 0; i < SearchKeys.Length; i++)
            {
                // A key of only spaces survives RemoveEmptyEntries and matches any remark or name
                // that contains a space.
                if (myTag.Remark.ToUpper().IndexOf(SearchKeys[i].ToUpper()) > -1)
                {
                    return true;
                }
                if (myTag.Text.ToUpper().IndexOf(SearchKeys[i].ToUpper()) > -1)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Reads the tree saved when the menu opened. The branch is picked by the clicked item's
        /// Text, so the captions must stay exactly CREATE, SELECT, DELETE, INSERT and UPDATE. Any
        /// other caption yields an empty script.
        /// </summary>
        private void btnCreateScript_Click(object sender, EventArgs e)
        {
            // Read from the field set when the menu opened, since these items live in a submenu.
            DevExpress.XtraTreeList.TreeList myTreeList = CurrentTree;
            if (Glob.Solution.ID.Length > 0 && myTreeList.FocusedNode != null && myTreeList.FocusedNode.Tag != null && myTreeList.FocusedNode.Tag.ToString() != "DataBase")
            {
                try
                {
                    TreeNodeTag myTag = (TreeNodeTag)(myTreeList.FocusedNode.Tag);
                    // Used only by the CREATE branch for tables and by INSERT and UPDATE.
                    BUDBCenter myBUDBCenter = new BUDBCenter();
                    ToolStripMenuItem myItem = (ToolStripMenuItem)(sender);
                    string sql = string.Empty;
                    // The match is on the exact upper-case captions set in InitializeComponent.
                    switch (myItem.Text)
                    {
                        // Node types other than procedure, view and function, including a Column
                        // node, fall back to a table create script built from the node text.
                        case "CREATE":
                            if (myTag.Tag == "StoredProcedure")
                                sql = DBList.getStoredProcedure(myTag.Text, Glob.getDBEntity(), Glob.Solution);
                            else if (myTag.Tag.ToUpper() == "VIEW")
                            {
                                sql = DBList.getView(myTag.Text, Glob.getDBEntity(), Glob.Solution);
                            }
                            else if (myTag.Tag.ToUpper() == "FUC")
                            {
                                // Unlike the other CREATE branches, the function script also needs
                                // the node ID.
                                sql = DBList.getFunction(myTag.Text, myTag.ID, Glob.getDBEntity());
                            }
                            else
                                sql = myBUDBCenter.getCreateTabScript(myTag.Text, Glob.getDBEntity());
                            break;
                        case "SELECT":
                            // For a node text Orders this gives " SELECT * FROM Orders", with a
                            // leading space and no column list.
                            sql = " SELECT * FROM " + myTag.Text;
                            break;
                        case "DELETE":
                            sql = " DELETE FROM " + myTag.Text;
                            break;
                        case "INSERT":
                            // INSERT and UPDATE scripts are built from the table name and the node
                            // ID.
                            sql = myBUDBCenter.getInsertScript(myTag.Text, Glob.getDBEntity(), myTag.ID);
                            break;
                        case "UPDATE":
                            sql = myBUDBCenter.getUpdateScript(myTag.Text, Glob.getDBEntity(), myTag.ID);
                            break;
                    }

                    // The script is appended to the active query window, separated by a blank
                    // line. A new query window is opened only when the active child is not a query
                    // window.
                    FrmSqlCode frm = this.ActiveMdiChild as FrmSqlCode;
                    if (frm != null)
                    {
                        // Existing editor text is kept and the new script goes at the end.
                        frm.txtEditor.Text = frm.txtEditor.Text + "\r\n\r\n" + sql;
                    }
                    else
                    {
                        // The script becomes the initial text of a new query window.
                        frm = new FrmSqlCode(sql);
                        frm.MdiParent = this;
                        frm.Show();
                    }

                }
                catch (Exception Er)
                {
                    MessageBox.Show("获取创建脚本错误" + Er.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            else
                MessageBox.Show("请先打开方案", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);


        }

        private void contextMenuStrip1_Closed(object sender, ToolStripDropDownClosedEventArgs e)
        {
        }

        private void FileEncode_ItemClick(object sender, ItemClickEventArgs e)
        {
            ShowForm("FormFileEncode");
        }

        private void findCode_ItemClick(object sender, ItemClickEventArgs e)
        {
            ShowForm("frmFindCode");
        }

        private void hideContainerLeft_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Double-clicking a table brings the existing structure window forward; it does not create
        /// one.
        /// </summary>
        private void treeList1_DoubleClick(object sender, EventArgs e)
        {
            // Reads treeList1 directly, since only that tree is wired to this handler.
            if (treeList1.FocusedNode != null && treeList1.FocusedNode.Tag != null)
            {
                try
                {
                    TreeNodeTag myTag = (TreeNodeTag)treeList1.FocusedNode.Tag;
                    if (myTag.Tag == "Table")//显示表结构
                    {

                        // Focusing the table already built or updated the window, so here it only
                        // needs to come to the front.
                        object myWindow = FindWindow(typeof(WebExplorer), "表结构");
                        if (myWindow != null)
                        {
                            ((Form)myWindow).Activate();

                        }
                    }
                }
                catch (Exception) { }
                finally
                {
                    // Any exception above is ignored, and the cursor is still reset.
                    this.Cursor = Cursors.Default;
                }
            }

        }

        protected override void Dispose(bool disposing)
        {
            // Controls on the form are released by the base class; this disposes only the
            // components registered in the container.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // Always called, so the form's own resources are released even when disposing is false
            // or components is null.
            base.Dispose(disposing);
        }

        /// <summary>
        /// treeSearch shares focus, expand and drag handlers with treeList1. The function,
        /// procedure and view trees only share the context menu.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMain));
            DevExpress.XtraBars.Ribbon.GalleryItemGroup galleryItemGroup1 = new DevExpress.XtraBars.Ribbon.GalleryItemGroup();
            DevExpress.XtraBars.Ribbon.GalleryItemGroup galleryItemGroup2 = new DevExpress.XtraBars.Ribbon.GalleryItemGroup();
            this.repositoryItemButtonEdit2 = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.defaultLookAndFeel1 = new DevExpress.LookAndFeel.DefaultLookAndFeel(this.components);
            this.xtraTabbedMdiManager1 = new DevExpress.XtraTabbedMdi.XtraTabbedMdiManager(this.components);
            this.imageCollection1 = new DevExpress.Utils.ImageCollection(this.components);
            this.ribbonControl1 = new DevExpress.XtraBars.Ribbon.RibbonControl();
            this.applicationMenu1 = new DevExpress.XtraBars.Ribbon.ApplicationMenu(this.components);
            this.barButtonItem4 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonGroup1 = new DevExpress.XtraBars.BarButtonGroup();
            this.barStaticItem1 = new DevExpress.XtraBars.BarStaticItem();
            this.barEditItem2 = new DevExpress.XtraBars.BarEditItem();
            this.repositoryItemTextEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.barEditItem3 = new DevExpress.XtraBars.BarEditItem();
            this.repositoryItemTextEdit2 = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.barEditItem4 = new DevExpress.XtraBars.BarEditItem();
            this.repositoryItemTextEdit3 = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.barEditItem5 = new DevExpress.XtraBars.BarEditItem();
            this.repositoryItemTextEdit4 = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.barEditItem6 = new DevExpress.XtraBars.BarEditItem();
            this.repositoryItemTextEdit5 = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.barEditItem7 = new DevExpress.XtraBars.BarEditItem();
            this.repositoryItemTextEdit6 = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.barButtonItem1 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem2 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem3 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem5 = new DevExpress.XtraBars.BarButtonItem();
            this.rgbiSkins = new DevExpress.XtraBars.RibbonGalleryBarItem();
            this.barButtonItem6 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem7 = new DevExpress.XtraBars.BarButtonItem();
            this.barEditItem8 = new DevExpress.XtraBars.BarEditItem();
            this.barEditItem9 = new DevExpress.XtraBars.BarEditItem();
            this.repositoryItemButtonEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.btnEnCryption = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem8 = new DevExpress.XtraBars.BarButtonItem();
            this.menuSolution = new DevExpress.XtraBars.BarSubItem();
            this.btnNewSolution = new DevExpress.XtraBars.BarButtonItem();
            this.btnCurrentSolution = new DevExpress.XtraBars.BarButtonItem();
            this.btnSearch = new DevExpress.XtraBars.BarButtonItem();
            this.btnNewTable = new DevExpress.XtraBars.BarButtonItem();
            this.barListItem1 = new DevExpress.XtraBars.BarListItem();
            this.barStaticItem2 = new DevExpress.XtraBars.BarStaticItem();
            this.txtSolution = new DevExpress.XtraBars.BarStaticItem();
            this.barButtonItem9 = new DevExpress.XtraBars.BarButtonItem();
            this.btnRefresh = new DevExpress.XtraBars.BarButtonItem();
            this.btnIE = new DevExpress.XtraBars.BarButtonItem();
            this.btnHide = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem10 = new DevExpress.XtraBars.BarButtonItem();
            this.btnRss = new DevExpress.XtraBars.BarButtonItem();
            this.findCode = new DevExpress.XtraBars.BarButtonItem();
            this.FileEncode = new DevExpress.XtraBars.BarButtonItem();
            this.ribbonPage1 = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.ribbonPageGroup1 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.ribbonPageGroup2 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.ribbonPageGroup3 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.ribbonPageGroup4 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.repositoryItemHyperLinkEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemHyperLinkEdit();
            this.ribbonStatusBar1 = new DevExpress.XtraBars.Ribbon.RibbonStatusBar();
            this.dockManager1 = new DevExpress.XtraBars.Docking.DockManager(this.components);
            this.hideContainerLeft = new DevExpress.XtraBars.Docking.AutoHideContainer();
            this.dockPanel2 = new DevExpress.XtraBars.Docking.DockPanel();
            this.dockPanel2_Container = new DevExpress.XtraBars.Docking.ControlContainer();
            this.treeSearch = new DevExpress.XtraTreeList.TreeList();
            this.treeColumn = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.imageCollection2 = new DevExpress.Utils.ImageCollection(this.components);
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menuSearch = new System.Windows.Forms.ToolStripMenuItem();
            this.修改表结构ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.生成代码ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.btnDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.编写脚本ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.btnCreateScript_Select = new System.Windows.Forms.ToolStripMenuItem();
            this.btnCreateScript_Insert = new System.Windows.Forms.ToolStripMenuItem();
            this.btnCreateScript_Update = new System.Windows.Forms.ToolStripMenuItem();
            this.btnCreateScript_Delete = new System.Windows.Forms.ToolStripMenuItem();
            this.btnCreateScript_Create = new System.Windows.Forms.ToolStripMenuItem();
            this.txtSearch = new DevExpress.XtraEditors.TextEdit();
            this.navBarControl1 = new DevExpress.XtraNavBar.NavBarControl();
            this.dockpanelSchema = new DevExpress.XtraBars.Docking.DockPanel();
            this.dockPanel1_Container = new DevExpress.XtraBars.Docking.ControlContainer();
            this.treeList1 = new DevExpress.XtraTreeList.TreeList();
            this.treeListColumn1 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.dockpanelFunction = new DevExpress.XtraBars.Docking.DockPanel();
            this.dockPanel3_Container = new DevExpress.XtraBars.Docking.ControlContainer();
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.treeFunction = new DevExpress.XtraTreeList.TreeList();
            this.treeListColumn5 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.dockpanelView = new DevExpress.XtraBars.Docking.DockPanel();
            this.controlContainer2 = new DevExpress.XtraBars.Docking.ControlContainer();
            this.panelControl3 = new DevExpress.XtraEditors.PanelControl();
            this.treeView = new DevExpress.XtraTreeList.TreeList();
            this.treeListColumn7 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.dockpanelSP = new DevExpress.XtraBars.Docking.DockPanel();
            this.controlContainer1 = new DevExpress.XtraBars.Docking.ControlContainer();
            this.panelControl2 = new DevExpress.XtraEditors.PanelControl();
            this.treeSP = new DevExpress.XtraTreeList.TreeList();
            this.treeListColumn6 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.btnQCode = new DevExpress.XtraBars.BarButtonItem();
            this.treeListColumn2 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeList2 = new DevExpress.XtraTreeList.TreeList();
            this.treeListColumn3 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeList4 = new DevExpress.XtraTreeList.TreeList();
            this.treeListColumn4 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemButtonEdit2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabbedMdiManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageCollection1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.applicationMenu1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemButtonEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemHyperLinkEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dockManager1)).BeginInit();
            this.hideContainerLeft.SuspendLayout();
            this.dockPanel2.SuspendLayout();
            this.dockPanel2_Container.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.treeSearch)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageCollection2)).BeginInit();
            this.contextMenuStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtSearch.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.navBarControl1)).BeginInit();
            this.dockpanelSchema.SuspendLayout();
            this.dockPanel1_Container.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.treeList1)).BeginInit();
            this.dockpanelFunction.SuspendLayout();
            this.dockPanel3_Container.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.treeFunction)).BeginInit();
            this.dockpanelView.SuspendLayout();
            this.controlContainer2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl3)).BeginInit();
            this.panelControl3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.treeView)).BeginInit();
            this.dockpanelSP.SuspendLayout();
            this.controlContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl2)).BeginInit();
            this.panelControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.treeSP)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.treeList2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.treeList4)).BeginInit();
            this.SuspendLayout();

            this.repositoryItemButtonEdit2.AutoHeight = false;
            this.repositoryItemButtonEdit2.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.repositoryItemButtonEdit2.Name = "repositoryItemButtonEdit2";

            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "vcdgear.ico");
            this.imageList1.Images.SetKeyName(1, "");
            this.imageList1.Images.SetKeyName(2, "");
            this.imageList1.Images.SetKeyName(3, "");
            this.imageList1.Images.SetKeyName(4, "Folder_with_file.png");
            this.imageList1.Images.SetKeyName(5, "Cookies.png");
            this.imageList1.Images.SetKeyName(6, "succ.ico");
            this.imageList1.Images.SetKeyName(7, "Document-Text.png");
            this.imageList1.Images.SetKeyName(8, "Binding.png");
            this.imageList1.Images.SetKeyName(9, "Refresh.ico");
            this.imageList1.Images.SetKeyName(10, "CrossBrowser.png");
            this.imageList1.Images.SetKeyName(11, "Directions.png");
            this.imageList1.Images.SetKeyName(12, "rss.ico");
            this.imageList1.Images.SetKeyName(13, "icon_magnifyingGlass.png");
            this.imageList1.Images.SetKeyName(14, "Appearance.png");

            this.defaultLookAndFeel1.LookAndFeel.SkinName = "Black";

            this.xtraTabbedMdiManager1.MdiParent = this;

            this.imageCollection1.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("imageCollection1.ImageStream")));

            this.ribbonControl1.ApplicationButtonDropDownControl = this.applicationMenu1;
            this.ribbonControl1.ApplicationButtonKeyTip = "";
            this.ribbonControl1.ApplicationIcon = global::WinAutoCode.Properties.Resources.vcdgear;
            this.ribbonControl1.Images = this.imageList1;
            this.ribbonControl1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.barButtonItem4,
            this.barButtonGroup1,
            this.barStaticItem1,
            this.barEditItem2,
            this.barEditItem3,
            this.barEditItem4,
            this.barEditItem5,
            this.barEditItem6,
            this.barEditItem7,
            this.barButtonItem1,
            this.barButtonItem2,
            this.barButtonItem3,
            this.barButtonItem5,
            this.rgbiSkins,
            this.barButtonItem6,
            this.barButtonItem7,
            this.barEditItem8,
            this.barEditItem9,
            this.btnEnCryption,
            this.barButtonItem8,
            this.menuSolution,
            this.btnNewSolution,
            this.btnSearch,
            this.btnNewTable,
            this.barListItem1,
            this.barStaticItem2,
            this.txtSolution,
            this.barButtonItem9,
            this.btnCurrentSolution,
            this.btnRefresh,
            this.btnIE,
            this.btnHide,
            this.barButtonItem10,
            this.btnRss,
            this.findCode,
            this.FileEncode});
            this.ribbonControl1.LargeImages = this.imageList1;
            this.ribbonControl1.Location = new System.Drawing.Point(0, 0);
            this.ribbonControl1.MaxItemId = 43;
            this.ribbonControl1.Name = "ribbonControl1";
            this.ribbonControl1.Pages.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPage[] {
            this.ribbonPage1});
            this.ribbonControl1.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemHyperLinkEdit1,
            this.repositoryItemTextEdit1,
            this.repositoryItemTextEdit2,
            this.repositoryItemTextEdit3,
            this.repositoryItemTextEdit4,
            this.repositoryItemTextEdit5,
            this.repositoryItemTextEdit6,
            this.repositoryItemButtonEdit1});
            this.ribbonControl1.SelectedPage = this.ribbonPage1;
            this.ribbonControl1.Size = new System.Drawing.Size(948, 153);
            this.ribbonControl1.StatusBar = this.ribbonStatusBar1;
            this.ribbonControl1.Toolbar.ItemLinks.Add(this.btnHide);

            this.applicationMenu1.BottomPaneControlContainer = null;
            this.applicationMenu1.Name = "applicationMenu1";
            this.applicationMenu1.Ribbon = this.ribbonControl1;
            this.applicationMenu1.RightPaneControlContainer = null;
            this.applicationMenu1.RightPaneWidth = 240;

            this.barButtonItem4.Caption = "设置";
            this.barButtonItem4.Id = 3;
            this.barButtonItem4.LargeImageIndex = 1;
            this.barButtonItem4.Name = "barButtonItem4";

            this.barButtonGroup1.Caption = "barButtonGroup1";
            this.barButtonGroup1.Id = 4;
            this.barButtonGroup1.Name = "barButtonGroup1";

            this.barStaticItem1.Caption = "星河代码工具包 1.0";
            this.barStaticItem1.Id = 5;
            this.barStaticItem1.Name = "barStaticItem1";
            this.barStaticItem1.TextAlignment = System.Drawing.StringAlignment.Near;

            this.barEditItem2.Caption = "服务器  ";
            this.barEditItem2.Edit = this.repositoryItemTextEdit1;
            this.barEditItem2.Id = 8;
            this.barEditItem2.Name = "barEditItem2";
            this.barEditItem2.Width = 160;

            this.repositoryItemTextEdit1.AutoHeight = false;
            this.repositoryItemTextEdit1.Name = "repositoryItemTextEdit1";

            this.barEditItem3.Caption = "用户名  ";
            this.barEditItem3.Edit = this.repositoryItemTextEdit2;
            this.barEditItem3.Id = 9;
            this.barEditItem3.Name = "barEditItem3";
            this.barEditItem3.Width = 160;

            this.repositoryItemTextEdit2.AutoHeight = false;
            this.repositoryItemTextEdit2.Name = "repositoryItemTextEdit2";

            this.barEditItem4.Caption = "密   码  ";
            this.barEditItem4.Edit = this.repositoryItemTextEdit3;
            this.barEditItem4.Id = 10;
            this.barEditItem4.Name = "barEditItem4";
            this.barEditItem4.Width = 160;

            this.repositoryItemTextEdit3.AutoHeight = false;
            this.repositoryItemTextEdit3.Name = "repositoryItemTextEdit3";

            this.barEditItem5.Caption = "命名空间 ";
            this.barEditItem5.Edit = this.repositoryItemTextEdit4;
            this.barEditItem5.Id = 11;
            this.barEditItem5.Name = "barEditItem5";
            this.barEditItem5.Width = 160;

            this.repositoryItemTextEdit4.AutoHeight = false;
            this.repositoryItemTextEdit4.Name = "repositoryItemTextEdit4";

            this.barEditItem6.Caption = "类      名 ";
            this.barEditItem6.Edit = this.repositoryItemTextEdit5;
            this.barEditItem6.Id = 12;
            this.barEditItem6.Name = "barEditItem6";
            this.barEditItem6.Width = 160;

            this.repositoryItemTextEdit5.AutoHeight = false;
            this.repositoryItemTextEdit5.Name = "repositoryItemTextEdit5";

            this.barEditItem7.Caption = "barEditItem7";
            this.barEditItem7.Edit = this.repositoryItemTextEdit6;
            this.barEditItem7.Id = 13;
            this.barEditItem7.Name = "barEditItem7";
            this.barEditItem7.Width = 160;

            this.repositoryItemTextEdit6.AutoHeight = false;
            this.repositoryItemTextEdit6.Name = "repositoryItemTextEdit6";

            this.barButtonItem1.Caption = "执行";
            this.barButtonItem1.Id = 14;
            this.barButtonItem1.ItemShortcut = new DevExpress.XtraBars.BarShortcut(System.Windows.Forms.Keys.F5);
            this.barButtonItem1.LargeImageIndex = 6;
            this.barButtonItem1.Name = "barButtonItem1";
            this.barButtonItem1.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnExcuteSQL_ItemClick);

            this.barButtonItem2.Caption = "自动匹配";
            this.barButtonItem2.Id = 15;
            this.barButtonItem2.Name = "barButtonItem2";

            this.barButtonItem3.Caption = "页面生成";
            this.barButtonItem3.Id = 16;
            this.barButtonItem3.Name = "barButtonItem3";

            this.barButtonItem5.Caption = "BU生成";
            this.barButtonItem5.Id = 17;
            this.barButtonItem5.Name = "barButtonItem5";

            this.rgbiSkins.Caption = "Skins";
            this.rgbiSkins.Gallery.AllowHoverImages = true;
            this.rgbiSkins.Gallery.Appearance.ItemCaption.Options.UseFont = true;
            this.rgbiSkins.Gallery.Appearance.ItemCaption.Options.UseTextOptions = true;
            this.rgbiSkins.Gallery.Appearance.ItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.rgbiSkins.Gallery.ColumnCount = 4;
            this.rgbiSkins.Gallery.FixedHoverImageSize = false;
            galleryItemGroup1.Caption = "Main Skins";
            galleryItemGroup2.Caption = "Office Skins";
            this.rgbiSkins.Gallery.Groups.AddRange(new DevExpress.XtraBars.Ribbon.GalleryItemGroup[] {
            galleryItemGroup1,
            galleryItemGroup2});
            this.rgbiSkins.Gallery.ImageSize = new System.Drawing.Size(32, 17);
            this.rgbiSkins.Gallery.ItemImageLocation = DevExpress.Utils.Locations.Top;
            this.rgbiSkins.Gallery.RowCount = 4;
            this.rgbiSkins.Id = 18;
            this.rgbiSkins.Name = "rgbiSkins";
            this.rgbiSkins.GalleryInitDropDownGallery += new DevExpress.XtraBars.Ribbon.InplaceGalleryEventHandler(this.rgbiSkins_Gallery_InitDropDownGallery);
            this.rgbiSkins.GalleryItemClick += new DevExpress.XtraBars.Ribbon.GalleryItemClickEventHandler(this.rgbiSkins_Gallery_ItemClick);

            this.barButtonItem6.Caption = "barButtonItem6";
            this.barButtonItem6.Id = 19;
            this.barButtonItem6.Name = "barButtonItem6";

            this.barButtonItem7.Caption = "barButtonItem7";
            this.barButtonItem7.Id = 20;
            this.barButtonItem7.Name = "barButtonItem7";

            this.barEditItem8.Caption = "barEditItem8";
            this.barEditItem8.Edit = this.repositoryItemButtonEdit2;
            this.barEditItem8.Id = 21;
            this.barEditItem8.Name = "barEditItem8";

            this.barEditItem9.Caption = "保存地址 ";
            this.barEditItem9.Edit = this.repositoryItemButtonEdit1;
            this.barEditItem9.Id = 22;
            this.barEditItem9.Name = "barEditItem9";
            this.barEditItem9.Width = 160;

            this.repositoryItemButtonEdit1.AutoHeight = false;
            this.repositoryItemButtonEdit1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.repositoryItemButtonEdit1.Name = "repositoryItemButtonEdit1";

            this.btnEnCryption.Caption = "配置文件";
            this.btnEnCryption.Id = 23;
            this.btnEnCryption.LargeImageIndex = 3;
            this.btnEnCryption.Name = "btnEnCryption";
            this.btnEnCryption.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnEnCryption_ItemClick);

            this.barButtonItem8.Caption = "打开方案";
            this.barButtonItem8.Id = 24;
            this.barButtonItem8.Name = "barButtonItem8";

            this.menuSolution.Caption = "打开方案";
            this.menuSolution.Id = 25;
            this.menuSolution.LargeImageIndex = 4;
            this.menuSolution.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.btnNewSolution),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnCurrentSolution)});
            this.menuSolution.Name = "menuSolution";

            this.btnNewSolution.Caption = "新建方案";
            this.btnNewSolution.Id = 26;
            this.btnNewSolution.Name = "btnNewSolution";
            this.btnNewSolution.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnNewSolution_ItemClick);

            this.btnCurrentSolution.Caption = "显示当前方案";
            this.btnCurrentSolution.Id = 34;
            this.btnCurrentSolution.Name = "btnCurrentSolution";
            this.btnCurrentSolution.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnCurrentSolution_ItemClick);

            this.btnSearch.Caption = "新建查询";
            this.btnSearch.Id = 27;
            this.btnSearch.LargeImageIndex = 7;
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnSearch_ItemClick);

            this.btnNewTable.Caption = "新建表";
            this.btnNewTable.Id = 28;
            this.btnNewTable.LargeImageIndex = 8;
            this.btnNewTable.Name = "btnNewTable";
            this.btnNewTable.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnNewTable_ItemClick);

            this.barListItem1.Id = 29;
            this.barListItem1.Name = "barListItem1";

            this.barStaticItem2.Caption = "星河软件有限公司 www.xinghe.example";
            this.barStaticItem2.Id = 30;
            this.barStaticItem2.Name = "barStaticItem2";
            this.barStaticItem2.TextAlignment = System.Drawing.StringAlignment.Near;

            this.txtSolution.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            this.txtSolution.Caption = "当前无打开的方案";
            this.txtSolution.Id = 31;
            this.txtSolution.Name = "txtSolution";
            this.txtSolution.TextAlignment = System.Drawing.StringAlignment.Center;

            this.barButtonItem9.Caption = "常用代码";
            this.barButtonItem9.Id = 33;
            this.barButtonItem9.LargeImageIndex = 5;
            this.barButtonItem9.Name = "barButtonItem9";
            this.barButtonItem9.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnQCode_ItemClick);

            this.btnRefresh.Caption = "刷新";
            this.btnRefresh.Id = 35;
            this.btnRefresh.LargeImageIndex = 9;
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnRefresh_ItemClick);

            this.btnIE.Caption = "IE浏览";
            this.btnIE.Id = 36;
            this.btnIE.LargeImageIndex = 10;
            this.btnIE.Name = "btnIE";
            this.btnIE.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnIE_ItemClick);

            this.btnHide.Caption = "窗口最大化";
            this.btnHide.Id = 37;
            this.btnHide.ItemShortcut = new DevExpress.XtraBars.BarShortcut(System.Windows.Forms.Keys.F11);
            this.btnHide.LargeImageIndex = 11;
            this.btnHide.Name = "btnHide";
            this.btnHide.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnHide_ItemClick);

            this.barButtonItem10.Caption = "barButtonItem10";
            this.barButtonItem10.Id = 38;
            this.barButtonItem10.Name = "barButtonItem10";

            this.btnRss.Caption = "RSS阅读器";
            this.btnRss.Id = 39;
            this.btnRss.LargeImageIndex = 12;
            this.btnRss.Name = "btnRss";
            this.btnRss.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnRss_ItemClick);

            this.findCode.Caption = "字符查找";
            this.findCode.Id = 40;
            this.findCode.ImageIndex = 13;
            this.findCode.LargeImageIndex = 13;
            this.findCode.Name = "findCode";
            this.findCode.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.findCode_ItemClick);

            this.FileEncode.Caption = "编码转换";
            this.FileEncode.Id = 41;
            this.FileEncode.ImageIndex = 14;
            this.FileEncode.LargeImageIndex = 14;
            this.FileEncode.Name = "FileEncode";
            this.FileEncode.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.FileEncode_ItemClick);

            this.ribbonPage1.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.ribbonPageGroup1,
            this.ribbonPageGroup2,
            this.ribbonPageGroup3,
            this.ribbonPageGroup4});
            this.ribbonPage1.KeyTip = "";
            this.ribbonPage1.Name = "ribbonPage1";
            this.ribbonPage1.Text = "星河工具包";

            this.ribbonPageGroup1.ItemLinks.Add(this.menuSolution);
            this.ribbonPageGroup1.ItemLinks.Add(this.btnEnCryption);
            this.ribbonPageGroup1.ItemLinks.Add(this.barButtonItem9);
            this.ribbonPageGroup1.ItemLinks.Add(this.btnRss);
            this.ribbonPageGroup1.KeyTip = "";
            this.ribbonPageGroup1.Name = "ribbonPageGroup1";
            this.ribbonPageGroup1.Text = "代码功能";

            this.ribbonPageGroup2.ItemLinks.Add(this.btnIE);
            this.ribbonPageGroup2.ItemLinks.Add(this.btnRefresh);
            this.ribbonPageGroup2.ItemLinks.Add(this.btnHide);
            this.ribbonPageGroup2.ItemLinks.Add(this.findCode);
            this.ribbonPageGroup2.ItemLinks.Add(this.FileEncode);
            this.ribbonPageGroup2.KeyTip = "";
            this.ribbonPageGroup2.Name = "ribbonPageGroup2";
            this.ribbonPageGroup2.Text = "常用功能";

            this.ribbonPageGroup3.ItemLinks.Add(this.barButtonItem1);
            this.ribbonPageGroup3.ItemLinks.Add(this.btnSearch);
            this.ribbonPageGroup3.ItemLinks.Add(this.btnNewTable);
            this.ribbonPageGroup3.KeyTip = "";
            this.ribbonPageGroup3.Name = "ribbonPageGroup3";
            this.ribbonPageGroup3.Text = "SQL功能";

            this.ribbonPageGroup4.ItemLinks.Add(this.rgbiSkins);
            this.ribbonPageGroup4.KeyTip = "";
            this.ribbonPageGroup4.Name = "ribbonPageGroup4";
            this.ribbonPageGroup4.Text = "皮肤管理";

            this.repositoryItemHyperLinkEdit1.AutoHeight = false;
            this.repositoryItemHyperLinkEdit1.Name = "repositoryItemHyperLinkEdit1";

            this.ribbonStatusBar1.ItemLinks.Add(this.barStaticItem1);
            this.ribbonStatusBar1.ItemLinks.Add(this.barStaticItem2);
            this.ribbonStatusBar1.ItemLinks.Add(this.txtSolution);
            this.ribbonStatusBar1.Location = new System.Drawing.Point(0, 706);
            this.ribbonStatusBar1.Name = "ribbonStatusBar1";
            this.ribbonStatusBar1.Ribbon = this.ribbonControl1;
            this.ribbonStatusBar1.Size = new System.Drawing.Size(948, 24);

            this.dockManager1.AutoHideContainers.AddRange(new DevExpress.XtraBars.Docking.AutoHideContainer[] {
            this.hideContainerLeft});
            this.dockManager1.Form = this;
            this.dockManager1.TopZIndexControls.AddRange(new string[] {
            "DevExpress.XtraBars.BarDockControl",
            "System.Windows.Forms.StatusBar",
            "DevExpress.XtraBars.Ribbon.RibbonStatusBar",
            "DevExpress.XtraBars.Ribbon.RibbonControl"});

            this.hideContainerLeft.Controls.Add(this.dockPanel2);
            this.hideContainerLeft.Controls.Add(this.dockpanelSchema);
            this.hideContainerLeft.Controls.Add(this.dockpanelFunction);
            this.hideContainerLeft.Controls.Add(this.dockpanelView);
            this.hideContainerLeft.Controls.Add(this.dockpanelSP);
            this.hideContainerLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.hideContainerLeft.Location = new System.Drawing.Point(0, 153);
            this.hideContainerLeft.Name = "hideContainerLeft";
            this.hideContainerLeft.Size = new System.Drawing.Size(20, 553);
            this.hideContainerLeft.Click += new System.EventHandler(this.hideContainerLeft_Click);

            this.dockPanel2.Controls.Add(this.dockPanel2_Container);
            this.dockPanel2.Dock = DevExpress.XtraBars.Docking.DockingStyle.Left;
            this.dockPanel2.ID = new System.Guid("50ad5e3e-9893-4a92-a8f4-589f68ab057d");
            this.dockPanel2.Location = new System.Drawing.Point(0, 0);
            this.dockPanel2.Name = "dockPanel2";
            this.dockPanel2.SavedDock = DevExpress.XtraBars.Docking.DockingStyle.Left;
            this.dockPanel2.SavedIndex = 1;
            this.dockPanel2.Size = new System.Drawing.Size(193, 553);
            this.dockPanel2.Text = "检索表结构";
            this.dockPanel2.Visibility = DevExpress.XtraBars.Docking.DockVisibility.AutoHide;

            this.dockPanel2_Container.Controls.Add(this.treeSearch);
            this.dockPanel2_Container.Controls.Add(this.txtSearch);
            this.dockPanel2_Container.Controls.Add(this.navBarControl1);
            this.dockPanel2_Container.Location = new System.Drawing.Point(3, 29);
            this.dockPanel2_Container.Name = "dockPanel2_Container";
            this.dockPanel2_Container.Size = new System.Drawing.Size(187, 521);
            this.dockPanel2_Container.TabIndex = 0;

            this.treeSearch.Appearance.SelectedRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.treeSearch.Appearance.SelectedRow.ForeColor = System.Drawing.Color.White;
            this.treeSearch.Appearance.SelectedRow.Options.UseBackColor = true;
            this.treeSearch.Appearance.SelectedRow.Options.UseForeColor = true;
            this.treeSearch.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.treeColumn});
            this.treeSearch.ColumnsImageList = this.imageCollection2;
            this.treeSearch.ContextMenuStrip = this.contextMenuStrip1;
            this.treeSearch.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeSearch.Location = new System.Drawing.Point(0, 21);
            this.treeSearch.Name = "treeSearch";
            this.treeSearch.OptionsSelection.InvertSelection = true;
            this.treeSearch.OptionsView.ShowColumns = false;
            this.treeSearch.OptionsView.ShowHorzLines = false;
            this.treeSearch.OptionsView.ShowIndicator = false;
            this.treeSearch.OptionsView.ShowVertLines = false;
            this.treeSearch.SelectImageList = this.imageCollection2;
            this.treeSearch.Size = new System.Drawing.Size(187, 500);
            this.treeSearch.TabIndex = 1;
            this.treeSearch.FocusedNodeChanged += new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(this.treeList1_FocusedNodeChanged);
            this.treeSearch.BeforeExpand += new DevExpress.XtraTreeList.BeforeExpandEventHandler(this.treeList1_BeforeExpand);
            this.treeSearch.MouseMove += new System.Windows.Forms.MouseEventHandler(this.treeList1_MouseMove);

            this.treeColumn.Caption = "treeListColumn3";
            this.treeColumn.FieldName = "treeListColumn3";
            this.treeColumn.MinWidth = 46;
            this.treeColumn.Name = "treeColumn";
            this.treeColumn.OptionsColumn.AllowEdit = false;
            this.treeColumn.OptionsColumn.AllowMove = false;
            this.treeColumn.OptionsColumn.ReadOnly = true;
            this.treeColumn.Visible = true;
            this.treeColumn.VisibleIndex = 0;

            this.imageCollection2.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("imageCollection2.ImageStream")));

            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuSearch,
            this.修改表结构ToolStripMenuItem,
            this.生成代码ToolStripMenuItem,
            this.btnDelete,
            this.编写脚本ToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(137, 114);
            this.contextMenuStrip1.Closed += new System.Windows.Forms.ToolStripDropDownClosedEventHandler(this.contextMenuStrip1_Closed);
            this.contextMenuStrip1.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip1_Opening);

            this.menuSearch.Name = "menuSearch";
            this.menuSearch.Size = new System.Drawing.Size(136, 22);
            this.menuSearch.Text = "新建查询";
            this.menuSearch.Click += new System.EventHandler(this.menuSearch_Click);

            this.修改表结构ToolStripMenuItem.Name = "修改表结构ToolStripMenuItem";
            this.修改表结构ToolStripMenuItem.Size = new System.Drawing.Size(136, 22);
            this.修改表结构ToolStripMenuItem.Text = "修改表结构";
            this.修改表结构ToolStripMenuItem.Click += new System.EventHandler(this.修改表结构ToolStripMenuItem_Click);

            this.生成代码ToolStripMenuItem.Name = "生成代码ToolStripMenuItem";
            this.生成代码ToolStripMenuItem.Size = new System.Drawing.Size(136, 22);
            this.生成代码ToolStripMenuItem.Text = "生成代码";
            this.生成代码ToolStripMenuItem.Click += new System.EventHandler(this.生成代码ToolStripMenuItem_Click);

            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(136, 22);
            this.btnDelete.Text = "删除";
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);

            this.编写脚本ToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnCreateScript_Select,
            this.btnCreateScript_Insert,
            this.btnCreateScript_Update,
            this.btnCreateScript_Delete,
            this.btnCreateScript_Create});
            this.编写脚本ToolStripMenuItem.Name = "编写脚本ToolStripMenuItem";
            this.编写脚本ToolStripMenuItem.Size = new System.Drawing.Size(136, 22);
            this.编写脚本ToolStripMenuItem.Text = "编写脚本";

            this.btnCreateScript_Select.Name = "btnCreateScript_Select";
            this.btnCreateScript_Select.Size = new System.Drawing.Size(123, 22);
            this.btnCreateScript_Select.Text = "SELECT";
            this.btnCreateScript_Select.Click += new System.EventHandler(this.btnCreateScript_Click);

            this.btnCreateScript_Insert.Name = "btnCreateScript_Insert";
            this.btnCreateScript_Insert.Size = new System.Drawing.Size(123, 22);
            this.btnCreateScript_Insert.Text = "INSERT";
            this.btnCreateScript_Insert.Click += new System.EventHandler(this.btnCreateScript_Click);

            this.btnCreateScript_Update.Name = "btnCreateScript_Update";
            this.btnCreateScript_Update.Size = new System.Drawing.Size(123, 22);
            this.btnCreateScript_Update.Text = "UPDATE";
            this.btnCreateScript_Update.Click += new System.EventHandler(this.btnCreateScript_Click);

            this.btnCreateScript_Delete.Name = "btnCreateScript_Delete";
            this.btnCreateScript_Delete.Size = new System.Drawing.Size(123, 22);
            this.btnCreateScript_Delete.Text = "DELETE";
            this.btnCreateScript_Delete.Click += new System.EventHandler(this.btnCreateScript_Click);

            this.btnCreateScript_Create.Name = "btnCreateScript_Create";
            this.btnCreateScript_Create.Size = new System.Drawing.Size(123, 22);
            this.btnCreateScript_Create.Text = "CREATE";
            this.btnCreateScript_Create.Click += new System.EventHandler(this.btnCreateScript_Click);

            this.txtSearch.Dock = System.Windows.Forms.DockStyle.Top;
            this.txtSearch.ImeMode = System.Windows.Forms.ImeMode.On;
            this.txtSearch.Location = new System.Drawing.Point(0, 0);
            this.txtSearch.Name = "txtSearch";
            this.txtSearch.Size = new System.Drawing.Size(187, 21);
            this.txtSearch.TabIndex = 2;
            this.txtSearch.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtSearch_KeyPress);
            this.txtSearch.TextChanged += new System.EventHandler(this.txtSearch_TextChanged);

            this.navBarControl1.ActiveGroup = null;
            this.navBarControl1.ContentButtonHint = null;
            this.navBarControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.navBarControl1.Location = new System.Drawing.Point(0, 0);
            this.navBarControl1.Name = "navBarControl1";
            this.navBarControl1.OptionsNavPane.ExpandedWidth = 194;
            this.navBarControl1.Size = new System.Drawing.Size(187, 521);
            this.navBarControl1.TabIndex = 0;
            this.navBarControl1.Text = "navBarControl1";

            this.dockpanelSchema.Controls.Add(this.dockPanel1_Container);
            this.dockpanelSchema.Dock = DevExpress.XtraBars.Docking.DockingStyle.Left;
            this.dockpanelSchema.ID = new System.Guid("f59f43ed-053a-4987-ade6-1be134fa78e1");
            this.dockpanelSchema.Location = new System.Drawing.Point(0, 0);
            this.dockpanelSchema.Name = "dockpanelSchema";
            this.dockpanelSchema.SavedDock = DevExpress.XtraBars.Docking.DockingStyle.Left;
            this.dockpanelSchema.SavedIndex = 2;
            this.dockpanelSchema.Size = new System.Drawing.Size(200, 553);
            this.dockpanelSchema.Text = "表结构";
            this.dockpanelSchema.Visibility = DevExpress.XtraBars.Docking.DockVisibility.AutoHide;

            this.dockPanel1_Container.Controls.Add(this.treeList1);
            this.dockPanel1_Container.Location = new System.Drawing.Point(3, 29);
            this.dockPanel1_Container.Name = "dockPanel1_Container";
            this.dockPanel1_Container.Size = new System.Drawing.Size(194, 521);
            this.dockPanel1_Container.TabIndex = 0;

            this.treeList1.Appearance.SelectedRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.treeList1.Appearance.SelectedRow.ForeColor = System.Drawing.Color.White;
            this.treeList1.Appearance.SelectedRow.Options.UseBackColor = true;
            this.treeList1.Appearance.SelectedRow.Options.UseForeColor = true;
            this.treeList1.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.treeListColumn1});
            this.treeList1.ColumnsImageList = this.imageCollection2;
            this.treeList1.ContextMenuStrip = this.contextMenuStrip1;
            this.treeList1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeList1.Location = new System.Drawing.Point(0, 0);
            this.treeList1.Name = "treeList1";
            this.treeList1.OptionsBehavior.AutoChangeParent = false;
            this.treeList1.OptionsBehavior.Editable = false;
            this.treeList1.OptionsMenu.EnableColumnMenu = false;
            this.treeList1.OptionsMenu.EnableFooterMenu = false;
            this.treeList1.OptionsSelection.InvertSelection = true;
            this.treeList1.OptionsView.ShowColumns = false;
            this.treeList1.OptionsView.ShowHorzLines = false;
            this.treeList1.OptionsView.ShowIndicator = false;
            this.treeList1.OptionsView.ShowVertLines = false;
            this.treeList1.SelectImageList = this.imageCollection2;
            this.treeList1.Size = new System.Drawing.Size(194, 521);
            this.treeList1.TabIndex = 0;
            this.treeList1.FocusedNodeChanged += new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(this.treeList1_FocusedNodeChanged);
            this.treeList1.BeforeExpand += new DevExpress.XtraTreeList.BeforeExpandEventHandler(this.treeList1_BeforeExpand);
            this.treeList1.DoubleClick += new System.EventHandler(this.treeList1_DoubleClick);
            this.treeList1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.treeList1_MouseMove);

            this.treeListColumn1.Caption = "treeListColumn1";
            this.treeListColumn1.FieldName = "treeListColumn1";
            this.treeListColumn1.MinWidth = 63;
            this.treeListColumn1.Name = "treeListColumn1";
            this.treeListColumn1.Visible = true;
            this.treeListColumn1.VisibleIndex = 0;
            this.treeListColumn1.Width = 111;

            this.dockpanelFunction.Controls.Add(this.dockPanel3_Container);
            this.dockpanelFunction.Dock = DevExpress.XtraBars.Docking.DockingStyle.Left;
            this.dockpanelFunction.ID = new System.Guid("9b6bc69b-4d7b-4e87-b2b9-c6d66c19cd56");
            this.dockpanelFunction.Location = new System.Drawing.Point(-219, 0);
            this.dockpanelFunction.Name = "dockpanelFunction";
            this.dockpanelFunction.SavedDock = DevExpress.XtraBars.Docking.DockingStyle.Left;
            this.dockpanelFunction.SavedIndex = 0;
            this.dockpanelFunction.Size = new System.Drawing.Size(219, 553);
            this.dockpanelFunction.Text = "函数";
            this.dockpanelFunction.Visibility = DevExpress.XtraBars.Docking.DockVisibility.AutoHide;

            this.dockPanel3_Container.Controls.Add(this.panelControl1);
            this.dockPanel3_Container.Location = new System.Drawing.Point(3, 29);
            this.dockPanel3_Container.Name = "dockPanel3_Container";
            this.dockPanel3_Container.Size = new System.Drawing.Size(213, 521);
            this.dockPanel3_Container.TabIndex = 0;

            this.panelControl1.Controls.Add(this.treeFunction);
            this.panelControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelControl1.Location = new System.Drawing.Point(0, 0);
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Size = new System.Drawing.Size(213, 521);
            this.panelControl1.TabIndex = 0;

            this.treeFunction.Appearance.SelectedRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.treeFunction.Appearance.SelectedRow.ForeColor = System.Drawing.Color.White;
            this.treeFunction.Appearance.SelectedRow.Options.UseBackColor = true;
            this.treeFunction.Appearance.SelectedRow.Options.UseForeColor = true;
            this.treeFunction.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.treeListColumn5});
            this.treeFunction.ColumnsImageList = this.imageCollection2;
            this.treeFunction.ContextMenuStrip = this.contextMenuStrip1;
            this.treeFunction.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeFunction.Location = new System.Drawing.Point(2, 2);
            this.treeFunction.Name = "treeFunction";
            this.treeFunction.OptionsBehavior.AutoChangeParent = false;
            this.treeFunction.OptionsBehavior.Editable = false;
            this.treeFunction.OptionsMenu.EnableColumnMenu = false;
            this.treeFunction.OptionsMenu.EnableFooterMenu = false;
            this.treeFunction.OptionsSelection.InvertSelection = true;
            this.treeFunction.OptionsView.ShowColumns = false;
            this.treeFunction.OptionsView.ShowHorzLines = false;
            this.treeFunction.OptionsView.ShowIndicator = false;
            this.treeFunction.OptionsView.ShowVertLines = false;
            this.treeFunction.SelectImageList = this.imageCollection2;
            this.treeFunction.Size = new System.Drawing.Size(209, 517);
            this.treeFunction.TabIndex = 7;

            this.treeListColumn5.Caption = "treeListColumn1";
            this.treeListColumn5.FieldName = "treeListColumn1";
            this.treeListColumn5.MinWidth = 63;
            this.treeListColumn5.Name = "treeListColumn5";
            this.treeListColumn5.Visible = true;
            this.treeListColumn5.VisibleIndex = 0;
            this.treeListColumn5.Width = 111;

            this.dockpanelView.Controls.Add(this.controlContainer2);
            this.dockpanelView.Dock = DevExpress.XtraBars.Docking.DockingStyle.Left;
            this.dockpanelView.ID = new System.Guid("550a4cbb-f0a0-4f49-9f32-263a646157b8");
            this.dockpanelView.Location = new System.Drawing.Point(0, 0);
            this.dockpanelView.Name = "dockpanelView";
            this.dockpanelView.SavedDock = DevExpress.XtraBars.Docking.DockingStyle.Left;
            this.dockpanelView.SavedIndex = 0;
            this.dockpanelView.Size = new System.Drawing.Size(200, 553);
            this.dockpanelView.Text = "视图";
            this.dockpanelView.Visibility = DevExpress.XtraBars.Docking.DockVisibility.AutoHide;

            this.controlContainer2.Controls.Add(this.panelControl3);
            this.controlContainer2.Location = new System.Drawing.Point(3, 29);
            this.controlContainer2.Name = "controlContainer2";
            this.controlContainer2.Size = new System.Drawing.Size(194, 521);
            this.controlContainer2.TabIndex = 0;

            this.panelControl3.Controls.Add(this.treeView);
            this.panelControl3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelControl3.Location = new System.Drawing.Point(0, 0);
            this.panelControl3.Name = "panelControl3";
            this.panelControl3.Size = new System.Drawing.Size(194, 521);
            this.panelControl3.TabIndex = 0;

            this.treeView.Appearance.SelectedRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.treeView.Appearance.SelectedRow.ForeColor = System.Drawing.Color.White;
            this.treeView.Appearance.SelectedRow.Options.UseBackColor = true;
            this.treeView.Appearance.SelectedRow.Options.UseForeColor = true;
            this.treeView.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.treeListColumn7});
            this.treeView.ColumnsImageList = this.imageCollection2;
            this.treeView.ContextMenuStrip = this.contextMenuStrip1;
            this.treeView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeView.Location = new System.Drawing.Point(2, 2);
            this.treeView.Name = "treeView";
            this.treeView.OptionsBehavior.AutoChangeParent = false;
            this.treeView.OptionsBehavior.Editable = false;
            this.treeView.OptionsMenu.EnableColumnMenu = false;
            this.treeView.OptionsMenu.EnableFooterMenu = false;
            this.treeView.OptionsSelection.InvertSelection = true;
            this.treeView.OptionsView.ShowColumns = false;
            this.treeView.OptionsView.ShowHorzLines = false;
            this.treeView.OptionsView.ShowIndicator = false;
            this.treeView.OptionsView.ShowVertLines = false;
            this.treeView.SelectImageList = this.imageCollection2;
            this.treeView.Size = new System.Drawing.Size(190, 517);
            this.treeView.TabIndex = 2;

            this.treeListColumn7.Caption = "treeListColumn1";
            this.treeListColumn7.FieldName = "treeListColumn1";
            this.treeListColumn7.MinWidth = 63;
            this.treeListColumn7.Name = "treeListColumn7";
            this.treeListColumn7.Visible = true;
            this.treeListColumn7.VisibleIndex = 0;
            this.treeListColumn7.Width = 111;

            this.dockpanelSP.Controls.Add(this.controlContainer1);
            this.dockpanelSP.Dock = DevExpress.XtraBars.Docking.DockingStyle.Left;
            this.dockpanelSP.ID = new System.Guid("7b38bd2b-e4c5-4c23-8abd-2f309a43cc3e");
            this.dockpanelSP.Location = new System.Drawing.Point(0, 0);
            this.dockpanelSP.Name = "dockpanelSP";
            this.dockpanelSP.SavedDock = DevExpress.XtraBars.Docking.DockingStyle.Left;
            this.dockpanelSP.SavedIndex = 1;
            this.dockpanelSP.Size = new System.Drawing.Size(219, 553);
            this.dockpanelSP.Text = "存储过程";
            this.dockpanelSP.Visibility = DevExpress.XtraBars.Docking.DockVisibility.AutoHide;

            this.controlContainer1.Controls.Add(this.panelControl2);
            this.controlContainer1.Location = new System.Drawing.Point(3, 29);
            this.controlContainer1.Name = "controlContainer1";
            this.controlContainer1.Size = new System.Drawing.Size(213, 521);
            this.controlContainer1.TabIndex = 0;

            this.panelControl2.Controls.Add(this.treeSP);
            this.panelControl2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelControl2.Location = new System.Drawing.Point(0, 0);
            this.panelControl2.Name = "panelControl2";
            this.panelControl2.Size = new System.Drawing.Size(213, 521);
            this.panelControl2.TabIndex = 0;

            this.treeSP.Appearance.SelectedRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.treeSP.Appearance.SelectedRow.ForeColor = System.Drawing.Color.White;
            this.treeSP.Appearance.SelectedRow.Options.UseBackColor = true;
            this.treeSP.Appearance.SelectedRow.Options.UseForeColor = true;
            this.treeSP.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.treeListColumn6});
            this.treeSP.ColumnsImageList = this.imageCollection2;
            this.treeSP.ContextMenuStrip = this.contextMenuStrip1;
            this.treeSP.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeSP.Location = new System.Drawing.Point(2, 2);
            this.treeSP.Name = "treeSP";
            this.treeSP.OptionsBehavior.AutoChangeParent = false;
            this.treeSP.OptionsBehavior.Editable = false;
            this.treeSP.OptionsMenu.EnableColumnMenu = false;
            this.treeSP.OptionsMenu.EnableFooterMenu = false;
            this.treeSP.OptionsSelection.InvertSelection = true;
            this.treeSP.OptionsView.ShowColumns = false;
            this.treeSP.OptionsView.ShowHorzLines = false;
            this.treeSP.OptionsView.ShowIndicator = false;
            this.treeSP.OptionsView.ShowVertLines = false;
            this.treeSP.SelectImageList = this.imageCollection2;
            this.treeSP.Size = new System.Drawing.Size(209, 517);
            this.treeSP.TabIndex = 1;

            this.treeListColumn6.Caption = "treeListColumn1";
            this.treeListColumn6.FieldName = "treeListColumn1";
            this.treeListColumn6.MinWidth = 63;
            this.treeListColumn6.Name = "treeListColumn6";
            this.treeListColumn6.Visible = true;
            this.treeListColumn6.VisibleIndex = 0;
            this.treeListColumn6.Width = 111;

            this.btnQCode.Caption = "常用代码";
            this.btnQCode.Id = 2;
            this.btnQCode.LargeImageIndex = 2;
            this.btnQCode.Name = "btnQCode";

            this.treeListColumn2.Caption = "treeListColumn1";
            this.treeListColumn2.FieldName = "treeListColumn1";
            this.treeListColumn2.MinWidth = 63;
            this.treeListColumn2.Name = "treeListColumn2";
            this.treeListColumn2.Visible = true;
            this.treeListColumn2.VisibleIndex = 0;
            this.treeListColumn2.Width = 111;

            this.treeList2.Appearance.SelectedRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.treeList2.Appearance.SelectedRow.ForeColor = System.Drawing.Color.White;
            this.treeList2.Appearance.SelectedRow.Options.UseBackColor = true;
            this.treeList2.Appearance.SelectedRow.Options.UseForeColor = true;
            this.treeList2.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.treeListColumn3});
            this.treeList2.ColumnsImageList = this.imageCollection2;
            this.treeList2.ContextMenuStrip = this.contextMenuStrip1;
            this.treeList2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeList2.Location = new System.Drawing.Point(0, 0);
            this.treeList2.Name = "treeList2";
            this.treeList2.OptionsBehavior.AutoChangeParent = false;
            this.treeList2.OptionsBehavior.Editable = false;
            this.treeList2.OptionsMenu.EnableColumnMenu = false;
            this.treeList2.OptionsMenu.EnableFooterMenu = false;
            this.treeList2.OptionsSelection.InvertSelection = true;
            this.treeList2.OptionsView.ShowColumns = false;
            this.treeList2.OptionsView.ShowHorzLines = false;
            this.treeList2.OptionsView.ShowIndicator = false;
            this.treeList2.OptionsView.ShowVertLines = false;
            this.treeList2.SelectImageList = this.imageCollection2;
            this.treeList2.Size = new System.Drawing.Size(194, 521);
            this.treeList2.TabIndex = 0;

            this.treeListColumn3.Caption = "treeListColumn1";
            this.treeListColumn3.FieldName = "treeListColumn1";
            this.treeListColumn3.MinWidth = 63;
            this.treeListColumn3.Name = "treeListColumn3";
            this.treeListColumn3.Visible = true;
            this.treeListColumn3.VisibleIndex = 0;
            this.treeListColumn3.Width = 111;

            this.treeList4.Appearance.SelectedRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.treeList4.Appearance.SelectedRow.ForeColor = System.Drawing.Color.White;
            this.treeList4.Appearance.SelectedRow.Options.UseBackColor = true;
            this.treeList4.Appearance.SelectedRow.Options.UseForeColor = true;
            this.treeList4.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.treeListColumn4});
            this.treeList4.ColumnsImageList = this.imageCollection2;
            this.treeList4.ContextMenuStrip = this.contextMenuStrip1;
            this.treeList4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeList4.Location = new System.Drawing.Point(0, 0);
            this.treeList4.Name = "treeList4";
            this.treeList4.OptionsBehavior.AutoChangeParent = false;
            this.treeList4.OptionsBehavior.Editable = false;
            this.treeList4.OptionsMenu.EnableColumnMenu = false;
            this.treeList4.OptionsMenu.EnableFooterMenu = false;
            this.treeList4.OptionsSelection.InvertSelection = true;
            this.treeList4.OptionsView.ShowColumns = false;
            this.treeList4.OptionsView.ShowHorzLines = false;
            this.treeList4.OptionsView.ShowIndicator = false;
            this.treeList4.OptionsView.ShowVertLines = false;
            this.treeList4.SelectImageList = this.imageCollection2;
            this.treeList4.Size = new System.Drawing.Size(194, 521);
            this.treeList4.TabIndex = 0;

            this.treeListColumn4.Caption = "treeListColumn1";
            this.treeListColumn4.FieldName = "treeListColumn1";
            this.treeListColumn4.MinWidth = 63;
            this.treeListColumn4.Name = "treeListColumn4";
            this.treeListColumn4.Visible = true;
            this.treeListColumn4.VisibleIndex = 0;
            this.treeListColumn4.Width = 111;

            this.Appearance.Options.UseImage = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(948, 730);
            this.Controls.Add(this.hideContainerLeft);
            this.Controls.Add(this.ribbonStatusBar1);
            this.Controls.Add(this.ribbonControl1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.IsMdiContainer = true;
            this.MinimumSize = new System.Drawing.Size(956, 730);
            this.Name = "frmMain";
            this.Ribbon = this.ribbonControl1;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.StatusBar = this.ribbonStatusBar1;
            this.Text = "星河软件工具包 1.0";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.frmMain_Load);
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemButtonEdit2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabbedMdiManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageCollection1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.applicationMenu1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemButtonEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemHyperLinkEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dockManager1)).EndInit();
            this.hideContainerLeft.ResumeLayout(false);
            this.dockPanel2.ResumeLayout(false);
            this.dockPanel2_Container.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.treeSearch)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageCollection2)).EndInit();
            this.contextMenuStrip1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.txtSearch.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.navBarControl1)).EndInit();
            this.dockpanelSchema.ResumeLayout(false);
            this.dockPanel1_Container.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.treeList1)).EndInit();
            this.dockpanelFunction.ResumeLayout(false);
            this.dockPanel3_Container.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.treeFunction)).EndInit();
            this.dockpanelView.ResumeLayout(false);
            this.controlContainer2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl3)).EndInit();
            this.panelControl3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.treeView)).EndInit();
            this.dockpanelSP.ResumeLayout(false);
            this.controlContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl2)).EndInit();
            this.panelControl2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.treeSP)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.treeList2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.treeList4)).EndInit();
            this.ResumeLayout(false);

        }

    }
}
