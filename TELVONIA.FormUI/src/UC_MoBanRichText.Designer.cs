namespace TELVONIA.FormUI
{
    partial class UC_MoBanRichText
    {
        #region Component Designer generated code

        /// <summary>
        /// 编辑器与两个工具栏
        /// </summary>
        private void InitializeComponent()
        {
            textControl1 = new TXTextControl.TextControl();
            barManager1 = new DevExpress.XtraBars.BarManager();
            bar1 = new DevExpress.XtraBars.Bar();
            bar2 = new DevExpress.XtraBars.Bar();
            barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            barcmb_Fontfamily = new DevExpress.XtraBars.BarEditItem();
            repositoryItemComboBox1 = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            barcmb_Fontname = new DevExpress.XtraBars.BarEditItem();
            repositoryItemComboBox4 = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            barcmb_Fontsize = new DevExpress.XtraBars.BarEditItem();
            repositoryItemComboBox3 = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            barcmb_Zoomfactor = new DevExpress.XtraBars.BarEditItem();
            repositoryItemComboBox2 = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            barbtn_Enlarge = new DevExpress.XtraBars.BarButtonItem();
            barbtn_Reduce = new DevExpress.XtraBars.BarButtonItem();
            barbtn_Bold = new DevExpress.XtraBars.BarButtonItem();
            barbtn_Italic = new DevExpress.XtraBars.BarButtonItem();
            barbtn_Underline = new DevExpress.XtraBars.BarButtonItem();
            barbtn_Strikeout = new DevExpress.XtraBars.BarButtonItem();
            barbtn_Subscript = new DevExpress.XtraBars.BarButtonItem();
            barbtn_Superscript = new DevExpress.XtraBars.BarButtonItem();
            barbtn_Left = new DevExpress.XtraBars.BarButtonItem();
            barbtn_Center = new DevExpress.XtraBars.BarButtonItem();
            barbtn_Right = new DevExpress.XtraBars.BarButtonItem();
            barbtn_Justify = new DevExpress.XtraBars.BarButtonItem();
            barbtn_Bulleted = new DevExpress.XtraBars.BarButtonItem();
            barbtn_Numbered = new DevExpress.XtraBars.BarButtonItem();
            barbtn_Structured = new DevExpress.XtraBars.BarButtonItem();
            barsub_Insert = new DevExpress.XtraBars.BarSubItem();
            barbtn_InsertRowAbove = new DevExpress.XtraBars.BarButtonItem();
            barbtn_InsertRowBelow = new DevExpress.XtraBars.BarButtonItem();
            barbtn_InsertColLeft = new DevExpress.XtraBars.BarButtonItem();
            barbtn_InsertColRight = new DevExpress.XtraBars.BarButtonItem();
            barsub_DeleteTable = new DevExpress.XtraBars.BarSubItem();
            barbtn_DeleteRow = new DevExpress.XtraBars.BarButtonItem();
            barbtn_DeleteCol = new DevExpress.XtraBars.BarButtonItem();
            barbtn_DeleteTable = new DevExpress.XtraBars.BarButtonItem();
            barbtn_GenXH = new DevExpress.XtraBars.BarButtonItem();
            SuspendLayout();
            // 
            // barManager1
            // 
            barManager1.Bars.AddRange(new DevExpress.XtraBars.Bar[] { bar1, bar2 });
            barManager1.DockControls.Add(barDockControlTop);
            barManager1.Form = this;
            barManager1.Items.AddRange(new DevExpress.XtraBars.BarItem[] { barcmb_Fontfamily, barcmb_Fontname, barcmb_Fontsize, barcmb_Zoomfactor, barbtn_Enlarge, barbtn_Reduce, barbtn_Bold, barbtn_Italic, barbtn_Underline, barbtn_Strikeout, barbtn_Subscript, barbtn_Superscript, barbtn_Left, barbtn_Center, barbtn_Right, barbtn_Justify, barbtn_Bulleted, barbtn_Numbered, barbtn_Structured, barsub_Insert, barbtn_InsertRowAbove, barbtn_InsertRowBelow, barbtn_InsertColLeft, barbtn_InsertColRight, barsub_DeleteTable, barbtn_DeleteRow, barbtn_DeleteCol, barbtn_DeleteTable, barbtn_GenXH });
            barManager1.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] { repositoryItemComboBox1, repositoryItemComboBox2, repositoryItemComboBox3, repositoryItemComboBox4 });
            // 
            // bar1
            // 
            bar1.BarName = "bar1";
            bar1.DockRow = 0;
            bar1.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            bar1.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] { new DevExpress.XtraBars.LinkPersistInfo(barcmb_Fontfamily), new DevExpress.XtraBars.LinkPersistInfo(barcmb_Fontname), new DevExpress.XtraBars.LinkPersistInfo(barcmb_Fontsize), new DevExpress.XtraBars.LinkPersistInfo(barbtn_Enlarge), new DevExpress.XtraBars.LinkPersistInfo(barbtn_Reduce), new DevExpress.XtraBars.LinkPersistInfo(barcmb_Zoomfactor) });
            bar1.Text = "字体";
            // 
            // bar2
            // 
            bar2.BarName = "bar2";
            bar2.DockRow = 1;
            bar2.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            bar2.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] { new DevExpress.XtraBars.LinkPersistInfo(barbtn_Bold), new DevExpress.XtraBars.LinkPersistInfo(barbtn_Italic), new DevExpress.XtraBars.LinkPersistInfo(barbtn_Underline), new DevExpress.XtraBars.LinkPersistInfo(barbtn_Strikeout), new DevExpress.XtraBars.LinkPersistInfo(barbtn_Subscript), new DevExpress.XtraBars.LinkPersistInfo(barbtn_Superscript), new DevExpress.XtraBars.LinkPersistInfo(barbtn_Left), new DevExpress.XtraBars.LinkPersistInfo(barbtn_Center), new DevExpress.XtraBars.LinkPersistInfo(barbtn_Right), new DevExpress.XtraBars.LinkPersistInfo(barbtn_Justify), new DevExpress.XtraBars.LinkPersistInfo(barbtn_Bulleted), new DevExpress.XtraBars.LinkPersistInfo(barbtn_Numbered), new DevExpress.XtraBars.LinkPersistInfo(barbtn_Structured), new DevExpress.XtraBars.LinkPersistInfo(barsub_Insert), new DevExpress.XtraBars.LinkPersistInfo(barsub_DeleteTable), new DevExpress.XtraBars.LinkPersistInfo(barbtn_GenXH) });
            bar2.Text = "段落";
            // 
            // barDockControlTop
            // 
            barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            barDockControlTop.Manager = barManager1;
            barDockControlTop.Name = "barDockControlTop";
            // 
            // barcmb_Fontfamily
            // 
            barcmb_Fontfamily.Caption = "样式";
            barcmb_Fontfamily.Edit = repositoryItemComboBox1;
            barcmb_Fontfamily.EditWidth = 120;
            barcmb_Fontfamily.Name = "barcmb_Fontfamily";
            repositoryItemComboBox1.Name = "repositoryItemComboBox1";
            // 
            // barcmb_Fontname
            // 
            barcmb_Fontname.Caption = "字体";
            barcmb_Fontname.Edit = repositoryItemComboBox4;
            barcmb_Fontname.EditWidth = 120;
            barcmb_Fontname.Name = "barcmb_Fontname";
            repositoryItemComboBox4.Name = "repositoryItemComboBox4";
            // 
            // barcmb_Fontsize
            // 
            barcmb_Fontsize.Caption = "字号";
            barcmb_Fontsize.Edit = repositoryItemComboBox3;
            barcmb_Fontsize.EditWidth = 60;
            barcmb_Fontsize.Name = "barcmb_Fontsize";
            repositoryItemComboBox3.Name = "repositoryItemComboBox3";
            // 
            // barcmb_Zoomfactor
            // 
            barcmb_Zoomfactor.Caption = "显示比例";
            barcmb_Zoomfactor.Edit = repositoryItemComboBox2;
            barcmb_Zoomfactor.EditValue = "100%";
            barcmb_Zoomfactor.EditWidth = 60;
            barcmb_Zoomfactor.Name = "barcmb_Zoomfactor";
            repositoryItemComboBox2.Items.AddRange(new object[] { "50%", "75%", "100%", "125%", "150%", "200%" });
            repositoryItemComboBox2.Name = "repositoryItemComboBox2";
            // 
            // font and paragraph buttons (handlers attached by SetEventToBar)
            // 
            barbtn_Enlarge.Caption = "增大字号";
            barbtn_Enlarge.Name = "barbtn_Enlarge";
            barbtn_Reduce.Caption = "减小字号";
            barbtn_Reduce.Name = "barbtn_Reduce";
            barbtn_Bold.Caption = "加粗";
            barbtn_Bold.Name = "barbtn_Bold";
            barbtn_Italic.Caption = "倾斜";
            barbtn_Italic.Name = "barbtn_Italic";
            barbtn_Underline.Caption = "下划线";
            barbtn_Underline.Name = "barbtn_Underline";
            barbtn_Strikeout.Caption = "删除线";
            barbtn_Strikeout.Name = "barbtn_Strikeout";
            barbtn_Subscript.Caption = "下标";
            barbtn_Subscript.Name = "barbtn_Subscript";
            barbtn_Superscript.Caption = "上标";
            barbtn_Superscript.Name = "barbtn_Superscript";
            barbtn_Left.Caption = "左对齐";
            barbtn_Left.Name = "barbtn_Left";
            barbtn_Center.Caption = "居中";
            barbtn_Center.Name = "barbtn_Center";
            barbtn_Right.Caption = "右对齐";
            barbtn_Right.Name = "barbtn_Right";
            barbtn_Justify.Caption = "两端对齐";
            barbtn_Justify.Name = "barbtn_Justify";
            barbtn_Bulleted.Caption = "项目符号";
            barbtn_Bulleted.Name = "barbtn_Bulleted";
            barbtn_Numbered.Caption = "编号";
            barbtn_Numbered.Name = "barbtn_Numbered";
            barbtn_Structured.Caption = "多级列表";
            barbtn_Structured.Name = "barbtn_Structured";
            // 
            // barsub_Insert
            // 
            barsub_Insert.Caption = "插入";
            barsub_Insert.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] { new DevExpress.XtraBars.LinkPersistInfo(barbtn_InsertRowAbove), new DevExpress.XtraBars.LinkPersistInfo(barbtn_InsertRowBelow), new DevExpress.XtraBars.LinkPersistInfo(barbtn_InsertColLeft), new DevExpress.XtraBars.LinkPersistInfo(barbtn_InsertColRight) });
            barsub_Insert.Name = "barsub_Insert";
            barsub_Insert.Popup += barsub_Insert_Popup;
            barbtn_InsertRowAbove.Caption = "在上方插入行";
            barbtn_InsertRowAbove.Name = "barbtn_InsertRowAbove";
            barbtn_InsertRowAbove.ItemClick += barbtn_InsertRowAbove_ItemClick;
            barbtn_InsertRowBelow.Caption = "在下方插入行";
            barbtn_InsertRowBelow.Name = "barbtn_InsertRowBelow";
            barbtn_InsertRowBelow.ItemClick += barbtn_InsertRowBelow_ItemClick;
            barbtn_InsertColLeft.Caption = "在左侧插入列";
            barbtn_InsertColLeft.Name = "barbtn_InsertColLeft";
            barbtn_InsertColLeft.ItemClick += barbtn_InsertColLeft_ItemClick;
            barbtn_InsertColRight.Caption = "在右侧插入列";
            barbtn_InsertColRight.Name = "barbtn_InsertColRight";
            barbtn_InsertColRight.ItemClick += barbtn_InsertColRight_ItemClick;
            // 
            // barsub_DeleteTable
            // 
            barsub_DeleteTable.Caption = "删除";
            barsub_DeleteTable.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] { new DevExpress.XtraBars.LinkPersistInfo(barbtn_DeleteRow), new DevExpress.XtraBars.LinkPersistInfo(barbtn_DeleteCol), new DevExpress.XtraBars.LinkPersistInfo(barbtn_DeleteTable) });
            barsub_DeleteTable.Name = "barsub_DeleteTable";
            barsub_DeleteTable.Popup += barsub_DeleteTable_Popup;
            barbtn_DeleteRow.Caption = "删除行";
            barbtn_DeleteRow.Name = "barbtn_DeleteRow";
            barbtn_DeleteRow.ItemClick += barbtn_DeleteRow_ItemClick;
            barbtn_DeleteCol.Caption = "删除列";
            barbtn_DeleteCol.Name = "barbtn_DeleteCol";
            barbtn_DeleteCol.ItemClick += barbtn_DeleteCol_ItemClick;
            barbtn_DeleteTable.Caption = "删除表格";
            barbtn_DeleteTable.Name = "barbtn_DeleteTable";
            barbtn_DeleteTable.ItemClick += barbtn_DeleteTable_ItemClick;
            // 
            // barbtn_GenXH
            // 
            barbtn_GenXH.Caption = "生成序号";
            barbtn_GenXH.Name = "barbtn_GenXH";
            barbtn_GenXH.ItemClick += barbtn_GenXH_ItemClick;
            // 
            // textControl1
            // 
            textControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            textControl1.Name = "textControl1";
            textControl1.TabIndex = 0;
            textControl1.Changed += textControl1_Changed;
            textControl1.Click += textControl1_Click;
            textControl1.InputPositionChanged += textControl1_InputPositionChanged;
            textControl1.KeyDown += textControl1_KeyDown;
            textControl1.KeyPress += textControl1_KeyPress;
            textControl1.MouseUp += textControl1_MouseUp;
            textControl1.TextContextMenuOpening += textControl1_TextContextMenuOpening;
            textControl1.TextFieldClicked += textControl1_TextFieldClicked;
            // 
            // UC_MoBanRichText
            // 
            Controls.Add(textControl1);
            Controls.Add(barDockControlTop);
            Name = "UC_MoBanRichText";
            Size = new System.Drawing.Size(900, 600);
            Load += UC_MoBanRichText_Load;
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion
    }
}
