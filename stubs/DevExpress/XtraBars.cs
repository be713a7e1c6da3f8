/*
 * Stand-in for the DevExpress WinForms suite (commercial, not served): DevExpress.XtraBars bar
 * items, links, BarManager, Bar and BarDockControl. A bar item is shown by a plain ToolStrip item in
 * each place that links it (a ribbon group, a bar, a menu).
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Svg;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraBars
{
    public enum BarItemVisibility
    {
        Always,
        Never,
        OnlyInCustomizing,
        OnlyInRuntime
    }

    public enum BarButtonStyle
    {
        Default,
        Check
    }

    public enum BarItemPaintStyle
    {
        Standard,
        Caption
    }

    public enum BarDockStyle
    {
        None,
        Left,
        Top,
        Right,
        Bottom
    }

    public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);

    /// <summary>
    /// These arguments carry nothing in this stub, unlike DevExpress, whose ItemClickEventArgs give
    /// the clicked Item and Link. PerformClick passes a new empty instance on each click.
    /// </summary>
    public class ItemClickEventArgs : EventArgs
    {
    }

    public class BarShortcut
    {
        public BarShortcut(Keys key)
        {
            Key = key;
        }

        public Keys Key { get; }
    }

    public class BarItemImageOptions
    {
        public Image Image { get; set; }
        /// <summary>
        /// Only Image and LargeImage reach the views: Register takes LargeImage for a large view,
        /// else Image. ImageIndex, LargeImageIndex and SvgImage are stored but never drawn, unlike
        /// DevExpress, which resolves the indexes against the image lists and draws the SVG image.
        /// </summary>
        public int ImageIndex { get; set; } = -1;
        public Image LargeImage { get; set; }
        public int LargeImageIndex { get; set; } = -1;
        public SvgImage SvgImage { get; set; }
    }

    public class BarItemLink
    {
        internal BarItemLink(BarItem item)
        {
            Item = item;
        }

        public BarItem Item { get; }
    }

    public class BarItemLinkCollection : ItemCollection<BarItemLink>
    {
        public BarItemLink Add(BarItem item)
        {
            var link = new BarItemLink(item);
            Add(link);
            return link;
        }
    }

    /// <summary>A link as the designer writes it; LinksPersistInfo turns it into an item link.</summary>
    public class LinkPersistInfo
    {
        public LinkPersistInfo(BarItem item)
        {
            Item = item;
        }

        public BarItem Item { get; }
    }

    public class LinksInfo
    {
        readonly BarItemLinkCollection links;

        internal LinksInfo(BarItemLinkCollection links)
        {
            this.links = links;
        }

        public void AddRange(LinkPersistInfo[] infos)
        {
            foreach (LinkPersistInfo info in infos)
            {
                links.Add(info.Item);
            }
        }
    }

    /// <summary>
    /// Builds the view of a ribbon or bar manager when its initialisation ends or its form's handle
    /// is made, and again when its structure changes after that.
    /// </summary>
    internal sealed class BuildGate
    {
        readonly Action build;
        int initCount;
        bool built;

        public BuildGate(Action build)
        {
            this.build = build;
        }

        public void BeginInit()
        {
            initCount++;
        }

        public void EndInit()
        {
            if (--initCount <= 0)
            {
                initCount = 0;
                Build();
            }
        }

        public void Changed()
        {
            if (built && initCount == 0)
            {
                Build();
            }
        }

        public void FirstBuild()
        {
            if (!built)
            {
                Build();
            }
        }

        void Build()
        {
            built = true;
            build();
        }
    }

    /// <summary>What items learn from the ribbon or bar manager that lists them.</summary>
    internal interface IBarItemOwner
    {
        void StructureChanged();
    }

    public class BarItem : Component
    {
        string caption, hint;
        bool enabled = true;
        BarItemVisibility visibility;
        SuperToolTip superTip;
        internal readonly List<ToolStripItem> Views = new List<ToolStripItem>();
        internal IBarItemOwner Owner;

        public BarItem()
        {
            Appearance.Changed += (s, e) => UpdateViews();
        }

        public event ItemClickEventHandler ItemClick;

        public string Caption { get { return caption; } set { caption = value; UpdateViews(); } }
        public bool Enabled { get { return enabled; } set { enabled = value; UpdateViews(); } }
        public string Hint { get { return hint; } set { hint = value; UpdateViews(); } }
        public SuperToolTip SuperTip { get { return superTip; } set { superTip = value; UpdateViews(); } }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public BarItemImageOptions ImageOptions { get; } = new BarItemImageOptions();
        public int Id { get; set; }
        public string Name { get; set; }
        public Guid CategoryGuid { get; set; }
        /// <summary>
        /// ItemShortcut, ShowItemShortcut and PaintStyle are only stored in this stub. Pressing the
        /// shortcut key does not raise ItemClick as it does in DevExpress. A menu view shows only
        /// ShortcutKeyDisplayString as its shortcut text.
        /// </summary>
        public BarShortcut ItemShortcut { get; set; }
        public string ShortcutKeyDisplayString { get; set; }
        public DefaultBoolean ShowItemShortcut { get; set; } = DefaultBoolean.Default;
        public BarItemPaintStyle PaintStyle { get; set; }
        /// <summary>
        /// RibbonStyle is read only to check for SmallWithoutText, which hides the caption of a
        /// non-menu view that has an image. Every other style draws the same as the default, unlike
        /// DevExpress, where the ribbon style sets the item's size and layout in a group.
        /// </summary>
        public RibbonItemStyles RibbonStyle { get; set; }

        public BarItemVisibility Visibility
        {
            get { return visibility; }
            set
            {
                visibility = value;
                UpdateViews();
                Owner?.StructureChanged();
            }
        }

        internal bool Shown
        {
            get { return visibility != BarItemVisibility.Never && visibility != BarItemVisibility.OnlyInCustomizing; }
        }

        /// <summary>Raises ItemClick as a click on the item does; nothing while it is disabled.</summary>
        public void PerformClick()
        {
            if (Enabled)
            {
                ItemClick?.Invoke(this, new ItemClickEventArgs());
            }
        }

        internal virtual ToolStripItem CreateView(bool inMenu, bool large)
        {
            ToolStripItem view = inMenu ? new ToolStripMenuItem() : (ToolStripItem)new ToolStripButton();
            view.Click += (s, e) => PerformClick();
            return Register(view, inMenu, large);
        }

        internal ToolStripItem Register(ToolStripItem view, bool inMenu, bool large)
        {
            view.Tag = this;
            Views.Add(view);
            view.Disposed += (s, e) => Views.Remove(view);
            if (!(view is ToolStripControlHost))
            {
                Image image = (large ? ImageOptions.LargeImage : null) ?? ImageOptions.Image;
                if (image != null)
                {
                    view.Image = image;
                    view.ImageScaling = ToolStripItemImageScaling.None;
                }
                if (view is ToolStripMenuItem menuItem)
                {
                    menuItem.ShortcutKeyDisplayString = ShortcutKeyDisplayString;
                }
                else
                {
                    view.DisplayStyle = image != null && RibbonStyle == RibbonItemStyles.SmallWithoutText ? ToolStripItemDisplayStyle.Image : ToolStripItemDisplayStyle.ImageAndText;
                    view.TextImageRelation = image == null && !(view is ToolStripDropDownItem) ? TextImageRelation.Overlay : large ? TextImageRelation.ImageAboveText : TextImageRelation.ImageBeforeText;
                    if (large)
                    {
                        view.AutoSize = false;
                        view.Size = new Size(Math.Max(56, TextRenderer.MeasureText(Caption ?? "", view.Font).Width + 14), 66);
                    }
                    else if (!inMenu)
                    {
                        view.TextAlign = ContentAlignment.MiddleLeft;
                    }
                }
            }
            UpdateView(view);
            return view;
        }

        internal void UpdateViews()
        {
            foreach (ToolStripItem view in Views.ToArray())
            {
                UpdateView(view);
            }
        }

        void UpdateView(ToolStripItem view)
        {
            if (!(view is ToolStripControlHost))
            {
                view.Text = Caption;
            }
            view.Enabled = Enabled;
            view.Available = Shown;
            view.AutoToolTip = false;
            view.ToolTipText = SuperTip != null ? SuperTip.ToString() : Hint;
            view.BackColor = Appearance.Options.UseBackColor ? Appearance.BackColor : Color.Empty;
            view.Invalidate();
        }

        /// <summary>Puts the views of the links into a menu, replacing what it held.</summary>
        internal static void FillMenu(ToolStripDropDownItem menu, BarItemLinkCollection links)
        {
            var old = menu.DropDownItems.Cast<ToolStripItem>().ToList();
            menu.DropDownItems.Clear();
            foreach (ToolStripItem item in old)
            {
                item.Dispose();
            }
            foreach (BarItemLink link in links)
            {
                menu.DropDownItems.Add(link.Item.CreateView(true, false));
            }
        }
    }

    public class BarButtonItem : BarItem
    {
        /// <summary>
        /// ButtonStyle is only stored in this stub, so a Check item stays a plain ToolStripButton
        /// that neither toggles nor keeps a pressed state. In DevExpress, Check makes each click
        /// toggle the item's Down state.
        /// </summary>
        public BarButtonStyle ButtonStyle { get; set; }
    }

    /// <summary>An item that opens its own links as a drop-down.</summary>
    public class BarSubItem : BarItem
    {
        public BarSubItem()
        {
            LinksPersistInfo = new LinksInfo(ItemLinks);
        }

        /// <summary>Raised as the drop-down opens, before its links are shown.</summary>
        public event EventHandler Popup;

        public BarItemLinkCollection ItemLinks { get; } = new BarItemLinkCollection();
        public LinksInfo LinksPersistInfo { get; }

        internal override ToolStripItem CreateView(bool inMenu, bool large)
        {
            ToolStripDropDownItem view = inMenu ? new ToolStripMenuItem() : (ToolStripDropDownItem)new ToolStripDropDownButton();
            FillMenu(view, ItemLinks);
            view.DropDownOpening += (s, e) =>
            {
                Popup?.Invoke(this, EventArgs.Empty);
                FillMenu(view, ItemLinks);
            };
            return Register(view, inMenu, large);
        }
    }

    /// <summary>
    /// An editor on a bar: a combo box listing the items of its RepositoryItemComboBox. Picking an
    /// item, or typing and pressing Enter or leaving the box, sets EditValue (the picked item, or
    /// the item whose text was typed, else the text) and raises EditValueChanged; setting
    /// EditValue shows it in the box.
    /// </summary>
    public class BarEditItem : BarItem
    {
        object editValue;
        RepositoryItem edit;
        bool syncing, itemsDirty, idleQueued;

        public event EventHandler EditValueChanged;

        public int EditWidth { get; set; } = 100;

        /// <summary>
        /// Only a RepositoryItemComboBox gives the box any items. Any other repository item, or
        /// null, leaves an empty combo box in this stub, unlike DevExpress, which shows the editor
        /// that the repository item describes.
        /// </summary>
        public RepositoryItem Edit
        {
            get { return edit; }
            set
            {
                if (edit is RepositoryItemComboBox oldCombo)
                {
                    oldCombo.Items.Changed -= ItemsChanged;
                }
                edit = value;
                if (edit is RepositoryItemComboBox combo)
                {
                    combo.Items.Changed += ItemsChanged;
                }
                ItemsChanged();
            }
        }

        public object EditValue
        {
            get { return editValue; }
            set
            {
                if (Equals(editValue, value))
                {
                    return;
                }
                editValue = value;
                foreach (ToolStripComboBox combo in Views.OfType<ToolStripComboBox>())
                {
                    ShowValue(combo);
                }
                EditValueChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        internal override ToolStripItem CreateView(bool inMenu, bool large)
        {
            var combo = new ToolStripComboBox { AutoSize = false, Width = EditWidth, DropDownHeight = 300 };
            combo.SelectedIndexChanged += (s, e) =>
            {
                if (!syncing && combo.SelectedItem != null)
                {
                    EditValue = combo.SelectedItem;
                }
            };
            combo.KeyDown += (s, e) =>
            {
                if (e.KeyCode == Keys.Enter)
                {
                    Commit(combo);
                }
            };
            combo.Leave += (s, e) => Commit(combo);
            combo.DropDown += (s, e) => FillIfDirty();
            combo.Enter += (s, e) => FillIfDirty();
            Register(combo, inMenu, false);
            Fill(combo);
            return combo;
        }

        void Commit(ToolStripComboBox combo)
        {
            string text = combo.Text;
            if (syncing || text == (editValue?.ToString() ?? ""))
            {
                return;
            }
            object match = combo.Items.Cast<object>().FirstOrDefault(i => i?.ToString() == text);
            EditValue = match ?? text;
        }

        /// <summary>
        /// Item lists are refilled once the caller is done adding (when the application is idle or
        /// the box is opened), not on every single Add.
        /// </summary>
        void ItemsChanged()
        {
            itemsDirty = true;
            if (!idleQueued && Views.Count > 0)
            {
                idleQueued = true;
                Application.Idle += OnIdle;
            }
        }

        void OnIdle(object sender, EventArgs e)
        {
            Application.Idle -= OnIdle;
            idleQueued = false;
            FillIfDirty();
        }

        void FillIfDirty()
        {
            if (itemsDirty)
            {
                itemsDirty = false;
                foreach (ToolStripComboBox combo in Views.OfType<ToolStripComboBox>())
                {
                    Fill(combo);
                }
            }
        }

        void Fill(ToolStripComboBox combo)
        {
            syncing = true;
            combo.Items.Clear();
            if (edit is RepositoryItemComboBox repository)
            {
                combo.Items.AddRange(repository.Items.ToArray());
            }
            syncing = false;
            ShowValue(combo);
        }

        void ShowValue(ToolStripComboBox combo)
        {
            syncing = true;
            int index = editValue == null ? -1 : combo.Items.IndexOf(editValue);
            if (combo.SelectedIndex != index)
            {
                combo.SelectedIndex = index;
            }
            if (index < 0)
            {
                combo.Text = editValue?.ToString() ?? "";
            }
            syncing = false;
        }
    }

    /// <summary>A gallery item shown as a plain button; its Gallery settings are plain properties.</summary>
    public class RibbonGalleryBarItem : BarItem
    {
        public RibbonGallery Gallery { get; } = new RibbonGallery();
    }

    /// <summary>Fills the background of views whose item shows Appearance.BackColor.</summary>
    internal class BarRenderer : ToolStripProfessionalRenderer
    {
        readonly bool flat;

        internal BarRenderer(bool flat)
        {
            this.flat = flat;
            RoundedEdges = false;
        }

        protected override void OnRenderButtonBackground(ToolStripItemRenderEventArgs e)
        {
            FillItem(e);
            base.OnRenderButtonBackground(e);
        }

        protected override void OnRenderDropDownButtonBackground(ToolStripItemRenderEventArgs e)
        {
            if (!(e.Item.Tag is Color))
            {
                base.OnRenderDropDownButtonBackground(e);
            }
            FillItem(e);
        }

        protected override void OnRenderToolStripBackground(ToolStripRenderEventArgs e)
        {
            if (flat && !(e.ToolStrip is ToolStripDropDown))
            {
                using (var brush = new SolidBrush(e.ToolStrip.BackColor))
                {
                    e.Graphics.FillRectangle(brush, e.AffectedBounds);
                }
            }
            else
            {
                base.OnRenderToolStripBackground(e);
            }
        }

        protected override void OnRenderToolStripBorder(ToolStripRenderEventArgs e)
        {
            if (!flat || e.ToolStrip is ToolStripDropDown)
            {
                base.OnRenderToolStripBorder(e);
            }
        }

        static void FillItem(ToolStripItemRenderEventArgs e)
        {
            Color color = e.Item.Tag is BarItem item && item.Appearance.Options.UseBackColor ? item.Appearance.BackColor
                : e.Item.Tag is Color own ? own : Color.Empty;
            if (!color.IsEmpty)
            {
                using (var brush = new SolidBrush(color))
                {
                    e.Graphics.FillRectangle(brush, new Rectangle(Point.Empty, e.Item.Size));
                }
            }
        }
    }

    /// <summary>A toolbar: its links shown in the BarDockControl of its DockStyle.</summary>
    public class Bar
    {
        public Bar()
        {
            LinksPersistInfo = new LinksInfo(ItemLinks);
            ItemLinks.Changed += () => Manager?.Changed();
        }

        public BarManager Manager { get; internal set; }
        public string BarName { get; set; }
        public string Text { get; set; }
        public int DockRow { get; set; }
        public BarDockStyle DockStyle { get; set; } = BarDockStyle.Top;
        public BarItemLinkCollection ItemLinks { get; } = new BarItemLinkCollection();
        public LinksInfo LinksPersistInfo { get; }
    }

    /// <summary>The strip along one side of the form that holds the bars docked there.</summary>
    public class BarDockControl : Control
    {
        public BarManager Manager { get; set; }

        internal void ShowBars(IEnumerable<Bar> bars)
        {
            foreach (Control old in Controls.Cast<Control>().ToList())
            {
                Controls.Remove(old);
                old.Dispose();
            }
            bool vertical = Dock == DockStyle.Left || Dock == DockStyle.Right;
            int extent = 0;
            foreach (IGrouping<int, Bar> row in bars.GroupBy(b => b.DockRow).OrderBy(g => g.Key))
            {
                // The grip is hidden, so the user cannot drag, float or re-dock these bars, unlike
                // DevExpress bars.
                var strip = new ToolStrip
                {
                    GripStyle = ToolStripGripStyle.Hidden,
                    Dock = vertical ? DockStyle.Left : DockStyle.Top,
                    LayoutStyle = vertical ? ToolStripLayoutStyle.VerticalStackWithOverflow : ToolStripLayoutStyle.HorizontalStackWithOverflow,
                    Renderer = new BarRenderer(false)
                };
                foreach (Bar bar in row)
                {
                    foreach (BarItemLink link in bar.ItemLinks)
                    {
                        if (strip.Items.Count > 0 && link == bar.ItemLinks[0])
                        {
                            strip.Items.Add(new ToolStripSeparator());
                        }
                        strip.Items.Add(link.Item.CreateView(false, false));
                    }
                }
                Controls.Add(strip);
                strip.BringToFront();
                extent += vertical ? strip.PreferredSize.Width : strip.PreferredSize.Height;
            }
            if (vertical)
            {
                Width = extent;
            }
            else
            {
                Height = extent;
            }
        }
    }

    /// <summary>
    /// Holds the bar items and the bars of a form or user control. Bars are put into their
    /// BarDockControls at EndInit (or when the form's handle is made); a side with bars but no
    /// dock control gets one.
    /// </summary>
    public class BarManager : Component, ISupportInitialize, IBarItemOwner
    {
        Control form;
        readonly BuildGate gate;

        public BarManager()
        {
            gate = new BuildGate(Build);
            Items.Added = item => item.Owner = this;
            Bars.Added = bar => bar.Manager = this;
            Bars.Changed += Changed;
            DockControls.Added = dock => dock.Manager = this;
        }

        public ItemCollection<Bar> Bars { get; } = new ItemCollection<Bar>();
        public ItemCollection<BarDockControl> DockControls { get; } = new ItemCollection<BarDockControl>();
        public ItemCollection<BarItem> Items { get; } = new ItemCollection<BarItem>();
        public ItemCollection<RepositoryItem> RepositoryItems { get; } = new ItemCollection<RepositoryItem>();

        public Control Form
        {
            get { return form; }
            set
            {
                form = value;
                if (form != null)
                {
                    form.HandleCreated += (s, e) => gate.FirstBuild();
                }
            }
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
            Changed();
        }

        internal void Changed()
        {
            gate.Changed();
        }

        void Build()
        {
            var sides = new[] { BarDockStyle.Top, BarDockStyle.Bottom, BarDockStyle.Left, BarDockStyle.Right };
            var docks = new[] { DockStyle.Top, DockStyle.Bottom, DockStyle.Left, DockStyle.Right };
            for (int i = 0; i < sides.Length; i++)
            {
                List<Bar> bars = Bars.Where(b => b.DockStyle == sides[i]).ToList();
                BarDockControl dock = DockControls.FirstOrDefault(d => d.Dock == docks[i]);
                if (dock == null)
                {
                    if (bars.Count == 0 || form == null)
                    {
                        continue;
                    }
                    dock = new BarDockControl { Dock = docks[i] };
                    DockControls.Add(dock);
                    form.Controls.Add(dock);
                }
                dock.ShowBars(bars);
            }
        }
    }

    /// <summary>A panel a ribbon's application menu can show at its right.</summary>
    public class PopupControlContainer : PanelControl
    {
        public PopupControlContainer(IContainer container)
        {
            container?.Add(this);
        }

        public RibbonControl Ribbon { get; set; }
    }
}
