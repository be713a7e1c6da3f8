namespace TELVONIA.ContractSoft
{
    public partial class MainFrame : DevExpress.XtraBars.Ribbon.RibbonForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager componentResourceManager = new System.ComponentModel.ComponentResourceManager(typeof(MainFrame));
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem1 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem1 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip1 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem2 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip2 = new DevExpress.Utils.SuperToolTip();
            DevExpress.XtraBars.Docking.CustomHeaderButtonImageOptions customHeaderButtonImageOptions1 = new DevExpress.XtraBars.Docking.CustomHeaderButtonImageOptions();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject1 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.XtraBars.Docking.CustomHeaderButtonImageOptions customHeaderButtonImageOptions2 = new DevExpress.XtraBars.Docking.CustomHeaderButtonImageOptions();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject2 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions1 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject3 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject4 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject5 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject6 = new DevExpress.Utils.SerializableAppearanceObject();
            ribbonControl1 = new DevExpress.XtraBars.Ribbon.RibbonControl();
            pmAppMain = new DevExpress.XtraBars.Ribbon.ApplicationMenu(components);
            barbtn_New = new DevExpress.XtraBars.BarButtonItem();
            barbtn_Open = new DevExpress.XtraBars.BarButtonItem();
            barbtn_Save = new DevExpress.XtraBars.BarButtonItem();
            barbtn_SaveAll = new DevExpress.XtraBars.BarButtonItem();
            bartn_CloseProj = new DevExpress.XtraBars.BarButtonItem();
            barbtn_Exit = new DevExpress.XtraBars.BarButtonItem();
            pccAppManu = new DevExpress.XtraBars.PopupControlContainer(components);
            panel_Recent = new DevExpress.XtraEditors.PanelControl();
            labelControl1 = new DevExpress.XtraEditors.LabelControl();
            panelControl1 = new DevExpress.XtraEditors.PanelControl();
            imageCollection1 = new DevExpress.Utils.ImageCollection(components);
            barbtn_Image = new DevExpress.XtraBars.BarButtonItem();
            barbtn_Print = new DevExpress.XtraBars.BarButtonItem();
            barbtn_Attach = new DevExpress.XtraBars.BarButtonItem();
            barbtn_Delete = new DevExpress.XtraBars.BarButtonItem();
            barbtn_ChangePB = new DevExpress.XtraBars.BarButtonItem();
            bartn_About = new DevExpress.XtraBars.BarButtonItem();
            bartn_TreeView = new DevExpress.XtraBars.BarButtonItem();
            bartn_PropertyView = new DevExpress.XtraBars.BarButtonItem();
            bartn_OutputView = new DevExpress.XtraBars.BarButtonItem();
            bartn_Option = new DevExpress.XtraBars.BarButtonItem();
            bartn_Build = new DevExpress.XtraBars.BarButtonItem();
            bartn_Undo = new DevExpress.XtraBars.BarButtonItem();
            bartn_Redo = new DevExpress.XtraBars.BarButtonItem();
            bartn_Find = new DevExpress.XtraBars.BarButtonItem();
            ribbonGalleryBarItem1 = new DevExpress.XtraBars.RibbonGalleryBarItem();
            barSubItem1 = new DevExpress.XtraBars.BarSubItem();
            bartn_WDJG = new DevExpress.XtraBars.BarButtonItem();
            bartn_ProjectInfo = new DevExpress.XtraBars.BarButtonItem();
            bartn_ToolsView = new DevExpress.XtraBars.BarButtonItem();
            bartn_OutPut = new DevExpress.XtraBars.BarButtonItem();
            bartn_Bold = new DevExpress.XtraBars.BarButtonItem();
            bartn_u = new DevExpress.XtraBars.BarButtonItem();
            bartn_I = new DevExpress.XtraBars.BarButtonItem();
            bartn_Font = new DevExpress.XtraBars.BarEditItem();
            repositoryItemComboBox1 = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            bartn_Size = new DevExpress.XtraBars.BarEditItem();
            repositoryItemComboBox2 = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            bartn_Center = new DevExpress.XtraBars.BarButtonItem();
            bartn_Left = new DevExpress.XtraBars.BarButtonItem();
            bartn_Right = new DevExpress.XtraBars.BarButtonItem();
            bartn_Juest = new DevExpress.XtraBars.BarButtonItem();
            bartn_TOC = new DevExpress.XtraBars.BarButtonItem();
            bartn_Replace = new DevExpress.XtraBars.BarButtonItem();
            bartn_Head = new DevExpress.XtraBars.BarButtonItem();
            bartn_Foot = new DevExpress.XtraBars.BarButtonItem();
            bartn_PageNumber = new DevExpress.XtraBars.BarButtonItem();
            bartn_ExportDoc = new DevExpress.XtraBars.BarButtonItem();
            bartn_GCLQD = new DevExpress.XtraBars.BarButtonItem();
            bartn_insertgclqd = new DevExpress.XtraBars.BarButtonItem();
            barbtn_StopEditGCLQD = new DevExpress.XtraBars.BarButtonItem();
            barbtn_CheckGCLQD = new DevExpress.XtraBars.BarButtonItem();
            barbtn_ClearGCLQD = new DevExpress.XtraBars.BarButtonItem();
            bartn_PrintGCLQD = new DevExpress.XtraBars.BarButtonItem();
            bartn_pageSet = new DevExpress.XtraBars.BarButtonItem();
            bartn_tabset = new DevExpress.XtraBars.BarButtonItem();
            bartn_IncreaseIndent = new DevExpress.XtraBars.BarButtonItem();
            bartn_DecreaseIndent = new DevExpress.XtraBars.BarButtonItem();
            bartn_formatHeaderandFooter = new DevExpress.XtraBars.BarButtonItem();
            bartn_DeletePageNumber = new DevExpress.XtraBars.BarButtonItem();
            bartn_SetPage = new DevExpress.XtraBars.BarButtonItem();
            bartn_StartPage = new DevExpress.XtraBars.BarButtonItem();
            bartn_InsertCatalog = new DevExpress.XtraBars.BarButtonItem();
            bartn_DeleteCatalog = new DevExpress.XtraBars.BarButtonItem();
            rgbiStyle = new DevExpress.XtraBars.RibbonGalleryBarItem();
            bartn_SaveForVersion = new DevExpress.XtraBars.BarButtonItem();
            bartn_QuickEdit = new DevExpress.XtraBars.BarButtonItem();
            bartn_bcwj = new DevExpress.XtraBars.BarButtonItem();
            barbtn_Copy = new DevExpress.XtraBars.BarButtonItem();
            barbtn_Paste = new DevExpress.XtraBars.BarButtonItem();
            barbtn_Cut = new DevExpress.XtraBars.BarButtonItem();
            barbtn_Brushing = new DevExpress.XtraBars.BarButtonItem();
            barbtnSymbol = new DevExpress.XtraBars.BarButtonItem();
            barbtn_UploadData = new DevExpress.XtraBars.BarButtonItem();
            barbtn_ProjectFolder = new DevExpress.XtraBars.BarButtonItem();
            bartn_InsertPDF = new DevExpress.XtraBars.BarButtonItem();
            bartn_SetCatalog = new DevExpress.XtraBars.BarButtonItem();
            barbtn_Upload = new DevExpress.XtraBars.BarButtonItem();
            barbtn_GCLList = new DevExpress.XtraBars.BarButtonItem();
            barbtn_HistoryData = new DevExpress.XtraBars.BarButtonItem();
            barbtn_startTrack = new DevExpress.XtraBars.BarButtonItem();
            barbtn_Accept = new DevExpress.XtraBars.BarSubItem();
            barbtn_acceptTrackAndToNext = new DevExpress.XtraBars.BarButtonItem();
            barbtn_acceptTrack = new DevExpress.XtraBars.BarButtonItem();
            barbtn_acceptAllTrack = new DevExpress.XtraBars.BarButtonItem();
            barbtn_acceptAllAndStop = new DevExpress.XtraBars.BarButtonItem();
            barbtn_reject = new DevExpress.XtraBars.BarSubItem();
            barbtn_stopTrackAndToNext = new DevExpress.XtraBars.BarButtonItem();
            barbtn_stopTrack = new DevExpress.XtraBars.BarButtonItem();
            barbtn_stopAllTrack = new DevExpress.XtraBars.BarButtonItem();
            barbtn_stopAllTrackAndStop = new DevExpress.XtraBars.BarButtonItem();
            barbtn_track = new DevExpress.XtraBars.BarButtonItem();
            barbtn_previous = new DevExpress.XtraBars.BarButtonItem();
            barbtn_next = new DevExpress.XtraBars.BarButtonItem();
            barbtn_ShowHidden = new DevExpress.XtraBars.BarSubItem();
            barbtn_allTrack = new DevExpress.XtraBars.BarButtonItem();
            barbtn_unKnownTrack = new DevExpress.XtraBars.BarButtonItem();
            btn_NextTarget = new DevExpress.XtraBars.BarButtonItem();
            barButtonItem1 = new DevExpress.XtraBars.BarButtonItem();
            imageCollection2 = new DevExpress.Utils.ImageCollection(components);
            ribbonPage2 = new DevExpress.XtraBars.Ribbon.RibbonPage();
            ribbonPageGroup1 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            ribbonPageGroup6 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            ribbonPageGroup7 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            ribbonPage1 = new DevExpress.XtraBars.Ribbon.RibbonPage();
            ribbonPageGroup2 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            ribbonPageGroup3 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            ribbonPageGroup8 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            ribbonPageGroup4 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            ribbonPageGroup9 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            dockManager1 = new DevExpress.XtraBars.Docking.DockManager(components);
            hideContainerLeft = new DevExpress.XtraBars.Docking.AutoHideContainer();
            dp_ml = new DevExpress.XtraBars.Docking.DockPanel();
            dockPanel2_Container = new DevExpress.XtraBars.Docking.ControlContainer();
            treeView1 = new System.Windows.Forms.TreeView();
            imageList1 = new System.Windows.Forms.ImageList(components);
            dp_tools = new DevExpress.XtraBars.Docking.DockPanel();
            controlContainer1 = new DevExpress.XtraBars.Docking.ControlContainer();
            tv_tools = new System.Windows.Forms.TreeView();
            buttonEdit1 = new DevExpress.XtraEditors.ButtonEdit();
            toolTipController1 = new DevExpress.Utils.ToolTipController(components);
            panel1 = new System.Windows.Forms.Panel();
            documentManager1 = new DevExpress.XtraBars.Docking2010.DocumentManager(components);
            tabbedView1 = new DevExpress.XtraBars.Docking2010.Views.Tabbed.TabbedView(components);
            defaultLookAndFeel1 = new DevExpress.LookAndFeel.DefaultLookAndFeel(components);
            contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(components);
            tsmi_InsertChapterBelow = new System.Windows.Forms.ToolStripMenuItem();
            tsmi_InsertChapter = new System.Windows.Forms.ToolStripMenuItem();
            tsmi_DeleteChapter = new System.Windows.Forms.ToolStripMenuItem();
            dockPanel4_Container = new DevExpress.XtraBars.Docking.ControlContainer();
            openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            button_login = new DevExpress.XtraEditors.SimpleButton();
            label_login = new DevExpress.XtraEditors.LabelControl();
            contextMenuStrip2 = new System.Windows.Forms.ContextMenuStrip(components);
            tsmi_EditFieldInfo = new System.Windows.Forms.ToolStripMenuItem();
            ribbonPage4 = new DevExpress.XtraBars.Ribbon.RibbonPage();
            panel2 = new System.Windows.Forms.Panel();
            folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            ((System.ComponentModel.ISupportInitialize)ribbonControl1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)pmAppMain).BeginInit();
            ((System.ComponentModel.ISupportInitialize)pccAppManu).BeginInit();
            pccAppManu.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)panel_Recent).BeginInit();
            ((System.ComponentModel.ISupportInitialize)panelControl1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)imageCollection1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)repositoryItemComboBox1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)repositoryItemComboBox2).BeginInit();
            ((System.ComponentModel.ISupportInitialize)imageCollection2).BeginInit();
            ((System.ComponentModel.ISupportInitialize)dockManager1).BeginInit();
            hideContainerLeft.SuspendLayout();
            dp_ml.SuspendLayout();
            dockPanel2_Container.SuspendLayout();
            dp_tools.SuspendLayout();
            controlContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)buttonEdit1.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)documentManager1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)tabbedView1).BeginInit();
            contextMenuStrip1.SuspendLayout();
            dockPanel4_Container.SuspendLayout();
            contextMenuStrip2.SuspendLayout();
            SuspendLayout();
            // 
            // ribbonControl1
            // 
            ribbonControl1.ApplicationButtonDropDownControl = pmAppMain;
            ribbonControl1.ExpandCollapseItem.Id = 0;
            ribbonControl1.Images = imageCollection1;
            ribbonControl1.Items.AddRange(new DevExpress.XtraBars.BarItem[] { ribbonControl1.SearchEditItem, ribbonControl1.ExpandCollapseItem, barbtn_New, barbtn_Open, barbtn_Save, barbtn_Exit, barbtn_SaveAll, barbtn_Image, barbtn_Print, barbtn_Attach, barbtn_Delete, barbtn_ChangePB, bartn_CloseProj, bartn_About, bartn_TreeView, bartn_PropertyView, bartn_OutputView, bartn_Option, bartn_Build, bartn_Undo, bartn_Redo, bartn_Find, ribbonGalleryBarItem1, barSubItem1, bartn_WDJG, bartn_ProjectInfo, bartn_OutPut, bartn_Bold, bartn_u, bartn_I, bartn_Font, bartn_Size, bartn_Center, bartn_Left, bartn_Right, bartn_Juest, bartn_ToolsView, bartn_TOC, bartn_Replace, bartn_Head, bartn_Foot, bartn_PageNumber, bartn_ExportDoc, bartn_GCLQD, bartn_insertgclqd, barbtn_StopEditGCLQD, barbtn_CheckGCLQD, barbtn_ClearGCLQD, bartn_PrintGCLQD, bartn_pageSet, bartn_tabset, bartn_IncreaseIndent, bartn_DecreaseIndent, bartn_formatHeaderandFooter, bartn_DeletePageNumber, bartn_SetPage, bartn_StartPage, bartn_InsertCatalog, bartn_DeleteCatalog, rgbiStyle, bartn_SaveForVersion, bartn_QuickEdit, bartn_bcwj, barbtn_Copy, barbtn_Paste, barbtn_Cut, barbtn_Brushing, barbtnSymbol, barbtn_UploadData, barbtn_ProjectFolder, bartn_InsertPDF, bartn_SetCatalog, barbtn_Upload, barbtn_GCLList, barbtn_HistoryData, barbtn_startTrack, barbtn_Accept, barbtn_reject, barbtn_track, barbtn_previous, barbtn_next, barbtn_ShowHidden, barbtn_acceptTrackAndToNext, barbtn_acceptTrack, barbtn_acceptAllTrack, barbtn_acceptAllAndStop, barbtn_stopTrackAndToNext, barbtn_stopTrack, barbtn_stopAllTrack, barbtn_stopAllTrackAndStop, barbtn_allTrack, barbtn_unKnownTrack, btn_NextTarget, barButtonItem1 });
            ribbonControl1.LargeImages = imageCollection2;
            ribbonControl1.Location = new System.Drawing.Point(0, 0);
            ribbonControl1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            ribbonControl1.MaxItemId = 35;
            ribbonControl1.Name = "ribbonControl1";
            ribbonControl1.Pages.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPage[] { ribbonPage2, ribbonPage1 });
            ribbonControl1.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] { repositoryItemComboBox1, repositoryItemComboBox2 });
            ribbonControl1.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonControlStyle.Office2013;
            ribbonControl1.Size = new System.Drawing.Size(1211, 151);
            // 
            // pmAppMain
            // 
            pmAppMain.ItemLinks.Add(barbtn_New);
            pmAppMain.ItemLinks.Add(barbtn_Open);
            pmAppMain.ItemLinks.Add(barbtn_Save);
            pmAppMain.ItemLinks.Add(barbtn_SaveAll);
            pmAppMain.ItemLinks.Add(bartn_CloseProj);
            pmAppMain.ItemLinks.Add(barbtn_Exit);
            pmAppMain.Name = "pmAppMain";
            pmAppMain.Ribbon = ribbonControl1;
            pmAppMain.RightPaneControlContainer = pccAppManu;
            pmAppMain.RightPaneWidth = 400;
            pmAppMain.ShowRightPane = true;
            // 
            // barbtn_New
            // 
            barbtn_New.Caption = "新建";
            barbtn_New.Hint = "点击可连接至发包管理站点，选择对应发包内容并加载合同模板（需联网）";
            barbtn_New.Id = 5;
            barbtn_New.ImageOptions.Image = (System.Drawing.Image)componentResourceManager.GetObject("barbtn_New.ImageOptions.Image");
            barbtn_New.ImageOptions.ImageIndex = 2;
            barbtn_New.ImageOptions.LargeImage = (System.Drawing.Image)componentResourceManager.GetObject("barbtn_New.ImageOptions.LargeImage");
            barbtn_New.ImageOptions.LargeImageIndex = 2;
            barbtn_New.Name = "barbtn_New";
            barbtn_New.ItemClick += barbtn_New_ItemClick;
            barbtn_New.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            // 
            // barbtn_Open
            // 
            barbtn_Open.Caption = "打开...";
            barbtn_Open.Hint = "打开本地保存的合同编制文件";
            barbtn_Open.Id = 6;
            barbtn_Open.ImageOptions.Image = (System.Drawing.Image)componentResourceManager.GetObject("barbtn_Open.ImageOptions.Image");
            barbtn_Open.ImageOptions.ImageIndex = 0;
            barbtn_Open.ImageOptions.LargeImage = (System.Drawing.Image)componentResourceManager.GetObject("barbtn_Open.ImageOptions.LargeImage");
            barbtn_Open.ImageOptions.LargeImageIndex = 0;
            barbtn_Open.Name = "barbtn_Open";
            barbtn_Open.ItemClick += barbtn_Open_ItemClick;
            // 
            // barbtn_Save
            // 
            barbtn_Save.Caption = "保存";
            barbtn_Save.Hint = "保存当前打开的合同编制内容";
            barbtn_Save.Id = 7;
            barbtn_Save.ImageOptions.Image = (System.Drawing.Image)componentResourceManager.GetObject("barbtn_Save.ImageOptions.Image");
            barbtn_Save.ImageOptions.ImageIndex = 1;
            barbtn_Save.ImageOptions.LargeImage = (System.Drawing.Image)componentResourceManager.GetObject("barbtn_Save.ImageOptions.LargeImage");
            barbtn_Save.ImageOptions.LargeImageIndex = 1;
            barbtn_Save.ItemShortcut = new DevExpress.XtraBars.BarShortcut(System.Windows.Forms.Keys.S | System.Windows.Forms.Keys.Control);
            barbtn_Save.Name = "barbtn_Save";
            barbtn_Save.ShortcutKeyDisplayString = "Ctrl+S";
            barbtn_Save.ShowItemShortcut = DevExpress.Utils.DefaultBoolean.True;
            barbtn_Save.ItemClick += barbtn_Save_ItemClick;
            // 
            // barbtn_SaveAll
            // 
            barbtn_SaveAll.Caption = "刷新数据";
            barbtn_SaveAll.Hint = "点击可连接至发包管理站点获取最新合同要素信息（需联网）";
            barbtn_SaveAll.Id = 9;
            barbtn_SaveAll.ImageOptions.Image = (System.Drawing.Image)componentResourceManager.GetObject("barbtn_SaveAll.ImageOptions.Image");
            barbtn_SaveAll.ImageOptions.ImageIndex = 4;
            barbtn_SaveAll.ImageOptions.LargeImage = (System.Drawing.Image)componentResourceManager.GetObject("barbtn_SaveAll.ImageOptions.LargeImage");
            barbtn_SaveAll.ImageOptions.LargeImageIndex = 5;
            barbtn_SaveAll.Name = "barbtn_SaveAll";
            barbtn_SaveAll.ItemClick += barbtn_SaveAll_ItemClick;
            barbtn_SaveAll.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            // 
            // bartn_CloseProj
            // 
            bartn_CloseProj.Caption = "关闭当前项目";
            bartn_CloseProj.CategoryGuid = new System.Guid("6ffddb2b-9015-4d97-a4c1-91613e0ef537");
            bartn_CloseProj.Hint = "关闭当前打开的合同编制内容";
            bartn_CloseProj.Id = 16;
            bartn_CloseProj.ImageOptions.Image = (System.Drawing.Image)componentResourceManager.GetObject("bartn_CloseProj.ImageOptions.Image");
            bartn_CloseProj.ImageOptions.ImageIndex = 3;
            bartn_CloseProj.ImageOptions.LargeImage = (System.Drawing.Image)componentResourceManager.GetObject("bartn_CloseProj.ImageOptions.LargeImage");
            bartn_CloseProj.ImageOptions.LargeImageIndex = 4;
            bartn_CloseProj.Name = "bartn_CloseProj";
            bartn_CloseProj.ItemClick += bartn_CloseProj_ItemClick;
            // 
            // barbtn_Exit
            // 
            barbtn_Exit.Caption = "退出";
            barbtn_Exit.Id = 8;
            barbtn_Exit.ImageOptions.ImageIndex = 3;
            barbtn_Exit.ImageOptions.LargeImageIndex = 4;
            barbtn_Exit.Name = "barbtn_Exit";
            // 
            // pccAppManu
            // 
            pccAppManu.Appearance.BackColor = System.Drawing.Color.Transparent;
            pccAppManu.Appearance.Options.UseBackColor = true;
            pccAppManu.AutoSize = true;
            pccAppManu.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            pccAppManu.Controls.Add(panel_Recent);
            pccAppManu.Controls.Add(labelControl1);
            pccAppManu.Controls.Add(panelControl1);
            pccAppManu.Location = new System.Drawing.Point(167, 51);
            pccAppManu.Name = "pccAppManu";
            pccAppManu.Ribbon = ribbonControl1;
            pccAppManu.Size = new System.Drawing.Size(400, 130);
            pccAppManu.TabIndex = 6;
            pccAppManu.Visible = false;
            // 
            // panel_Recent
            // 
            panel_Recent.Appearance.BackColor = System.Drawing.Color.Transparent;
            panel_Recent.Appearance.Options.UseBackColor = true;
            panel_Recent.AutoSize = true;
            panel_Recent.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            panel_Recent.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            panel_Recent.Dock = System.Windows.Forms.DockStyle.Fill;
            panel_Recent.Location = new System.Drawing.Point(10, 20);
            panel_Recent.Name = "panel_Recent";
            panel_Recent.Size = new System.Drawing.Size(390, 110);
            panel_Recent.TabIndex = 3;
            // 
            // labelControl1
            // 
            labelControl1.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 204);
            labelControl1.Appearance.Options.UseFont = true;
            labelControl1.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            labelControl1.Dock = System.Windows.Forms.DockStyle.Top;
            labelControl1.LineLocation = DevExpress.XtraEditors.LineLocation.Bottom;
            labelControl1.LineVisible = true;
            labelControl1.Location = new System.Drawing.Point(10, 0);
            labelControl1.Name = "labelControl1";
            labelControl1.Size = new System.Drawing.Size(390, 20);
            labelControl1.TabIndex = 2;
            labelControl1.Text = "最近的文件：";
            // 
            // panelControl1
            // 
            panelControl1.Appearance.BackColor = System.Drawing.Color.Transparent;
            panelControl1.Appearance.Options.UseBackColor = true;
            panelControl1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            panelControl1.Dock = System.Windows.Forms.DockStyle.Left;
            panelControl1.Location = new System.Drawing.Point(0, 0);
            panelControl1.Name = "panelControl1";
            panelControl1.Size = new System.Drawing.Size(10, 130);
            panelControl1.TabIndex = 1;
            // 
            // imageCollection1
            // 
            imageCollection1.ImageStream = (DevExpress.Utils.ImageCollectionStreamer)componentResourceManager.GetObject("imageCollection1.ImageStream");
            // 
            // barbtn_Image
            // 
            barbtn_Image.Caption = "插入图片";
            barbtn_Image.CategoryGuid = new System.Guid("6ffddb2b-9015-4d97-a4c1-91613e0ef537");
            barbtn_Image.Id = 11;
            barbtn_Image.ImageOptions.Image = (System.Drawing.Image)componentResourceManager.GetObject("barbtn_Image.ImageOptions.Image");
            barbtn_Image.ImageOptions.ImageIndex = 5;
            barbtn_Image.ImageOptions.LargeImage = (System.Drawing.Image)componentResourceManager.GetObject("barbtn_Image.ImageOptions.LargeImage");
            barbtn_Image.ImageOptions.LargeImageIndex = 6;
            barbtn_Image.Name = "barbtn_Image";
            barbtn_Image.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText;
            barbtn_Image.ItemClick += barbtn_Image_ItemClick;
            // 
            // barbtn_Print
            // 
            barbtn_Print.Caption = "导出PDF";
            barbtn_Print.CategoryGuid = new System.Guid("6ffddb2b-9015-4d97-a4c1-91613e0ef537");
            barbtn_Print.Hint = "将合同编制成果导出为PDF文件";
            barbtn_Print.Id = 12;
            barbtn_Print.ImageOptions.Image = (System.Drawing.Image)componentResourceManager.GetObject("barbtn_Print.ImageOptions.Image");
            barbtn_Print.ImageOptions.ImageIndex = 51;
            barbtn_Print.ImageOptions.LargeImage = (System.Drawing.Image)componentResourceManager.GetObject("barbtn_Print.ImageOptions.LargeImage");
            barbtn_Print.ImageOptions.LargeImageIndex = 52;
            barbtn_Print.Name = "barbtn_Print";
            barbtn_Print.ItemClick += barbtn_Print_ItemClick;
            // 
            // barbtn_Attach
            // 
            barbtn_Attach.Caption = "附件";
            barbtn_Attach.CategoryGuid = new System.Guid("6ffddb2b-9015-4d97-a4c1-91613e0ef537");
            barbtn_Attach.Id = 13;
            barbtn_Attach.ImageOptions.ImageIndex = 8;
            barbtn_Attach.ImageOptions.LargeImageIndex = 9;
            barbtn_Attach.Name = "barbtn_Attach";
            barbtn_Attach.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText;
            // 
            // barbtn_Delete
            // 
            barbtn_Delete.Caption = "删除";
            barbtn_Delete.CategoryGuid = new System.Guid("6ffddb2b-9015-4d97-a4c1-91613e0ef537");
            barbtn_Delete.Id = 14;
            barbtn_Delete.ImageOptions.ImageIndex = 7;
            barbtn_Delete.ImageOptions.LargeImageIndex = 8;
            barbtn_Delete.Name = "barbtn_Delete";
            barbtn_Delete.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText;
            // 
            // barbtn_ChangePB
            // 
            barbtn_ChangePB.Caption = "更换评标办法";
            barbtn_ChangePB.CategoryGuid = new System.Guid("6ffddb2b-9015-4d97-a4c1-91613e0ef537");
            barbtn_ChangePB.Id = 15;
            barbtn_ChangePB.ImageOptions.ImageIndex = 9;
            barbtn_ChangePB.ImageOptions.LargeImageIndex = 10;
            barbtn_ChangePB.Name = "barbtn_ChangePB";
            barbtn_ChangePB.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText;
            // 
            // bartn_About
            // 
            bartn_About.Caption = "关于";
            bartn_About.CategoryGuid = new System.Guid("6ffddb2b-9015-4d97-a4c1-91613e0ef537");
            bartn_About.Id = 17;
            bartn_About.ImageOptions.Image = (System.Drawing.Image)componentResourceManager.GetObject("bartn_About.ImageOptions.Image");
            bartn_About.ImageOptions.ImageIndex = 11;
            bartn_About.ImageOptions.LargeImage = (System.Drawing.Image)componentResourceManager.GetObject("bartn_About.ImageOptions.LargeImage");
            bartn_About.ImageOptions.LargeImageIndex = 12;
            bartn_About.Name = "bartn_About";
            // 
            // bartn_TreeView
            // 
            bartn_TreeView.Caption = "窗口";
            bartn_TreeView.CategoryGuid = new System.Guid("6ffddb2b-9015-4d97-a4c1-91613e0ef537");
            bartn_TreeView.Id = 18;
            bartn_TreeView.ImageOptions.ImageIndex = 12;
            bartn_TreeView.ImageOptions.LargeImageIndex = 13;
            bartn_TreeView.Name = "bartn_TreeView";
            // 
            // bartn_PropertyView
            // 
            bartn_PropertyView.Caption = "基本信息窗口";
            bartn_PropertyView.CategoryGuid = new System.Guid("6ffddb2b-9015-4d97-a4c1-91613e0ef537");
            bartn_PropertyView.Id = 19;
            bartn_PropertyView.ImageOptions.ImageIndex = 12;
            bartn_PropertyView.ImageOptions.LargeImageIndex = 12;
            bartn_PropertyView.Name = "bartn_PropertyView";
            bartn_PropertyView.Visibility = DevExpress.XtraBars.BarItemVisibility.OnlyInRuntime;
            // 
            // bartn_OutputView
            // 
            bartn_OutputView.Caption = "输出窗口";
            bartn_OutputView.CategoryGuid = new System.Guid("6ffddb2b-9015-4d97-a4c1-91613e0ef537");
            bartn_OutputView.Id = 20;
            bartn_OutputView.ImageOptions.ImageIndex = 12;
            bartn_OutputView.ImageOptions.LargeImageIndex = 12;
            bartn_OutputView.Name = "bartn_OutputView";
            bartn_OutputView.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.Caption;
            // 
            // bartn_Option
            // 
            bartn_Option.Caption = "选项";
            bartn_Option.CategoryGuid = new System.Guid("6ffddb2b-9015-4d97-a4c1-91613e0ef537");
            bartn_Option.Id = 21;
            bartn_Option.ImageOptions.ImageIndex = 13;
            bartn_Option.ImageOptions.LargeImageIndex = 14;
            bartn_Option.Name = "bartn_Option";
            // 
            // bartn_Build
            // 
            bartn_Build.Caption = "生成";
            bartn_Build.CategoryGuid = new System.Guid("6ffddb2b-9015-4d97-a4c1-91613e0ef537");
            bartn_Build.Id = 22;
            bartn_Build.ImageOptions.Image = (System.Drawing.Image)componentResourceManager.GetObject("bartn_Build.ImageOptions.Image");
            bartn_Build.ImageOptions.ImageIndex = 14;
            bartn_Build.ImageOptions.LargeImage = (System.Drawing.Image)componentResourceManager.GetObject("bartn_Build.ImageOptions.LargeImage");
            bartn_Build.ImageOptions.LargeImageIndex = 15;
            bartn_Build.Name = "bartn_Build";
            bartn_Build.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            bartn_Build.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            // 
            // bartn_Undo
            // 
            bartn_Undo.Caption = "撤销";
            bartn_Undo.CategoryGuid = new System.Guid("6ffddb2b-9015-4d97-a4c1-91613e0ef537");
            bartn_Undo.Id = 23;
            bartn_Undo.ImageOptions.Image = (System.Drawing.Image)componentResourceManager.GetObject("bartn_Undo.ImageOptions.Image");
            bartn_Undo.ImageOptions.ImageIndex = 15;
            bartn_Undo.ImageOptions.LargeImage = (System.Drawing.Image)componentResourceManager.GetObject("bartn_Undo.ImageOptions.LargeImage");
            bartn_Undo.ImageOptions.LargeImageIndex = 16;
            bartn_Undo.Name = "bartn_Undo";
            bartn_Undo.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText;
            bartn_Undo.ItemClick += bartn_Undo_ItemClick;
            // 
            // bartn_Redo
            // 
            bartn_Redo.Caption = "恢复";
            bartn_Redo.CategoryGuid = new System.Guid("6ffddb2b-9015-4d97-a4c1-91613e0ef537");
            bartn_Redo.Id = 24;
            bartn_Redo.ImageOptions.ImageIndex = 16;
            bartn_Redo.ImageOptions.LargeImageIndex = 17;
            bartn_Redo.Name = "bartn_Redo";
            bartn_Redo.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText;
            // 
            // bartn_Find
            // 
            bartn_Find.Caption = "查找";
            bartn_Find.CategoryGuid = new System.Guid("6ffddb2b-9015-4d97-a4c1-91613e0ef537");
            bartn_Find.Id = 25;
            bartn_Find.ImageOptions.Image = (System.Drawing.Image)componentResourceManager.GetObject("bartn_Find.ImageOptions.Image");
            bartn_Find.ImageOptions.ImageIndex = 17;
            bartn_Find.ImageOptions.LargeImage = (System.Drawing.Image)componentResourceManager.GetObject("bartn_Find.ImageOptions.LargeImage");
            bartn_Find.ImageOptions.LargeImageIndex = 18;
            bartn_Find.Name = "bartn_Find";
            bartn_Find.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText;
            bartn_Find.ItemClick += bartn_Find_ItemClick;
            // 
            // ribbonGalleryBarItem1
            // 
            ribbonGalleryBarItem1.Caption = "样式";
            ribbonGalleryBarItem1.CategoryGuid = new System.Guid("6ffddb2b-9015-4d97-a4c1-91613e0ef537");
            ribbonGalleryBarItem1.Id = 26;
            ribbonGalleryBarItem1.Name = "ribbonGalleryBarItem1";
            // 
            // barSubItem1
            // 
            barSubItem1.Caption = "窗口";
            barSubItem1.Id = 28;
            barSubItem1.ImageOptions.LargeImageIndex = 13;
            barSubItem1.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] { new DevExpress.XtraBars.LinkPersistInfo(bartn_WDJG), new DevExpress.XtraBars.LinkPersistInfo(bartn_ProjectInfo), new DevExpress.XtraBars.LinkPersistInfo(bartn_ToolsView), new DevExpress.XtraBars.LinkPersistInfo(bartn_OutPut) });
            barSubItem1.Name = "barSubItem1";
            // 
            // bartn_WDJG
            // 
            bartn_WDJG.Caption = "文件目录窗口";
            bartn_WDJG.Id = 29;
            bartn_WDJG.Name = "bartn_WDJG";
            // 
            // bartn_ProjectInfo
            // 
            bartn_ProjectInfo.Caption = "基本信息窗口";
            bartn_ProjectInfo.Id = 30;
            bartn_ProjectInfo.Name = "bartn_ProjectInfo";
            // 
            // bartn_ToolsView
            // 
            bartn_ToolsView.Caption = "工具栏窗口";
            bartn_ToolsView.CategoryGuid = new System.Guid("6ffddb2b-9015-4d97-a4c1-91613e0ef537");
            bartn_ToolsView.Id = 51;
            bartn_ToolsView.Name = "bartn_ToolsView";
            // 
            // bartn_OutPut
            // 
            bartn_OutPut.Caption = "输出窗口";
            bartn_OutPut.Id = 31;
            bartn_OutPut.Name = "bartn_OutPut";
            // 
            // bartn_Bold
            // 
            bartn_Bold.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            bartn_Bold.Caption = "粗体";
            bartn_Bold.CategoryGuid = new System.Guid("6ffddb2b-9015-4d97-a4c1-91613e0ef537");
            bartn_Bold.Id = 38;
            bartn_Bold.ImageOptions.ImageIndex = 24;
            bartn_Bold.ImageOptions.LargeImageIndex = 21;
            bartn_Bold.Name = "bartn_Bold";
            bartn_Bold.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText;
            // 
            // bartn_u
            // 
            bartn_u.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            bartn_u.Caption = "下划线";
            bartn_u.CategoryGuid = new System.Guid("6ffddb2b-9015-4d97-a4c1-91613e0ef537");
            bartn_u.Id = 40;
            bartn_u.ImageOptions.ImageIndex = 26;
            bartn_u.ImageOptions.LargeImageIndex = 23;
            bartn_u.Name = "bartn_u";
            bartn_u.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText;
            // 
            // bartn_I
            // 
            bartn_I.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            bartn_I.Caption = "斜体";
            bartn_I.CategoryGuid = new System.Guid("6ffddb2b-9015-4d97-a4c1-91613e0ef537");
            bartn_I.Id = 41;
            bartn_I.ImageOptions.ImageIndex = 25;
            bartn_I.ImageOptions.LargeImageIndex = 22;
            bartn_I.Name = "bartn_I";
            bartn_I.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText;
            // 
            // bartn_Font
            // 
            bartn_Font.CategoryGuid = new System.Guid("6ffddb2b-9015-4d97-a4c1-91613e0ef537");
            bartn_Font.Edit = repositoryItemComboBox1;
            bartn_Font.EditWidth = 150;
            bartn_Font.Id = 43;
            bartn_Font.Name = "bartn_Font";
            // 
            // repositoryItemComboBox1
            // 
            repositoryItemComboBox1.AutoHeight = false;
            repositoryItemComboBox1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Minus) });
            repositoryItemComboBox1.Items.AddRange(new object[] { "123" });
            repositoryItemComboBox1.Name = "repositoryItemComboBox1";
            // 
            // bartn_Size
            // 
            bartn_Size.CategoryGuid = new System.Guid("6ffddb2b-9015-4d97-a4c1-91613e0ef537");
            bartn_Size.Edit = repositoryItemComboBox2;
            bartn_Size.Id = 44;
            bartn_Size.Name = "bartn_Size";
            // 
            // repositoryItemComboBox2
            // 
            repositoryItemComboBox2.AutoHeight = false;
            repositoryItemComboBox2.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo) });
            repositoryItemComboBox2.Name = "repositoryItemComboBox2";
            // 
            // bartn_Center
            // 
            bartn_Center.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            bartn_Center.CategoryGuid = new System.Guid("6ffddb2b-9015-4d97-a4c1-91613e0ef537");
            bartn_Center.Id = 45;
            bartn_Center.ImageOptions.ImageIndex = 20;
            bartn_Center.ImageOptions.LargeImageIndex = 24;
            bartn_Center.Name = "bartn_Center";
            bartn_Center.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText;
            // 
            // bartn_Left
            // 
            bartn_Left.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            bartn_Left.CategoryGuid = new System.Guid("6ffddb2b-9015-4d97-a4c1-91613e0ef537");
            bartn_Left.Id = 46;
            bartn_Left.ImageOptions.ImageIndex = 22;
            bartn_Left.ImageOptions.LargeImageIndex = 26;
            bartn_Left.Name = "bartn_Left";
            bartn_Left.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText;
            // 
            // bartn_Right
            // 
            bartn_Right.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            bartn_Right.CategoryGuid = new System.Guid("6ffddb2b-9015-4d97-a4c1-91613e0ef537");
            bartn_Right.Id = 47;
            bartn_Right.ImageOptions.ImageIndex = 23;
            bartn_Right.ImageOptions.LargeImageIndex = 27;
            bartn_Right.Name = "bartn_Right";
            bartn_Right.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText;
            // 
            // bartn_Juest
            // 
            bartn_Juest.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            bartn_Juest.CategoryGuid = new System.Guid("6ffddb2b-9015-4d97-a4c1-91613e0ef537");
            bartn_Juest.Id = 48;
            bartn_Juest.ImageOptions.ImageIndex = 21;
            bartn_Juest.ImageOptions.LargeImageIndex = 25;
            bartn_Juest.Name = "bartn_Juest";
            bartn_Juest.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText;
            // 
            // bartn_TOC
            // 
            bartn_TOC.Caption = "插入目录";
            bartn_TOC.CategoryGuid = new System.Guid("6ffddb2b-9015-4d97-a4c1-91613e0ef537");
            bartn_TOC.Id = 52;
            bartn_TOC.Name = "bartn_TOC";
            // 
            // bartn_Replace
            // 
            bartn_Replace.Caption = "替换";
            bartn_Replace.CategoryGuid = new System.Guid("6ffddb2b-9015-4d97-a4c1-91613e0ef537");
            bartn_Replace.Id = 55;
            bartn_Replace.ImageOptions.Image = (System.Drawing.Image)componentResourceManager.GetObject("bartn_Replace.ImageOptions.Image");
            bartn_Replace.ImageOptions.ImageIndex = 28;
            bartn_Replace.ImageOptions.LargeImage = (System.Drawing.Image)componentResourceManager.GetObject("bartn_Replace.ImageOptions.LargeImage");
            bartn_Replace.ImageOptions.LargeImageIndex = 29;
            bartn_Replace.Name = "bartn_Replace";
            bartn_Replace.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText;
            bartn_Replace.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            bartn_Replace.ItemClick += bartn_Replace_ItemClick;
            // 
            // bartn_Head
            // 
            bartn_Head.Caption = "页眉";
            bartn_Head.CategoryGuid = new System.Guid("6ffddb2b-9015-4d97-a4c1-91613e0ef537");
            bartn_Head.Id = 57;
            bartn_Head.ImageOptions.Image = (System.Drawing.Image)componentResourceManager.GetObject("bartn_Head.ImageOptions.Image");
            bartn_Head.ImageOptions.ImageIndex = 31;
            bartn_Head.ImageOptions.LargeImage = (System.Drawing.Image)componentResourceManager.GetObject("bartn_Head.ImageOptions.LargeImage");
            bartn_Head.ImageOptions.LargeImageIndex = 32;
            bartn_Head.Name = "bartn_Head";
            bartn_Head.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText;
            // 
            // bartn_Foot
            // 
            bartn_Foot.Caption = "页脚";
            bartn_Foot.CategoryGuid = new System.Guid("6ffddb2b-9015-4d97-a4c1-91613e0ef537");
            bartn_Foot.Id = 58;
            bartn_Foot.ImageOptions.Image = (System.Drawing.Image)componentResourceManager.GetObject("bartn_Foot.ImageOptions.Image");
            bartn_Foot.ImageOptions.ImageIndex = 30;
            bartn_Foot.ImageOptions.LargeImage = (System.Drawing.Image)componentResourceManager.GetObject("bartn_Foot.ImageOptions.LargeImage");
            bartn_Foot.ImageOptions.LargeImageIndex = 31;
            bartn_Foot.Name = "bartn_Foot";
            bartn_Foot.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText;
            // 
            // bartn_PageNumber
            // 
            bartn_PageNumber.Caption = "页码";
            bartn_PageNumber.CategoryGuid = new System.Guid("6ffddb2b-9015-4d97-a4c1-91613e0ef537");
            bartn_PageNumber.Id = 61;
            bartn_PageNumber.ImageOptions.ImageIndex = 32;
            bartn_PageNumber.ImageOptions.LargeImageIndex = 33;
            bartn_PageNumber.Name = "bartn_PageNumber";
            bartn_PageNumber.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText;
            // 
            // bartn_ExportDoc
            // 
            bartn_ExportDoc.Caption = "导出Word";
            bartn_ExportDoc.CategoryGuid = new System.Guid("6ffddb2b-9015-4d97-a4c1-91613e0ef537");
            bartn_ExportDoc.Id = 62;
            bartn_ExportDoc.ImageOptions.Image = (System.Drawing.Image)componentResourceManager.GetObject("bartn_ExportDoc.ImageOptions.Image");
            bartn_ExportDoc.ImageOptions.ImageIndex = 33;
            bartn_ExportDoc.ImageOptions.LargeImage = (System.Drawing.Image)componentResourceManager.GetObject("bartn_ExportDoc.ImageOptions.LargeImage");
            bartn_ExportDoc.ImageOptions.LargeImageIndex = 34;
            bartn_ExportDoc.Name = "bartn_ExportDoc";
            bartn_ExportDoc.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            bartn_ExportDoc.ItemClick += bartn_ExportDoc_ItemClick;
            // 
            // bartn_GCLQD
            // 
            bartn_GCLQD.Caption = "编辑工程量清单";
            bartn_GCLQD.CategoryGuid = new System.Guid("6ffddb2b-9015-4d97-a4c1-91613e0ef537");
            bartn_GCLQD.Id = 63;
            bartn_GCLQD.Name = "bartn_GCLQD";
            // 
            // bartn_insertgclqd
            // 
            bartn_insertgclqd.Caption = "插入工程量清单";
            bartn_insertgclqd.CategoryGuid = new System.Guid("6ffddb2b-9015-4d97-a4c1-91613e0ef537");
            bartn_insertgclqd.Id = 1;
            bartn_insertgclqd.Name = "bartn_insertgclqd";
            // 
            // barbtn_StopEditGCLQD
            // 
            barbtn_StopEditGCLQD.Caption = "结束编辑";
            barbtn_StopEditGCLQD.CategoryGuid = new System.Guid("6ffddb2b-9015-4d97-a4c1-91613e0ef537");
            barbtn_StopEditGCLQD.Id = 2;
            barbtn_StopEditGCLQD.Name = "barbtn_StopEditGCLQD";
            // 
            // barbtn_CheckGCLQD
            // 
            barbtn_CheckGCLQD.Caption = "检查";
            barbtn_CheckGCLQD.CategoryGuid = new System.Guid("6ffddb2b-9015-4d97-a4c1-91613e0ef537");
            barbtn_CheckGCLQD.Id = 3;
            barbtn_CheckGCLQD.Name = "barbtn_CheckGCLQD";
            // 
            // barbtn_ClearGCLQD
            // 
            barbtn_ClearGCLQD.Caption = "保存";
            barbtn_ClearGCLQD.CategoryGuid = new System.Guid("6ffddb2b-9015-4d97-a4c1-91613e0ef537");
            barbtn_ClearGCLQD.Id = 4;
            barbtn_ClearGCLQD.Name = "barbtn_ClearGCLQD";
            // 
            // bartn_PrintGCLQD
            // 
            bartn_PrintGCLQD.Caption = "打印";
            bartn_PrintGCLQD.CategoryGuid = new System.Guid("6ffddb2b-9015-4d97-a4c1-91613e0ef537");
            bartn_PrintGCLQD.Id = 5;
            bartn_PrintGCLQD.Name = "bartn_PrintGCLQD";
            // 
            // bartn_pageSet
            // 
            bartn_pageSet.Caption = "页面设置";
            bartn_pageSet.Id = 7;
            bartn_pageSet.ImageOptions.ImageIndex = 34;
            bartn_pageSet.ImageOptions.LargeImageIndex = 35;
            bartn_pageSet.Name = "bartn_pageSet";
            // 
            // bartn_tabset
            // 
            bartn_tabset.Caption = "制表位";
            bartn_tabset.Id = 8;
            bartn_tabset.ImageOptions.Image = (System.Drawing.Image)componentResourceManager.GetObject("bartn_tabset.ImageOptions.Image");
            bartn_tabset.ImageOptions.ImageIndex = 35;
            bartn_tabset.ImageOptions.LargeImage = (System.Drawing.Image)componentResourceManager.GetObject("bartn_tabset.ImageOptions.LargeImage");
            bartn_tabset.ImageOptions.LargeImageIndex = 36;
            bartn_tabset.Name = "bartn_tabset";
            bartn_tabset.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText;
            // 
            // bartn_IncreaseIndent
            // 
            bartn_IncreaseIndent.Caption = "缩进+";
            bartn_IncreaseIndent.Id = 9;
            bartn_IncreaseIndent.ImageOptions.Image = (System.Drawing.Image)componentResourceManager.GetObject("bartn_IncreaseIndent.ImageOptions.Image");
            bartn_IncreaseIndent.ImageOptions.ImageIndex = 36;
            bartn_IncreaseIndent.ImageOptions.LargeImage = (System.Drawing.Image)componentResourceManager.GetObject("bartn_IncreaseIndent.ImageOptions.LargeImage");
            bartn_IncreaseIndent.ImageOptions.LargeImageIndex = 37;
            bartn_IncreaseIndent.Name = "bartn_IncreaseIndent";
            bartn_IncreaseIndent.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText;
            // 
            // bartn_DecreaseIndent
            // 
            bartn_DecreaseIndent.Caption = "缩进-";
            bartn_DecreaseIndent.Id = 10;
            bartn_DecreaseIndent.ImageOptions.Image = (System.Drawing.Image)componentResourceManager.GetObject("bartn_DecreaseIndent.ImageOptions.Image");
            bartn_DecreaseIndent.ImageOptions.ImageIndex = 37;
            bartn_DecreaseIndent.ImageOptions.LargeImage = (System.Drawing.Image)componentResourceManager.GetObject("bartn_DecreaseIndent.ImageOptions.LargeImage");
            bartn_DecreaseIndent.ImageOptions.LargeImageIndex = 38;
            bartn_DecreaseIndent.Name = "bartn_DecreaseIndent";
            bartn_DecreaseIndent.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText;
            // 
            // bartn_formatHeaderandFooter
            // 
            bartn_formatHeaderandFooter.Caption = "设置页眉页脚";
            bartn_formatHeaderandFooter.Id = 11;
            bartn_formatHeaderandFooter.ImageOptions.Image = (System.Drawing.Image)componentResourceManager.GetObject("bartn_formatHeaderandFooter.ImageOptions.Image");
            bartn_formatHeaderandFooter.ImageOptions.ImageIndex = 38;
            bartn_formatHeaderandFooter.ImageOptions.LargeImage = (System.Drawing.Image)componentResourceManager.GetObject("bartn_formatHeaderandFooter.ImageOptions.LargeImage");
            bartn_formatHeaderandFooter.ImageOptions.LargeImageIndex = 39;
            bartn_formatHeaderandFooter.Name = "bartn_formatHeaderandFooter";
            bartn_formatHeaderandFooter.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText;
            // 
            // bartn_DeletePageNumber
            // 
            bartn_DeletePageNumber.Caption = "删除页码";
            bartn_DeletePageNumber.Id = 12;
            bartn_DeletePageNumber.ImageOptions.ImageIndex = 39;
            bartn_DeletePageNumber.ImageOptions.LargeImageIndex = 40;
            bartn_DeletePageNumber.Name = "bartn_DeletePageNumber";
            bartn_DeletePageNumber.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText;
            // 
            // bartn_SetPage
            // 
            bartn_SetPage.Caption = "页面设置";
            bartn_SetPage.Id = 13;
            bartn_SetPage.ImageOptions.Image = (System.Drawing.Image)componentResourceManager.GetObject("bartn_SetPage.ImageOptions.Image");
            bartn_SetPage.ImageOptions.ImageIndex = 40;
            bartn_SetPage.ImageOptions.LargeImage = (System.Drawing.Image)componentResourceManager.GetObject("bartn_SetPage.ImageOptions.LargeImage");
            bartn_SetPage.ImageOptions.LargeImageIndex = 41;
            bartn_SetPage.Name = "bartn_SetPage";
            bartn_SetPage.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText;
            // 
            // bartn_StartPage
            // 
            bartn_StartPage.Caption = "起始页";
            bartn_StartPage.Id = 14;
            bartn_StartPage.ImageOptions.ImageIndex = 41;
            bartn_StartPage.ImageOptions.LargeImageIndex = 42;
            bartn_StartPage.Name = "bartn_StartPage";
            // 
            // bartn_InsertCatalog
            // 
            bartn_InsertCatalog.Caption = "插入目录";
            bartn_InsertCatalog.Id = 1;
            bartn_InsertCatalog.ImageOptions.Image = (System.Drawing.Image)componentResourceManager.GetObject("bartn_InsertCatalog.ImageOptions.Image");
            bartn_InsertCatalog.ImageOptions.ImageIndex = 42;
            bartn_InsertCatalog.ImageOptions.LargeImage = (System.Drawing.Image)componentResourceManager.GetObject("bartn_InsertCatalog.ImageOptions.LargeImage");
            bartn_InsertCatalog.ImageOptions.LargeImageIndex = 43;
            bartn_InsertCatalog.Name = "bartn_InsertCatalog";
            bartn_InsertCatalog.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText;
            bartn_InsertCatalog.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            // 
            // bartn_DeleteCatalog
            // 
            bartn_DeleteCatalog.Caption = "删除目录";
            bartn_DeleteCatalog.Id = 2;
            bartn_DeleteCatalog.ImageOptions.Image = (System.Drawing.Image)componentResourceManager.GetObject("bartn_DeleteCatalog.ImageOptions.Image");
            bartn_DeleteCatalog.ImageOptions.ImageIndex = 43;
            bartn_DeleteCatalog.ImageOptions.LargeImage = (System.Drawing.Image)componentResourceManager.GetObject("bartn_DeleteCatalog.ImageOptions.LargeImage");
            bartn_DeleteCatalog.ImageOptions.LargeImageIndex = 44;
            bartn_DeleteCatalog.Name = "bartn_DeleteCatalog";
            bartn_DeleteCatalog.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText;
            bartn_DeleteCatalog.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            // 
            // rgbiStyle
            // 
            rgbiStyle.Caption = "Style";
            rgbiStyle.Gallery.Appearance.ItemCaptionAppearance.Disabled.Options.UseFont = true;
            rgbiStyle.Gallery.Appearance.ItemCaptionAppearance.Hovered.Options.UseFont = true;
            rgbiStyle.Gallery.Appearance.ItemCaptionAppearance.Hovered.Options.UseTextOptions = true;
            rgbiStyle.Gallery.Appearance.ItemCaptionAppearance.Hovered.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            rgbiStyle.Gallery.Appearance.ItemCaptionAppearance.Normal.Options.UseFont = true;
            rgbiStyle.Gallery.Appearance.ItemCaptionAppearance.Normal.Options.UseTextOptions = true;
            rgbiStyle.Gallery.Appearance.ItemCaptionAppearance.Normal.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            rgbiStyle.Gallery.Appearance.ItemCaptionAppearance.Pressed.Options.UseFont = true;
            rgbiStyle.Gallery.Appearance.ItemCaptionAppearance.Pressed.Options.UseTextOptions = true;
            rgbiStyle.Gallery.Appearance.ItemCaptionAppearance.Pressed.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            rgbiStyle.Gallery.ColumnCount = 4;
            rgbiStyle.Gallery.ImageSize = new System.Drawing.Size(16, 16);
            rgbiStyle.Gallery.ItemCheckMode = DevExpress.XtraBars.Ribbon.Gallery.ItemCheckMode.SingleRadio;
            rgbiStyle.Gallery.ShowItemImage = false;
            rgbiStyle.Gallery.ShowItemText = true;
            rgbiStyle.Id = 11;
            rgbiStyle.Name = "rgbiStyle";
            // 
            // bartn_SaveForVersion
            // 
            bartn_SaveForVersion.Caption = "保存版本";
            bartn_SaveForVersion.Id = 12;
            bartn_SaveForVersion.ImageOptions.ImageIndex = 44;
            bartn_SaveForVersion.ImageOptions.LargeImageIndex = 45;
            bartn_SaveForVersion.Name = "bartn_SaveForVersion";
            // 
            // bartn_QuickEdit
            // 
            bartn_QuickEdit.Caption = "快速编辑";
            bartn_QuickEdit.Hint = "显示/隐藏快速编辑窗口，可直接进行合同要素快速编辑";
            bartn_QuickEdit.Id = 16;
            bartn_QuickEdit.ImageOptions.Image = (System.Drawing.Image)componentResourceManager.GetObject("bartn_QuickEdit.ImageOptions.Image");
            bartn_QuickEdit.ImageOptions.ImageIndex = 45;
            bartn_QuickEdit.ImageOptions.LargeImage = (System.Drawing.Image)componentResourceManager.GetObject("bartn_QuickEdit.ImageOptions.LargeImage");
            bartn_QuickEdit.Name = "bartn_QuickEdit";
            bartn_QuickEdit.ItemClick += bartn_QuickEdit_ItemClick;
            // 
            // bartn_bcwj
            // 
            bartn_bcwj.Caption = "网络设置";
            bartn_bcwj.Id = 17;
            bartn_bcwj.ImageOptions.ImageIndex = 46;
            bartn_bcwj.ImageOptions.LargeImageIndex = 47;
            bartn_bcwj.ImageOptions.SvgImage = (DevExpress.Utils.Svg.SvgImage)componentResourceManager.GetObject("bartn_bcwj.ImageOptions.SvgImage");
            bartn_bcwj.Name = "bartn_bcwj";
            bartn_bcwj.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            bartn_bcwj.ItemClick += bartn_bcwj_ItemClick;
            // 
            // barbtn_Copy
            // 
            barbtn_Copy.Caption = "复制";
            barbtn_Copy.Id = 19;
            barbtn_Copy.ImageOptions.ImageIndex = 48;
            barbtn_Copy.ImageOptions.LargeImageIndex = 49;
            barbtn_Copy.Name = "barbtn_Copy";
            barbtn_Copy.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText;
            // 
            // barbtn_Paste
            // 
            barbtn_Paste.Caption = "黏贴";
            barbtn_Paste.Id = 20;
            barbtn_Paste.ImageOptions.ImageIndex = 49;
            barbtn_Paste.ImageOptions.LargeImageIndex = 50;
            barbtn_Paste.Name = "barbtn_Paste";
            // 
            // barbtn_Cut
            // 
            barbtn_Cut.Caption = "剪切";
            barbtn_Cut.Id = 21;
            barbtn_Cut.ImageOptions.ImageIndex = 50;
            barbtn_Cut.ImageOptions.LargeImageIndex = 51;
            barbtn_Cut.Name = "barbtn_Cut";
            barbtn_Cut.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText;
            // 
            // barbtn_Brushing
            // 
            barbtn_Brushing.Caption = "格式刷";
            barbtn_Brushing.Id = 23;
            barbtn_Brushing.ImageOptions.Image = (System.Drawing.Image)componentResourceManager.GetObject("barbtn_Brushing.ImageOptions.Image");
            barbtn_Brushing.ImageOptions.LargeImage = (System.Drawing.Image)componentResourceManager.GetObject("barbtn_Brushing.ImageOptions.LargeImage");
            barbtn_Brushing.Name = "barbtn_Brushing";
            barbtn_Brushing.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText;
            toolTipTitleItem1.Text = "格式刷（Ctrl+Shift+C,Ctrl+Shift+V）";
            toolTipItem1.LeftIndent = 6;
            toolTipItem1.Text = "\r\n1：选择具有你喜欢的格式的内容\r\n2：单击格式刷\r\n3：选择应用格式刷的内容\r\n\r\n提示：要在多个位置应用格式，请双击格式刷";
            superToolTip1.Items.Add(toolTipTitleItem1);
            superToolTip1.Items.Add(toolTipItem1);
            barbtn_Brushing.SuperTip = superToolTip1;
            barbtn_Brushing.ItemClick += barbtn_Brushing_ItemClick;
            // 
            // barbtnSymbol
            // 
            barbtnSymbol.Caption = "符号";
            barbtnSymbol.Id = 5;
            barbtnSymbol.ImageOptions.Image = (System.Drawing.Image)componentResourceManager.GetObject("barbtnSymbol.ImageOptions.Image");
            barbtnSymbol.ImageOptions.LargeImage = (System.Drawing.Image)componentResourceManager.GetObject("barbtnSymbol.ImageOptions.LargeImage");
            barbtnSymbol.Name = "barbtnSymbol";
            barbtnSymbol.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            // 
            // barbtn_UploadData
            // 
            barbtn_UploadData.Caption = "数据回传";
            barbtn_UploadData.Hint = "点击可连接并将当前所编辑完成的合同要素信息回传至至发包管理站点（需联网）";
            barbtn_UploadData.Id = 1;
            barbtn_UploadData.ImageOptions.Image = (System.Drawing.Image)componentResourceManager.GetObject("barbtn_UploadData.ImageOptions.Image");
            barbtn_UploadData.ImageOptions.ImageIndex = 52;
            barbtn_UploadData.ImageOptions.LargeImage = (System.Drawing.Image)componentResourceManager.GetObject("barbtn_UploadData.ImageOptions.LargeImage");
            barbtn_UploadData.ImageOptions.LargeImageIndex = 53;
            barbtn_UploadData.Name = "barbtn_UploadData";
            barbtn_UploadData.ItemClick += barbtn_UploadData_ItemClick;
            barbtn_UploadData.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            // 
            // barbtn_ProjectFolder
            // 
            barbtn_ProjectFolder.Caption = "过程PDF";
            barbtn_ProjectFolder.CategoryGuid = new System.Guid("6ffddb2b-9015-4d97-a4c6-91613e0ef537");
            barbtn_ProjectFolder.Hint = "将过程合同编制成果导出为PDF文件";
            barbtn_ProjectFolder.Id = 33;
            barbtn_ProjectFolder.ImageOptions.Image = (System.Drawing.Image)componentResourceManager.GetObject("barbtn_ProjectFolder.ImageOptions.Image");
            barbtn_ProjectFolder.ImageOptions.ImageIndex = 51;
            barbtn_ProjectFolder.ImageOptions.LargeImage = (System.Drawing.Image)componentResourceManager.GetObject("barbtn_ProjectFolder.ImageOptions.LargeImage");
            barbtn_ProjectFolder.ImageOptions.LargeImageIndex = 52;
            barbtn_ProjectFolder.Name = "barbtn_ProjectFolder";
            barbtn_ProjectFolder.ItemClick += barbtn_ProjectFolder_ItemClick;
            // 
            // bartn_InsertPDF
            // 
            bartn_InsertPDF.Caption = "嵌入文件";
            bartn_InsertPDF.Id = 3;
            bartn_InsertPDF.ImageOptions.Image = (System.Drawing.Image)componentResourceManager.GetObject("bartn_InsertPDF.ImageOptions.Image");
            bartn_InsertPDF.ImageOptions.ImageIndex = 54;
            bartn_InsertPDF.ImageOptions.LargeImage = (System.Drawing.Image)componentResourceManager.GetObject("bartn_InsertPDF.ImageOptions.LargeImage");
            bartn_InsertPDF.ImageOptions.LargeImageIndex = 55;
            bartn_InsertPDF.Name = "bartn_InsertPDF";
            bartn_InsertPDF.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText;
            toolTipItem2.Text = "在文档空白处嵌入（PDF/Word）文件（包含在最终生成的PDF文件中），使编辑更加快捷";
            superToolTip2.Items.Add(toolTipItem2);
            bartn_InsertPDF.SuperTip = superToolTip2;
            bartn_InsertPDF.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            // 
            // bartn_SetCatalog
            // 
            bartn_SetCatalog.Caption = "设置目录";
            bartn_SetCatalog.Id = 4;
            bartn_SetCatalog.ImageOptions.Image = (System.Drawing.Image)componentResourceManager.GetObject("bartn_SetCatalog.ImageOptions.Image");
            bartn_SetCatalog.ImageOptions.ImageIndex = 55;
            bartn_SetCatalog.ImageOptions.LargeImage = (System.Drawing.Image)componentResourceManager.GetObject("bartn_SetCatalog.ImageOptions.LargeImage");
            bartn_SetCatalog.ImageOptions.LargeImageIndex = 56;
            bartn_SetCatalog.Name = "bartn_SetCatalog";
            bartn_SetCatalog.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText;
            bartn_SetCatalog.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            bartn_SetCatalog.ItemClick += bartn_SetCatalog_ItemClick;
            // 
            // barbtn_Upload
            // 
            barbtn_Upload.Caption = "合同策划包导入";
            barbtn_Upload.Hint = "将所获取的合同策划文件导入并开始合同编制";
            barbtn_Upload.Id = 5;
            barbtn_Upload.ImageOptions.Image = (System.Drawing.Image)componentResourceManager.GetObject("barbtn_Upload.ImageOptions.Image");
            barbtn_Upload.ImageOptions.ImageIndex = 56;
            barbtn_Upload.ImageOptions.LargeImage = (System.Drawing.Image)componentResourceManager.GetObject("barbtn_Upload.ImageOptions.LargeImage");
            barbtn_Upload.ImageOptions.LargeImageIndex = 57;
            barbtn_Upload.Name = "barbtn_Upload";
            barbtn_Upload.ItemClick += barbtn_Upload_ItemClick;
            // 
            // barbtn_GCLList
            // 
            barbtn_GCLList.Caption = "添加清单附件";
            barbtn_GCLList.Id = 6;
            barbtn_GCLList.ImageOptions.Image = (System.Drawing.Image)componentResourceManager.GetObject("barbtn_GCLList.ImageOptions.Image");
            barbtn_GCLList.ImageOptions.ImageIndex = 8;
            barbtn_GCLList.ImageOptions.LargeImage = (System.Drawing.Image)componentResourceManager.GetObject("barbtn_GCLList.ImageOptions.LargeImage");
            barbtn_GCLList.Name = "barbtn_GCLList";
            barbtn_GCLList.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            // 
            // barbtn_HistoryData
            // 
            barbtn_HistoryData.Caption = "合同要素导出";
            barbtn_HistoryData.Hint = "将当前所编辑完成的合同要素信息导出，用于后续离线数据回传";
            barbtn_HistoryData.Id = 9;
            barbtn_HistoryData.ImageOptions.Image = (System.Drawing.Image)componentResourceManager.GetObject("barbtn_HistoryData.ImageOptions.Image");
            barbtn_HistoryData.ImageOptions.ImageIndex = 49;
            barbtn_HistoryData.ImageOptions.LargeImage = (System.Drawing.Image)componentResourceManager.GetObject("barbtn_HistoryData.ImageOptions.LargeImage");
            barbtn_HistoryData.Name = "barbtn_HistoryData";
            barbtn_HistoryData.ItemClick += barbtn_HistoryData_ItemClick;
            // 
            // barbtn_startTrack
            // 
            barbtn_startTrack.Caption = "开始修订";
            barbtn_startTrack.Id = 8;
            barbtn_startTrack.Name = "barbtn_startTrack";
            // 
            // barbtn_Accept
            // 
            barbtn_Accept.Caption = "接受修订";
            barbtn_Accept.Id = 9;
            barbtn_Accept.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] { new DevExpress.XtraBars.LinkPersistInfo(barbtn_acceptTrackAndToNext), new DevExpress.XtraBars.LinkPersistInfo(barbtn_acceptTrack), new DevExpress.XtraBars.LinkPersistInfo(barbtn_acceptAllTrack), new DevExpress.XtraBars.LinkPersistInfo(barbtn_acceptAllAndStop) });
            barbtn_Accept.Name = "barbtn_Accept";
            // 
            // barbtn_acceptTrackAndToNext
            // 
            barbtn_acceptTrackAndToNext.Caption = "接受当前修订并移到下一个修订";
            barbtn_acceptTrackAndToNext.Id = 15;
            barbtn_acceptTrackAndToNext.Name = "barbtn_acceptTrackAndToNext";
            // 
            // barbtn_acceptTrack
            // 
            barbtn_acceptTrack.Caption = "接受当前修订";
            barbtn_acceptTrack.Id = 16;
            barbtn_acceptTrack.Name = "barbtn_acceptTrack";
            // 
            // barbtn_acceptAllTrack
            // 
            barbtn_acceptAllTrack.Caption = "接受全部修订";
            barbtn_acceptAllTrack.Id = 17;
            barbtn_acceptAllTrack.Name = "barbtn_acceptAllTrack";
            // 
            // barbtn_acceptAllAndStop
            // 
            barbtn_acceptAllAndStop.Caption = "接受全部修订并停止修订";
            barbtn_acceptAllAndStop.Id = 18;
            barbtn_acceptAllAndStop.Name = "barbtn_acceptAllAndStop";
            // 
            // barbtn_reject
            // 
            barbtn_reject.Caption = "取消修订";
            barbtn_reject.Id = 10;
            barbtn_reject.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] { new DevExpress.XtraBars.LinkPersistInfo(barbtn_stopTrackAndToNext), new DevExpress.XtraBars.LinkPersistInfo(barbtn_stopTrack), new DevExpress.XtraBars.LinkPersistInfo(barbtn_stopAllTrack), new DevExpress.XtraBars.LinkPersistInfo(barbtn_stopAllTrackAndStop) });
            barbtn_reject.Name = "barbtn_reject";
            // 
            // barbtn_stopTrackAndToNext
            // 
            barbtn_stopTrackAndToNext.Caption = "取消当前修订并移到下一个修订";
            barbtn_stopTrackAndToNext.Id = 19;
            barbtn_stopTrackAndToNext.Name = "barbtn_stopTrackAndToNext";
            // 
            // barbtn_stopTrack
            // 
            barbtn_stopTrack.Caption = "取消当前修订";
            barbtn_stopTrack.Id = 20;
            barbtn_stopTrack.Name = "barbtn_stopTrack";
            // 
            // barbtn_stopAllTrack
            // 
            barbtn_stopAllTrack.Caption = "取消全部修订";
            barbtn_stopAllTrack.Id = 21;
            barbtn_stopAllTrack.Name = "barbtn_stopAllTrack";
            // 
            // barbtn_stopAllTrackAndStop
            // 
            barbtn_stopAllTrackAndStop.Caption = "取消全部修订并停止修订";
            barbtn_stopAllTrackAndStop.Id = 22;
            barbtn_stopAllTrackAndStop.Name = "barbtn_stopAllTrackAndStop";
            // 
            // barbtn_track
            // 
            barbtn_track.Caption = "跟踪修订";
            barbtn_track.Id = 11;
            barbtn_track.Name = "barbtn_track";
            // 
            // barbtn_previous
            // 
            barbtn_previous.Caption = "上一个修订";
            barbtn_previous.Id = 12;
            barbtn_previous.Name = "barbtn_previous";
            // 
            // barbtn_next
            // 
            barbtn_next.Caption = "下一个修订";
            barbtn_next.Id = 13;
            barbtn_next.Name = "barbtn_next";
            // 
            // barbtn_ShowHidden
            // 
            barbtn_ShowHidden.Caption = "显示/隐藏修订";
            barbtn_ShowHidden.Id = 14;
            barbtn_ShowHidden.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] { new DevExpress.XtraBars.LinkPersistInfo(barbtn_allTrack), new DevExpress.XtraBars.LinkPersistInfo(barbtn_unKnownTrack) });
            barbtn_ShowHidden.Name = "barbtn_ShowHidden";
            // 
            // barbtn_allTrack
            // 
            barbtn_allTrack.Caption = "显示全部修订";
            barbtn_allTrack.Id = 23;
            barbtn_allTrack.Name = "barbtn_allTrack";
            // 
            // barbtn_unKnownTrack
            // 
            barbtn_unKnownTrack.Caption = "隐藏全部修订";
            barbtn_unKnownTrack.Id = 24;
            barbtn_unKnownTrack.Name = "barbtn_unKnownTrack";
            // 
            // btn_NextTarget
            // 
            btn_NextTarget.Caption = "barButtonItem1";
            btn_NextTarget.Id = 25;
            btn_NextTarget.Name = "btn_NextTarget";
            btn_NextTarget.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            // 
            // barButtonItem1
            // 
            barButtonItem1.Id = 34;
            barButtonItem1.Name = "barButtonItem1";
            // 
            // imageCollection2
            // 
            imageCollection2.ImageSize = new System.Drawing.Size(32, 32);
            imageCollection2.ImageStream = (DevExpress.Utils.ImageCollectionStreamer)componentResourceManager.GetObject("imageCollection2.ImageStream");
            // 
            // ribbonPage2
            // 
            ribbonPage2.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] { ribbonPageGroup1, ribbonPageGroup6, ribbonPageGroup7 });
            ribbonPage2.Name = "ribbonPage2";
            ribbonPage2.Text = "开始";
            // 
            // ribbonPageGroup1
            // 
            ribbonPageGroup1.AllowTextClipping = false;
            ribbonPageGroup1.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
            ribbonPageGroup1.ItemLinks.Add(barbtn_New);
            ribbonPageGroup1.ItemLinks.Add(barbtn_Upload);
            ribbonPageGroup1.ItemLinks.Add(barbtn_Open);
            ribbonPageGroup1.ItemLinks.Add(bartn_CloseProj);
            ribbonPageGroup1.ItemLinks.Add(bartn_Build);
            ribbonPageGroup1.ItemLinks.Add(barbtn_Save);
            ribbonPageGroup1.ItemLinks.Add(bartn_QuickEdit);
            ribbonPageGroup1.ItemLinks.Add(barbtn_ProjectFolder);
            ribbonPageGroup1.ItemLinks.Add(barbtn_Print);
            ribbonPageGroup1.ItemLinks.Add(barbtn_SaveAll);
            ribbonPageGroup1.ItemLinks.Add(barbtn_UploadData);
            ribbonPageGroup1.ItemLinks.Add(bartn_ExportDoc);
            ribbonPageGroup1.ItemLinks.Add(barbtn_GCLList);
            ribbonPageGroup1.ItemLinks.Add(barbtn_HistoryData);
            ribbonPageGroup1.Name = "ribbonPageGroup1";
            ribbonPageGroup1.Text = "文件";
            // 
            // ribbonPageGroup6
            // 
            ribbonPageGroup6.AllowTextClipping = false;
            ribbonPageGroup6.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
            ribbonPageGroup6.ItemLinks.Add(bartn_Option);
            ribbonPageGroup6.ItemLinks.Add(bartn_TreeView);
            ribbonPageGroup6.ItemLinks.Add(bartn_StartPage);
            ribbonPageGroup6.Name = "ribbonPageGroup6";
            ribbonPageGroup6.Text = "工具";
            // 
            // ribbonPageGroup7
            // 
            ribbonPageGroup7.AllowTextClipping = false;
            ribbonPageGroup7.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
            ribbonPageGroup7.ItemLinks.Add(bartn_About);
            ribbonPageGroup7.ItemLinks.Add(bartn_bcwj);
            ribbonPageGroup7.Name = "ribbonPageGroup7";
            ribbonPageGroup7.Text = "帮助";
            // 
            // ribbonPage1
            // 
            ribbonPage1.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] { ribbonPageGroup2, ribbonPageGroup3, ribbonPageGroup8, ribbonPageGroup4, ribbonPageGroup9 });
            ribbonPage1.Name = "ribbonPage1";
            ribbonPage1.Text = "编辑";
            // 
            // ribbonPageGroup2
            // 
            ribbonPageGroup2.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
            ribbonPageGroup2.ItemLinks.Add(barbtn_Image);
            ribbonPageGroup2.ItemLinks.Add(bartn_InsertPDF);
            ribbonPageGroup2.ItemLinks.Add(bartn_Find);
            ribbonPageGroup2.ItemLinks.Add(barbtn_Brushing);
            ribbonPageGroup2.ItemLinks.Add(bartn_Undo);
            ribbonPageGroup2.ItemLinks.Add(bartn_Replace);
            ribbonPageGroup2.ItemLinks.Add(bartn_tabset);
            ribbonPageGroup2.ItemLinks.Add(bartn_DecreaseIndent);
            ribbonPageGroup2.ItemLinks.Add(bartn_IncreaseIndent);
            ribbonPageGroup2.ItemLinks.Add(bartn_InsertCatalog);
            ribbonPageGroup2.ItemLinks.Add(bartn_DeleteCatalog);
            ribbonPageGroup2.ItemLinks.Add(bartn_SetCatalog);
            ribbonPageGroup2.ItemLinks.Add(btn_NextTarget);
            ribbonPageGroup2.Name = "ribbonPageGroup2";
            ribbonPageGroup2.Text = "编辑";
            // 
            // ribbonPageGroup3
            // 
            ribbonPageGroup3.ItemLinks.Add(bartn_Head);
            ribbonPageGroup3.ItemLinks.Add(bartn_Foot);
            ribbonPageGroup3.ItemLinks.Add(bartn_formatHeaderandFooter);
            ribbonPageGroup3.ItemLinks.Add(bartn_SetPage);
            ribbonPageGroup3.Name = "ribbonPageGroup3";
            ribbonPageGroup3.Text = "页眉页脚";
            // 
            // ribbonPageGroup8
            // 
            ribbonPageGroup8.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
            ribbonPageGroup8.ItemLinks.Add(rgbiStyle);
            ribbonPageGroup8.Name = "ribbonPageGroup8";
            ribbonPageGroup8.Text = "样式";
            // 
            // ribbonPageGroup4
            // 
            ribbonPageGroup4.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
            ribbonPageGroup4.ItemLinks.Add(barbtnSymbol);
            ribbonPageGroup4.Name = "ribbonPageGroup4";
            ribbonPageGroup4.Text = "符号";
            ribbonPageGroup4.Visible = false;
            // 
            // ribbonPageGroup9
            // 
            ribbonPageGroup9.ItemLinks.Add(barbtn_startTrack);
            ribbonPageGroup9.ItemLinks.Add(barbtn_Accept);
            ribbonPageGroup9.ItemLinks.Add(barbtn_reject);
            ribbonPageGroup9.ItemLinks.Add(barbtn_track);
            ribbonPageGroup9.ItemLinks.Add(barbtn_previous);
            ribbonPageGroup9.ItemLinks.Add(barbtn_next);
            ribbonPageGroup9.ItemLinks.Add(barbtn_ShowHidden);
            ribbonPageGroup9.Name = "ribbonPageGroup9";
            ribbonPageGroup9.Text = "修订";
            // 
            // dockManager1
            // 
            dockManager1.AutoHideContainers.AddRange(new DevExpress.XtraBars.Docking.AutoHideContainer[] { hideContainerLeft });
            dockManager1.Form = this;
            dockManager1.TopZIndexControls.AddRange(new string[] { "DevExpress.XtraBars.BarDockControl", "DevExpress.XtraBars.StandaloneBarDockControl", "System.Windows.Forms.StatusBar", "System.Windows.Forms.MenuStrip", "System.Windows.Forms.StatusStrip", "DevExpress.XtraBars.Ribbon.RibbonStatusBar", "DevExpress.XtraBars.Ribbon.RibbonControl" });
            // 
            // hideContainerLeft
            // 
            hideContainerLeft.BackColor = System.Drawing.Color.White;
            hideContainerLeft.Controls.Add(dp_ml);
            hideContainerLeft.Dock = System.Windows.Forms.DockStyle.Left;
            hideContainerLeft.Location = new System.Drawing.Point(0, 151);
            hideContainerLeft.Name = "hideContainerLeft";
            hideContainerLeft.Size = new System.Drawing.Size(36, 459);
            hideContainerLeft.Click += hideContainerLeft_Click;
            // 
            // dp_ml
            // 
            dp_ml.Controls.Add(dockPanel2_Container);
            dp_ml.CustomHeaderButtons.AddRange(new DevExpress.XtraBars.Docking2010.IButton[] { new DevExpress.XtraBars.Docking.CustomHeaderButton("固定", true, customHeaderButtonImageOptions1, DevExpress.XtraBars.Docking2010.ButtonStyle.PushButton, "", -1, true, null, true, false, true, serializableAppearanceObject1, null, -1) });
            dp_ml.Dock = DevExpress.XtraBars.Docking.DockingStyle.Left;
            dp_ml.FloatVertical = true;
            dp_ml.ID = new System.Guid("c3a2e0eb-6e53-455e-b53b-f7657255c2c3");
            dp_ml.Location = new System.Drawing.Point(36, 160);
            dp_ml.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            dp_ml.Name = "dp_ml";
            dp_ml.Options.AllowDockAsTabbedDocument = false;
            dp_ml.Options.AllowDockBottom = false;
            dp_ml.Options.AllowDockFill = false;
            dp_ml.Options.AllowDockRight = false;
            dp_ml.Options.AllowDockTop = false;
            dp_ml.Options.AllowFloating = false;
            dp_ml.Options.FloatOnDblClick = false;
            dp_ml.Options.ShowAutoHideButton = false;
            dp_ml.Options.ShowCloseButton = false;
            dp_ml.Options.ShowMaximizeButton = false;
            dp_ml.OriginalSize = new System.Drawing.Size(192, 191);
            dp_ml.SavedDock = DevExpress.XtraBars.Docking.DockingStyle.Left;
            dp_ml.SavedIndex = 0;
            dp_ml.Size = new System.Drawing.Size(192, 450);
            dp_ml.Text = "章节目录";
            dp_ml.Visibility = DevExpress.XtraBars.Docking.DockVisibility.AutoHide;
            dp_ml.ClosingPanel += dp_ml_ClosingPanel;
            dp_ml.CustomButtonClick += dp_ml_CustomButtonClick;
            // 
            // dockPanel2_Container
            // 
            dockPanel2_Container.Controls.Add(treeView1);
            dockPanel2_Container.Location = new System.Drawing.Point(4, 41);
            dockPanel2_Container.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
            dockPanel2_Container.Name = "dockPanel2_Container";
            dockPanel2_Container.Size = new System.Drawing.Size(183, 405);
            dockPanel2_Container.TabIndex = 0;
            // 
            // treeView1
            // 
            treeView1.Dock = System.Windows.Forms.DockStyle.Fill;
            treeView1.ImageKey = "File.ico";
            treeView1.ImageList = imageList1;
            treeView1.Location = new System.Drawing.Point(0, 0);
            treeView1.Name = "treeView1";
            treeView1.SelectedImageIndex = 1;
            treeView1.Size = new System.Drawing.Size(183, 405);
            treeView1.TabIndex = 0;
            treeView1.NodeMouseDoubleClick += treeView1_NodeMouseDoubleClick;
            treeView1.MouseDoubleClick += treeView1_MouseDoubleClick;
            treeView1.MouseDown += treeView1_MouseDown;
            // 
            // imageList1
            // 
            imageList1.ImageStream = (System.Windows.Forms.ImageListStreamer)componentResourceManager.GetObject("imageList1.ImageStream");
            imageList1.TransparentColor = System.Drawing.Color.Transparent;
            imageList1.Images.SetKeyName(0, "attachment.png");
            imageList1.Images.SetKeyName(1, "File.ico");
            imageList1.Images.SetKeyName(2, "notepad.png");
            imageList1.Images.SetKeyName(3, "text_edit.png");
            imageList1.Images.SetKeyName(4, "tag.png");
            // 
            // dp_tools
            // 
            dp_tools.Controls.Add(controlContainer1);
            dp_tools.CustomHeaderButtons.AddRange(new DevExpress.XtraBars.Docking2010.IButton[] { new DevExpress.XtraBars.Docking.CustomHeaderButton("固定", true, customHeaderButtonImageOptions2, DevExpress.XtraBars.Docking2010.ButtonStyle.PushButton, "", -1, true, null, true, false, true, serializableAppearanceObject2, null, -1) });
            dp_tools.Dock = DevExpress.XtraBars.Docking.DockingStyle.Left;
            dp_tools.FloatVertical = true;
            dp_tools.ID = new System.Guid("2ac4157c-eafb-445d-acf5-ebc8fe3b9c3a");
            dp_tools.Location = new System.Drawing.Point(36, 151);
            dp_tools.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
            dp_tools.Name = "dp_tools";
            dp_tools.Options.AllowDockAsTabbedDocument = false;
            dp_tools.Options.AllowDockBottom = false;
            dp_tools.Options.AllowDockFill = false;
            dp_tools.Options.AllowDockRight = false;
            dp_tools.Options.AllowDockTop = false;
            dp_tools.Options.AllowFloating = false;
            dp_tools.Options.FloatOnDblClick = false;
            dp_tools.Options.ShowAutoHideButton = false;
            dp_tools.Options.ShowCloseButton = false;
            dp_tools.Options.ShowMaximizeButton = false;
            dp_tools.OriginalSize = new System.Drawing.Size(168, 200);
            dp_tools.SavedDock = DevExpress.XtraBars.Docking.DockingStyle.Left;
            dp_tools.SavedIndex = 0;
            dp_tools.Size = new System.Drawing.Size(168, 459);
            dp_tools.Text = "自定义域";
            dp_tools.Visibility = DevExpress.XtraBars.Docking.DockVisibility.AutoHide;
            dp_tools.ClosingPanel += dp_tools_ClosingPanel;
            dp_tools.CustomButtonClick += dp_ml_CustomButtonClick;
            // 
            // controlContainer1
            // 
            controlContainer1.Controls.Add(tv_tools);
            controlContainer1.Controls.Add(buttonEdit1);
            controlContainer1.Location = new System.Drawing.Point(4, 41);
            controlContainer1.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
            controlContainer1.Name = "controlContainer1";
            controlContainer1.Size = new System.Drawing.Size(159, 414);
            controlContainer1.TabIndex = 0;
            // 
            // tv_tools
            // 
            tv_tools.Dock = System.Windows.Forms.DockStyle.Fill;
            tv_tools.ImageKey = "text_edit.png";
            tv_tools.ImageList = imageList1;
            tv_tools.LineColor = System.Drawing.Color.Empty;
            tv_tools.Location = new System.Drawing.Point(0, 21);
            tv_tools.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            tv_tools.Name = "tv_tools";
            tv_tools.SelectedImageIndex = 3;
            tv_tools.Size = new System.Drawing.Size(159, 393);
            tv_tools.TabIndex = 0;
            tv_tools.NodeMouseDoubleClick += tv_tools_NodeMouseDoubleClick;
            // 
            // buttonEdit1
            // 
            buttonEdit1.Dock = System.Windows.Forms.DockStyle.Top;
            buttonEdit1.Location = new System.Drawing.Point(0, 0);
            buttonEdit1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            buttonEdit1.MenuManager = ribbonControl1;
            buttonEdit1.Name = "buttonEdit1";
            serializableAppearanceObject3.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            serializableAppearanceObject3.ForeColor = System.Drawing.Color.SteelBlue;
            serializableAppearanceObject3.Options.UseFont = true;
            serializableAppearanceObject3.Options.UseForeColor = true;
            buttonEdit1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "搜索", -1, true, true, false, editorButtonImageOptions1, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject3, serializableAppearanceObject4, serializableAppearanceObject5, serializableAppearanceObject6, "", null, null, DevExpress.Utils.ToolTipAnchor.Default) });
            buttonEdit1.Size = new System.Drawing.Size(159, 21);
            buttonEdit1.TabIndex = 1;
            // 
            // panel1
            // 
            panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            panel1.Location = new System.Drawing.Point(0, 0);
            panel1.Name = "panel1";
            panel1.Size = new System.Drawing.Size(305, 181);
            panel1.TabIndex = 0;
            // 
            // documentManager1
            // 
            documentManager1.ContainerControl = this;
            documentManager1.View = tabbedView1;
            documentManager1.ViewCollection.AddRange(new DevExpress.XtraBars.Docking2010.Views.BaseView[] { tabbedView1 });
            // 
            // defaultLookAndFeel1
            // 
            defaultLookAndFeel1.LookAndFeel.SkinName = "Office 2013";
            // 
            // contextMenuStrip1
            // 
            contextMenuStrip1.ImageScalingSize = new System.Drawing.Size(20, 20);
            contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { tsmi_InsertChapterBelow, tsmi_InsertChapter, tsmi_DeleteChapter });
            contextMenuStrip1.Name = "contextMenuStrip1";
            contextMenuStrip1.Size = new System.Drawing.Size(161, 70);
            // 
            // tsmi_InsertChapterBelow
            // 
            tsmi_InsertChapterBelow.Name = "tsmi_InsertChapterBelow";
            tsmi_InsertChapterBelow.Size = new System.Drawing.Size(160, 22);
            tsmi_InsertChapterBelow.Text = "在上方插入章节";
            tsmi_InsertChapterBelow.Click += tsmi_InsertChapterBelow_Click;
            // 
            // tsmi_InsertChapter
            // 
            tsmi_InsertChapter.Name = "tsmi_InsertChapter";
            tsmi_InsertChapter.Size = new System.Drawing.Size(160, 22);
            tsmi_InsertChapter.Text = "在下方插入章节";
            tsmi_InsertChapter.Click += tsmi_InsertChapter_Click;
            // 
            // tsmi_DeleteChapter
            // 
            tsmi_DeleteChapter.Name = "tsmi_DeleteChapter";
            tsmi_DeleteChapter.Size = new System.Drawing.Size(160, 22);
            tsmi_DeleteChapter.Text = "删除章节";
            tsmi_DeleteChapter.Click += tsmi_DeleteChapter_Click;
            // 
            // dockPanel4_Container
            // 
            dockPanel4_Container.Controls.Add(pccAppManu);
            dockPanel4_Container.Location = new System.Drawing.Point(4, 24);
            dockPanel4_Container.Name = "dockPanel4_Container";
            dockPanel4_Container.Size = new System.Drawing.Size(192, 172);
            dockPanel4_Container.TabIndex = 0;
            // 
            // openFileDialog1
            // 
            openFileDialog1.FileName = "openFileDialog1";
            // 
            // button_login
            // 
            button_login.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            button_login.Location = new System.Drawing.Point(780, 32);
            button_login.Name = "button_login";
            button_login.Size = new System.Drawing.Size(63, 23);
            button_login.TabIndex = 25;
            button_login.Text = "登录";
            button_login.Visible = false;
            // 
            // label_login
            // 
            label_login.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            label_login.Appearance.ForeColor = System.Drawing.Color.Blue;
            label_login.Appearance.Options.UseForeColor = true;
            label_login.Appearance.Options.UseTextOptions = true;
            label_login.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            label_login.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            label_login.Location = new System.Drawing.Point(501, 37);
            label_login.Name = "label_login";
            label_login.Size = new System.Drawing.Size(265, 14);
            label_login.TabIndex = 30;
            label_login.ToolTipController = toolTipController1;
            // 
            // contextMenuStrip2
            // 
            contextMenuStrip2.ImageScalingSize = new System.Drawing.Size(24, 24);
            contextMenuStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { tsmi_EditFieldInfo });
            contextMenuStrip2.Name = "contextMenuStrip2";
            contextMenuStrip2.Size = new System.Drawing.Size(113, 26);
            // 
            // tsmi_EditFieldInfo
            // 
            tsmi_EditFieldInfo.Name = "tsmi_EditFieldInfo";
            tsmi_EditFieldInfo.Size = new System.Drawing.Size(112, 22);
            tsmi_EditFieldInfo.Text = "修改域";
            // 
            // ribbonPage4
            // 
            ribbonPage4.Name = "ribbonPage4";
            ribbonPage4.Text = "ribbonPage4";
            // 
            // panel2
            // 
            panel2.AutoScroll = true;
            panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            panel2.Location = new System.Drawing.Point(36, 395);
            panel2.Name = "panel2";
            panel2.Size = new System.Drawing.Size(1175, 215);
            panel2.TabIndex = 34;
            panel2.Visible = false;
            // 
            // MainFrame
            // 
            AllowFormGlass = DevExpress.Utils.DefaultBoolean.False;
            AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(1211, 610);
            Controls.Add(panel2);
            Controls.Add(label_login);
            Controls.Add(button_login);
            Controls.Add(hideContainerLeft);
            Controls.Add(ribbonControl1);
            IconOptions.Image = (System.Drawing.Image)componentResourceManager.GetObject("MainFrame.IconOptions.Image");
            IsMdiContainer = true;
            Name = "MainFrame";
            Ribbon = ribbonControl1;
            Text = "示例公司合同编制软件";
            WindowState = System.Windows.Forms.FormWindowState.Maximized;
            FormClosing += MainFrame_FormClosing;
            Resize += MainFrame_Resize;
            ((System.ComponentModel.ISupportInitialize)ribbonControl1).EndInit();
            ((System.ComponentModel.ISupportInitialize)pmAppMain).EndInit();
            ((System.ComponentModel.ISupportInitialize)pccAppManu).EndInit();
            pccAppManu.ResumeLayout(false);
            pccAppManu.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)panel_Recent).EndInit();
            ((System.ComponentModel.ISupportInitialize)panelControl1).EndInit();
            ((System.ComponentModel.ISupportInitialize)imageCollection1).EndInit();
            ((System.ComponentModel.ISupportInitialize)repositoryItemComboBox1).EndInit();
            ((System.ComponentModel.ISupportInitialize)repositoryItemComboBox2).EndInit();
            ((System.ComponentModel.ISupportInitialize)imageCollection2).EndInit();
            ((System.ComponentModel.ISupportInitialize)dockManager1).EndInit();
            hideContainerLeft.ResumeLayout(false);
            dp_ml.ResumeLayout(false);
            dockPanel2_Container.ResumeLayout(false);
            dp_tools.ResumeLayout(false);
            controlContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)buttonEdit1.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)documentManager1).EndInit();
            ((System.ComponentModel.ISupportInitialize)tabbedView1).EndInit();
            contextMenuStrip1.ResumeLayout(false);
            dockPanel4_Container.ResumeLayout(false);
            dockPanel4_Container.PerformLayout();
            contextMenuStrip2.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion

        private DevExpress.XtraBars.Ribbon.RibbonControl ribbonControl1;
        private DevExpress.XtraBars.BarButtonItem barbtn_New;
        private DevExpress.XtraBars.BarButtonItem barbtn_Open;
        private DevExpress.XtraBars.BarButtonItem barbtn_Save;
        private DevExpress.XtraBars.BarButtonItem barbtn_SaveAll;
        private DevExpress.XtraBars.BarButtonItem barbtn_Exit;
        private DevExpress.XtraBars.BarButtonItem barbtn_Image;
        private DevExpress.XtraBars.BarButtonItem barbtn_Print;
        private DevExpress.XtraBars.BarButtonItem barbtn_Attach;
        private DevExpress.XtraBars.BarButtonItem barbtn_Delete;
        private DevExpress.XtraBars.BarButtonItem barbtn_ChangePB;
        private DevExpress.XtraBars.BarButtonItem bartn_CloseProj;
        private DevExpress.XtraBars.BarButtonItem bartn_About;
        private DevExpress.XtraBars.BarButtonItem bartn_TreeView;
        private DevExpress.XtraBars.BarButtonItem bartn_PropertyView;
        private DevExpress.XtraBars.BarButtonItem bartn_OutputView;
        private DevExpress.XtraBars.BarButtonItem bartn_Option;
        private DevExpress.XtraBars.BarButtonItem bartn_Build;
        private DevExpress.XtraBars.BarButtonItem bartn_Undo;
        private DevExpress.XtraBars.BarButtonItem bartn_Redo;
        private DevExpress.XtraBars.BarButtonItem bartn_Find;
        private DevExpress.XtraBars.RibbonGalleryBarItem ribbonGalleryBarItem1;
        private DevExpress.XtraBars.BarSubItem barSubItem1;
        private DevExpress.XtraBars.BarButtonItem bartn_WDJG;
        private DevExpress.XtraBars.BarButtonItem bartn_ProjectInfo;
        private DevExpress.XtraBars.BarButtonItem bartn_OutPut;
        private DevExpress.XtraBars.BarButtonItem bartn_Bold;
        private DevExpress.XtraBars.BarButtonItem bartn_u;
        private DevExpress.XtraBars.BarButtonItem bartn_I;
        private DevExpress.XtraBars.BarEditItem bartn_Font;
        private DevExpress.XtraBars.BarEditItem bartn_Size;
        private DevExpress.XtraBars.BarButtonItem bartn_Center;
        private DevExpress.XtraBars.BarButtonItem bartn_Left;
        private DevExpress.XtraBars.BarButtonItem bartn_Right;
        private DevExpress.XtraBars.BarButtonItem bartn_Juest;
        private DevExpress.XtraBars.BarButtonItem bartn_ToolsView;
        private DevExpress.XtraBars.BarButtonItem bartn_TOC;
        private DevExpress.XtraBars.BarButtonItem bartn_Replace;
        private DevExpress.XtraBars.BarButtonItem bartn_Head;
        private DevExpress.XtraBars.BarButtonItem bartn_Foot;
        private DevExpress.XtraBars.BarButtonItem bartn_PageNumber;
        private DevExpress.XtraBars.BarButtonItem bartn_ExportDoc;
        private DevExpress.XtraBars.BarButtonItem bartn_GCLQD;
        private DevExpress.XtraBars.BarButtonItem bartn_insertgclqd;
        private DevExpress.XtraBars.BarButtonItem barbtn_StopEditGCLQD;
        private DevExpress.XtraBars.BarButtonItem barbtn_CheckGCLQD;
        private DevExpress.XtraBars.BarButtonItem barbtn_ClearGCLQD;
        private DevExpress.XtraBars.BarButtonItem bartn_PrintGCLQD;
        private DevExpress.XtraBars.BarButtonItem bartn_pageSet;
        private DevExpress.XtraBars.BarButtonItem bartn_tabset;
        private DevExpress.XtraBars.BarButtonItem bartn_IncreaseIndent;
        private DevExpress.XtraBars.BarButtonItem bartn_DecreaseIndent;
        private DevExpress.XtraBars.BarButtonItem bartn_formatHeaderandFooter;
        private DevExpress.XtraBars.BarButtonItem bartn_DeletePageNumber;
        private DevExpress.XtraBars.BarButtonItem bartn_SetPage;
        private DevExpress.XtraBars.BarButtonItem bartn_StartPage;
        private DevExpress.XtraBars.BarButtonItem bartn_InsertCatalog;
        private DevExpress.XtraBars.BarButtonItem bartn_DeleteCatalog;
        private DevExpress.XtraBars.RibbonGalleryBarItem rgbiStyle;
        private DevExpress.XtraBars.BarButtonItem bartn_SaveForVersion;
        private DevExpress.XtraBars.Ribbon.RibbonPage ribbonPage2;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup1;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup6;
        private DevExpress.XtraBars.Ribbon.RibbonPage ribbonPage1;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup2;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup3;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup8;
        private DevExpress.XtraBars.BarButtonItem bartn_QuickEdit;
        private DevExpress.XtraBars.BarButtonItem bartn_bcwj;
        private DevExpress.XtraBars.BarButtonItem barbtn_Copy;
        private DevExpress.XtraBars.BarButtonItem barbtn_Paste;
        private DevExpress.XtraBars.BarButtonItem barbtn_Cut;
        private DevExpress.XtraBars.BarButtonItem barbtn_Brushing;
        private DevExpress.XtraBars.BarButtonItem barbtnSymbol;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup4;
        private DevExpress.XtraBars.BarButtonItem barbtn_UploadData;
        private DevExpress.XtraBars.BarButtonItem barbtn_ProjectFolder;
        private DevExpress.Utils.ImageCollection imageCollection1;
        private DevExpress.Utils.ImageCollection imageCollection2;
        private DevExpress.XtraBars.BarButtonItem bartn_InsertPDF;
        private DevExpress.XtraBars.BarButtonItem bartn_SetCatalog;
        private DevExpress.XtraBars.Ribbon.ApplicationMenu pmAppMain;
        private DevExpress.XtraBars.PopupControlContainer pccAppManu;
        private DevExpress.XtraEditors.PanelControl panel_Recent;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.PanelControl panelControl1;
        private DevExpress.XtraBars.BarButtonItem barbtn_Upload;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox repositoryItemComboBox1;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox repositoryItemComboBox2;
        private DevExpress.XtraBars.BarButtonItem barbtn_GCLList;
        private DevExpress.XtraBars.BarButtonItem barbtn_HistoryData;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup7;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup9;
        private DevExpress.XtraBars.BarButtonItem barbtn_startTrack;
        private DevExpress.XtraBars.BarSubItem barbtn_Accept;
        private DevExpress.XtraBars.BarButtonItem barbtn_acceptTrackAndToNext;
        private DevExpress.XtraBars.BarButtonItem barbtn_acceptTrack;
        private DevExpress.XtraBars.BarButtonItem barbtn_acceptAllTrack;
        private DevExpress.XtraBars.BarButtonItem barbtn_acceptAllAndStop;
        private DevExpress.XtraBars.BarSubItem barbtn_reject;
        private DevExpress.XtraBars.BarButtonItem barbtn_stopTrackAndToNext;
        private DevExpress.XtraBars.BarButtonItem barbtn_stopTrack;
        private DevExpress.XtraBars.BarButtonItem barbtn_stopAllTrack;
        private DevExpress.XtraBars.BarButtonItem barbtn_stopAllTrackAndStop;
        private DevExpress.XtraBars.BarButtonItem barbtn_track;
        private DevExpress.XtraBars.BarButtonItem barbtn_previous;
        private DevExpress.XtraBars.BarButtonItem barbtn_next;
        private DevExpress.XtraBars.BarSubItem barbtn_ShowHidden;
        private DevExpress.XtraBars.BarButtonItem barbtn_allTrack;
        private DevExpress.XtraBars.BarButtonItem barbtn_unKnownTrack;
        private DevExpress.XtraBars.BarButtonItem btn_NextTarget;
        private DevExpress.XtraBars.BarButtonItem barButtonItem1;
        private DevExpress.XtraBars.Docking.DockManager dockManager1;
        private DevExpress.XtraBars.Docking.DockPanel dp_ml;
        private DevExpress.XtraBars.Docking.ControlContainer dockPanel2_Container;
        private DevExpress.XtraBars.Docking.DockPanel dp_tools;
        private DevExpress.XtraBars.Docking.ControlContainer controlContainer1;
        private System.Windows.Forms.TreeView treeView1;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.TreeView tv_tools;
        private DevExpress.XtraEditors.ButtonEdit buttonEdit1;
        private DevExpress.XtraBars.Docking.AutoHideContainer hideContainerLeft;
        private DevExpress.Utils.ToolTipController toolTipController1;
        private System.Windows.Forms.Panel panel1;
        private DevExpress.XtraBars.Docking2010.DocumentManager documentManager1;
        private DevExpress.XtraBars.Docking2010.Views.Tabbed.TabbedView tabbedView1;
        private DevExpress.LookAndFeel.DefaultLookAndFeel defaultLookAndFeel1;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem tsmi_InsertChapterBelow;
        private System.Windows.Forms.ToolStripMenuItem tsmi_InsertChapter;
        private System.Windows.Forms.ToolStripMenuItem tsmi_DeleteChapter;
        private DevExpress.XtraBars.Docking.ControlContainer dockPanel4_Container;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        private DevExpress.XtraEditors.SimpleButton button_login;
        private DevExpress.XtraEditors.LabelControl label_login;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip2;
        private System.Windows.Forms.ToolStripMenuItem tsmi_EditFieldInfo;
        private DevExpress.XtraBars.Ribbon.RibbonPage ribbonPage4;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
    }
}
