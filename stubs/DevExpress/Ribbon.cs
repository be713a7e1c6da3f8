/*
 * Stand-in for the DevExpress WinForms suite (commercial, not served): DevExpress.XtraBars.Ribbon
 * (RibbonForm, RibbonControl, pages, groups, ApplicationMenu) and the gallery settings.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraBars.Ribbon.Gallery;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraBars.Ribbon
{
    [Flags]
    public enum RibbonItemStyles
    {
        Default = 0,
        Large = 1,
        SmallWithText = 2,
        SmallWithoutText = 4
    }

    public enum RibbonControlStyle
    {
        Default,
        Office2013
    }

    public class FormIconOptions
    {
        public Image Image { get; set; }
    }

    public class RibbonForm : Form
    {
        public RibbonControl Ribbon { get; set; }
        /// <summary>
        /// AllowFormGlass and IconOptions are stored but nothing applies them, so the form keeps
        /// its own Icon; DevExpress's RibbonForm shows IconOptions.Image as the form icon.
        /// </summary>
        public DefaultBoolean AllowFormGlass { get; set; }
        public FormIconOptions IconOptions { get; } = new FormIconOptions();

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            BarItem item = Ribbon?.Items.FirstOrDefault(i => i.ItemShortcut != null && i.ItemShortcut.Key == keyData && i.Enabled && i.Shown);
            if (item != null)
            {
                item.PerformClick();
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }
    }

    public class RibbonPage
    {
        string text;
        internal RibbonControl Ribbon;
        internal ToolStripButton Tab;

        public RibbonPage()
        {
            Groups.Added = group => group.Page = this;
            Groups.Changed += () => Ribbon?.StructureChanged();
        }

        public string Name { get; set; }
        public ItemCollection<RibbonPageGroup> Groups { get; } = new ItemCollection<RibbonPageGroup>();
        public string Text { get { return text; } set { text = value; if (Tab != null) Tab.Text = value; } }
    }

    public class RibbonPageGroup
    {
        bool visible = true;
        internal RibbonPage Page;
        Control view;

        public RibbonPageGroup()
        {
            ItemLinks.Changed += () => Page?.Ribbon?.StructureChanged();
        }

        public string Name { get; set; }
        public string Text { get; set; }
        /// <summary>
        /// AllowTextClipping and CaptionButtonVisible are only stored in this stub; DevExpress uses
        /// them for clipping the group caption and for showing the group's caption button.
        /// </summary>
        public bool AllowTextClipping { get; set; } = true;
        public DefaultBoolean CaptionButtonVisible { get; set; } = DefaultBoolean.Default;
        public BarItemLinkCollection ItemLinks { get; } = new BarItemLinkCollection();

        public bool Visible
        {
            get { return visible; }
            set
            {
                visible = value;
                if (view != null)
                {
                    view.Visible = value;
                }
            }
        }

        /// <summary>
        /// The group's look: its links in columns (a large item alone, small ones up to three),
        /// its Text below, a line at its right.
        /// </summary>
        internal Control CreateView(Color back)
        {
            var panel = new Panel { Height = 92, Margin = new Padding(0), Visible = visible, BackColor = back };
            var columns = new List<ToolStrip>();
            ToolStrip column = null;
            foreach (BarItemLink link in ItemLinks.Where(l => l.Item.Shown))
            {
                bool edit = link.Item is BarEditItem;
                bool large = !edit && ((link.Item.RibbonStyle & RibbonItemStyles.Large) != 0 || link.Item.RibbonStyle == RibbonItemStyles.Default);
                if (large || edit || column == null || column.Items.Count == 3)
                {
                    column = new ToolStrip
                    {
                        GripStyle = ToolStripGripStyle.Hidden,
                        Dock = DockStyle.None,
                        AutoSize = false,
                        CanOverflow = false,
                        LayoutStyle = large || edit ? ToolStripLayoutStyle.HorizontalStackWithOverflow : ToolStripLayoutStyle.VerticalStackWithOverflow,
                        Renderer = new BarRenderer(true),
                        BackColor = back,
                        Padding = new Padding(1)
                    };
                    columns.Add(column);
                }
                ToolStripItem view = link.Item.CreateView(false, large);
                if (!large)
                {
                    // three small items fit one above the other
                    view.Margin = Padding.Empty;
                    if (!edit)
                    {
                        view.AutoSize = false;
                        view.Size = new Size(TextRenderer.MeasureText(view.Text ?? "", view.Font).Width + (view.Image != null ? view.Image.Width + 4 : 0) + 12, 22);
                    }
                }
                column.Items.Add(view);
                if (large || edit)
                {
                    column = null;
                }
            }
            int x = 2;
            foreach (ToolStrip strip in columns)
            {
                // a drop-down button also needs room for its arrow
                int width = strip.Items.Cast<ToolStripItem>().Max(i => (i.AutoSize ? i.GetPreferredSize(Size.Empty).Width : i.Width) + (i is ToolStripDropDownItem ? 16 : 0)) + 6;
                strip.Bounds = new Rectangle(x, 2, width, 72);
                panel.Controls.Add(strip);
                x += width;
            }
            var caption = new Label { Text = Text, Dock = DockStyle.Bottom, Height = 18, TextAlign = ContentAlignment.MiddleCenter, ForeColor = Color.DimGray };
            panel.Controls.Add(caption);
            panel.Width = Math.Max(x + 4, TextRenderer.MeasureText(Text ?? "", caption.Font).Width + 12);
            panel.Paint += (s, e) => e.Graphics.DrawLine(Pens.LightGray, panel.Width - 1, 4, panel.Width - 1, panel.Height - 4);
            view = panel;
            return panel;
        }
    }

    public class ApplicationMenu : Component, ISupportInitialize
    {
        public ApplicationMenu(IContainer container)
        {
            container?.Add(this);
        }

        public string Name { get; set; }
        public BarItemLinkCollection ItemLinks { get; } = new BarItemLinkCollection();
        public RibbonControl Ribbon { get; set; }
        /// <summary>
        /// The right-pane settings are stored, but no right pane is ever shown; in DevExpress they
        /// add a pane beside the application menu's items.
        /// </summary>
        public PopupControlContainer RightPaneControlContainer { get; set; }
        public int RightPaneWidth { get; set; }
        public bool ShowRightPane { get; set; }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    public class RibbonControl : Control, ISupportInitialize, IBarItemOwner
    {
        static readonly Color Back = Color.FromArgb(248, 248, 248);
        readonly Label caption = new Label { Dock = DockStyle.Top, Height = 30, TextAlign = ContentAlignment.MiddleCenter };
        readonly ToolStrip header = new ToolStrip { Dock = DockStyle.Top, GripStyle = ToolStripGripStyle.Hidden, CanOverflow = false, Renderer = new BarRenderer(true), BackColor = SystemColors.Control, Padding = new Padding(0) };
        readonly Panel content = new Panel { Dock = DockStyle.Fill, BackColor = Back };
        readonly List<Control> pageViews = new List<Control>();
        RibbonPage selected;
        Form form;
        readonly BuildGate gate;

        public RibbonControl()
        {
            gate = new BuildGate(Build);
            Dock = DockStyle.Top;
            Height = 150;
            Controls.Add(content);
            Controls.Add(header);
            Controls.Add(caption);
            Items.Added = item => item.Owner = this;
            Pages.Added = page => page.Ribbon = this;
            Pages.Changed += StructureChanged;
            ExpandCollapseItem.Owner = this;
            SearchEditItem.Owner = this;
        }

        public ItemCollection<BarItem> Items { get; } = new ItemCollection<BarItem>();
        public ItemCollection<RibbonPage> Pages { get; } = new ItemCollection<RibbonPage>();
        public ItemCollection<RepositoryItem> RepositoryItems { get; } = new ItemCollection<RepositoryItem>();
        public BarButtonItem ExpandCollapseItem { get; } = new BarButtonItem();
        public BarEditItem SearchEditItem { get; } = new BarEditItem();
        /// <summary>
        /// Images, LargeImages, MaxItemId and RibbonStyle are only stored and change nothing that
        /// is drawn, unlike DevExpress, where the image collections supply item images and
        /// RibbonStyle picks the ribbon's look.
        /// </summary>
        public object Images { get; set; }
        public object LargeImages { get; set; }
        public int MaxItemId { get; set; }
        public RibbonControlStyle RibbonStyle { get; set; }

        object applicationButtonDropDownControl;

        public object ApplicationButtonDropDownControl
        {
            get { return applicationButtonDropDownControl; }
            set { applicationButtonDropDownControl = value; StructureChanged(); }
        }

        public void BeginInit()
        {
            gate.BeginInit();
        }

        public void EndInit()
        {
            gate.EndInit();
        }

        void IBarItemOwner.StructureChanged()
        {
            StructureChanged();
        }

        internal void StructureChanged()
        {
            gate.Changed();
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            gate.FirstBuild();
        }

        protected override void OnParentChanged(EventArgs e)
        {
            base.OnParentChanged(e);
            if (form != null)
            {
                form.TextChanged -= FormTextChanged;
            }
            form = FindForm();
            if (form != null)
            {
                form.TextChanged += FormTextChanged;
                FormTextChanged(form, EventArgs.Empty);
            }
        }

        void FormTextChanged(object sender, EventArgs e)
        {
            caption.Text = form.Text;
        }

        void Build()
        {
            SuspendLayout();
            foreach (ToolStripItem old in header.Items.Cast<ToolStripItem>().ToList())
            {
                old.Dispose();
            }
            header.Items.Clear();
            foreach (Control old in pageViews)
            {
                content.Controls.Remove(old);
                old.Dispose();
            }
            pageViews.Clear();
            if (ApplicationButtonDropDownControl is ApplicationMenu menu)
            {
                var appButton = new ToolStripDropDownButton("文件")
                {
                    Tag = Color.FromArgb(43, 87, 154),
                    AutoToolTip = false,
                    ForeColor = Color.White,
                    ShowDropDownArrow = false,
                    Padding = new Padding(10, 0, 10, 0),
                    Margin = new Padding(0, 0, 4, 0)
                };
                BarItem.FillMenu(appButton, menu.ItemLinks);
                appButton.DropDownOpening += (s, e) => BarItem.FillMenu(appButton, menu.ItemLinks);
                header.Items.Add(appButton);
            }
            foreach (RibbonPage page in Pages)
            {
                var tab = new ToolStripButton(page.Text) { AutoToolTip = false, Padding = new Padding(8, 0, 8, 0) };
                tab.Click += (s, e) => SelectPage(page);
                header.Items.Add(tab);
                page.Tab = tab;
                var view = new FlowLayoutPanel { Dock = DockStyle.Fill, WrapContents = false, Visible = false, Tag = page, BackColor = Back, Padding = new Padding(2, 1, 2, 0) };
                foreach (RibbonPageGroup group in page.Groups)
                {
                    view.Controls.Add(group.CreateView(Back));
                }
                content.Controls.Add(view);
                pageViews.Add(view);
            }
            SelectPage(Pages.Contains(selected) ? selected : Pages.FirstOrDefault());
            ResumeLayout(true);
        }

        void SelectPage(RibbonPage page)
        {
            selected = page;
            foreach (Control view in pageViews)
            {
                view.Visible = view.Tag == page;
            }
            foreach (RibbonPage each in Pages)
            {
                if (each.Tab != null)
                {
                    each.Tab.Checked = each == page;
                }
            }
        }
    }

    public class GalleryItemAppearances
    {
        public AppearanceObject Normal { get; } = new AppearanceObject();
        public AppearanceObject Hovered { get; } = new AppearanceObject();
        public AppearanceObject Pressed { get; } = new AppearanceObject();
        public AppearanceObject Disabled { get; } = new AppearanceObject();
    }

    public class GalleryAppearances
    {
        public GalleryItemAppearances ItemCaptionAppearance { get; } = new GalleryItemAppearances();
    }

    /// <summary>The settings of a ribbon gallery: plain properties.</summary>
    public class RibbonGallery
    {
        public GalleryAppearances Appearance { get; } = new GalleryAppearances();
        public int ColumnCount { get; set; }
        public Size ImageSize { get; set; }
        public ItemCheckMode ItemCheckMode { get; set; }
        public bool ShowItemImage { get; set; } = true;
        public bool ShowItemText { get; set; }
    }
}

namespace DevExpress.XtraBars.Ribbon.Gallery
{
    public enum ItemCheckMode
    {
        None,
        SingleRadio
    }
}
