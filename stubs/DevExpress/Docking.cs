/*
 * Stand-in for the DevExpress WinForms suite (commercial, not served): DevExpress.XtraBars.Docking
 * (DockManager, DockPanel, AutoHideContainer, ControlContainer) and DevExpress.XtraBars.Docking2010
 * (DocumentManager, TabbedView, documents, header buttons).
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraBars.Docking2010;
using DevExpress.XtraBars.Docking2010.Views;

namespace DevExpress.XtraBars.Docking
{
    public enum DockingStyle
    {
        Float,
        Top,
        Bottom,
        Left,
        Right,
        Fill
    }

    public enum DockVisibility
    {
        Visible,
        Hidden,
        AutoHide
    }

    public delegate void DockPanelCancelEventHandler(object sender, DockPanelCancelEventArgs e);

    public class DockPanelCancelEventArgs : CancelEventArgs
    {
    }

    public class CustomHeaderButtonImageOptions
    {
    }

    public class CustomHeaderButton : IButton, IButtonProperties
    {
        string caption;
        internal Action Changed;

        /// <summary>
        /// Only the caption, enabled and visible values are kept here. The image options, style,
        /// tooltips, group index, checked state, appearance, tag and visible index are dropped,
        /// whereas DevExpress keeps each of them on the button.
        /// </summary>
        public CustomHeaderButton(string caption, bool useCaption, CustomHeaderButtonImageOptions imageOptions, ButtonStyle style,
            string toolTip, int groupIndex, bool enabled, SuperToolTip superTip, bool useImage, bool isChecked, bool visible,
            SerializableAppearanceObject appearance, object tag, int visibleIndex)
        {
            this.caption = caption;
            Enabled = enabled;
            Visible = visible;
        }

        public IButtonProperties Properties
        {
            get { return this; }
        }

        public string Caption { get { return caption; } set { caption = value; Changed?.Invoke(); } }
        /// <summary>
        /// Enabled and Visible can only be set through the constructor in this stub; in DevExpress
        /// both are settable properties of the button.
        /// </summary>
        public bool Enabled { get; }
        public bool Visible { get; }
    }

    public class DockPanelOptions
    {
        bool showCloseButton = true;
        internal Action Changed;

        public bool ShowCloseButton { get { return showCloseButton; } set { showCloseButton = value; Changed?.Invoke(); } }
        /// <summary>
        /// Only ShowCloseButton has an effect in this stub. The Allow flags, FloatOnDblClick,
        /// ShowAutoHideButton and ShowMaximizeButton are stored but nothing reads them, while
        /// DevExpress uses them to limit where a panel may dock and which caption buttons it shows.
        /// </summary>
        public bool AllowDockAsTabbedDocument { get; set; } = true;
        public bool AllowDockBottom { get; set; } = true;
        public bool AllowDockFill { get; set; } = true;
        public bool AllowDockRight { get; set; } = true;
        public bool AllowDockTop { get; set; } = true;
        public bool AllowFloating { get; set; } = true;
        public bool FloatOnDblClick { get; set; } = true;
        public bool ShowAutoHideButton { get; set; } = true;
        public bool ShowMaximizeButton { get; set; } = true;
    }

    /// <summary>The client area of a dock panel: fills it below the caption bar.</summary>
    public class ControlContainer : Panel
    {
        public ControlContainer()
        {
            base.Dock = DockStyle.Fill;
        }
    }

    public class DockPanel : Panel
    {
        readonly Panel header = new Panel { Dock = DockStyle.Top, Height = 24, BackColor = Color.FromArgb(222, 230, 242) };
        readonly Label title = new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleLeft, Padding = new Padding(4, 0, 0, 0) };
        DockingStyle dock = DockingStyle.Left;
        DockVisibility visibility = DockVisibility.Visible;
        AutoHideContainer hideContainer;
        bool moving;

        public DockPanel()
        {
            header.Controls.Add(title);
            Controls.Add(header);
            base.Dock = DockStyle.Left;
            BackColor = Color.White;
            CustomHeaderButtons.Changed += ShowHeaderButtons;
            Options.Changed = ShowHeaderButtons;
            ShowHeaderButtons();
        }

        public event DockPanelCancelEventHandler ClosingPanel;
        public event ButtonEventHandler CustomButtonClick;

        public ItemCollection<IButton> CustomHeaderButtons { get; } = new ItemCollection<IButton>();
        public DockPanelOptions Options { get; } = new DockPanelOptions();
        /// <summary>
        /// These layout values are only stored here and nothing reads them, unlike DevExpress,
        /// which uses a panel's saved dock, index and size when it restores the panel.
        /// </summary>
        public bool FloatVertical { get; set; }
        public Guid ID { get; set; }
        public Size OriginalSize { get; set; }
        public DockingStyle SavedDock { get; set; }
        public int SavedIndex { get; set; }
        internal bool Sliding { get; private set; }

        public new DockingStyle Dock
        {
            get { return dock; }
            set
            {
                dock = value;
                if (!Sliding)
                {
                    base.Dock = ToDockStyle(value);
                }
            }
        }

        public DockVisibility Visibility
        {
            get { return visibility; }
            set
            {
                if (visibility != value)
                {
                    visibility = value;
                    Apply();
                }
            }
        }

        static DockStyle ToDockStyle(DockingStyle style)
        {
            switch (style)
            {
                case DockingStyle.Top: return DockStyle.Top;
                case DockingStyle.Bottom: return DockStyle.Bottom;
                case DockingStyle.Left: return DockStyle.Left;
                case DockingStyle.Right: return DockStyle.Right;
                case DockingStyle.Fill: return DockStyle.Fill;
                // Float has no match and gives DockStyle.None, so a floating panel stays undocked
                // inside its parent, rather than in its own window as in DevExpress.
                default: return DockStyle.None;
            }
        }

        /// <summary>Shows the panel as its Visibility says: docked, as a tab of its AutoHideContainer, or not at all.</summary>
        internal void Apply()
        {
            moving = true;
            Sliding = false;
            if (hideContainer == null)
            {
                hideContainer = Parent as AutoHideContainer;
            }
            switch (visibility)
            {
                case DockVisibility.Hidden:
                    hideContainer?.Remove(this);
                    base.Visible = false;
                    break;
                case DockVisibility.AutoHide:
                    if (hideContainer != null)
                    {
                        base.Visible = false;
                        MoveTo(hideContainer);
                        hideContainer.Add(this);
                    }
                    break;
                default:
                    hideContainer?.Remove(this);
                    Control target = hideContainer?.Parent;
                    if (target != null)
                    {
                        // docked just inside the container: the container lays out first
                        MoveTo(target);
                        int index = target.Controls.GetChildIndex(hideContainer);
                        target.Controls.SetChildIndex(this, target.Controls.GetChildIndex(this) < index ? index - 1 : index);
                    }
                    base.Dock = ToDockStyle(dock);
                    base.Visible = true;
                    break;
            }
            moving = false;
            Parent?.Invalidate(true);
        }

        /// <summary>Opens an auto-hidden panel beside its container, over the documents, or closes it.</summary>
        internal void Slide(bool open)
        {
            if (visibility != DockVisibility.AutoHide || hideContainer?.Parent == null)
            {
                return;
            }
            moving = true;
            if (open)
            {
                // docked last (front of the z-order), it lies over the filling documents
                MoveTo(hideContainer.Parent);
                base.Dock = ToDockStyle(dock);
                base.Visible = true;
                BringToFront();
                Sliding = true;
                SelectNextControl(this, true, true, true, false);
            }
            else
            {
                base.Visible = false;
                Sliding = false;
                MoveTo(hideContainer);
            }
            moving = false;
            hideContainer.Invalidate();
        }

        void MoveTo(Control parent)
        {
            if (Parent != parent)
            {
                Parent?.Controls.Remove(this);
                parent.Controls.Add(this);
            }
        }

        protected override void OnLeave(EventArgs e)
        {
            base.OnLeave(e);
            if (Sliding && !moving)
            {
                Slide(false);
            }
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            if (e.Control != header)
            {
                // the caption bar docks first, so a filling container stays below it
                header.SendToBack();
            }
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            title.Text = Text;
            hideContainer?.Invalidate();
        }

        void ShowHeaderButtons()
        {
            foreach (Control old in header.Controls.OfType<FlatButton>().ToList())
            {
                header.Controls.Remove(old);
                old.Dispose();
            }
            foreach (IButton button in CustomHeaderButtons)
            {
                var custom = button as CustomHeaderButton;
                if (custom != null && !custom.Visible)
                {
                    continue;
                }
                FlatButton view = AddHeaderButton(button.Properties.Caption, (s, e) => CustomButtonClick?.Invoke(this, new ButtonEventArgs(button)));
                if (custom != null)
                {
                    view.Enabled = custom.Enabled;
                    custom.Changed = () => view.Text = custom.Caption;
                }
            }
            if (Options.ShowCloseButton)
            {
                AddHeaderButton("×", (s, e) => Close());
            }
        }

        FlatButton AddHeaderButton(string text, EventHandler click)
        {
            var view = new FlatButton(text, DockStyle.Right);
            view.Click += click;
            header.Controls.Add(view);
            return view;
        }

        void Close()
        {
            var e = new DockPanelCancelEventArgs();
            ClosingPanel?.Invoke(this, e);
            if (!e.Cancel)
            {
                Visibility = DockVisibility.Hidden;
            }
        }
    }

    /// <summary>
    /// The strip at a form's side that holds auto-hidden dock panels, each shown as a vertical tab
    /// with its caption; the strip is shown while it holds one.
    /// </summary>
    public class AutoHideContainer : Panel
    {
        readonly List<DockPanel> panels = new List<DockPanel>();

        public AutoHideContainer()
        {
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
            Visible = false;
        }

        internal void Add(DockPanel panel)
        {
            if (!panels.Contains(panel))
            {
                panels.Add(panel);
            }
            Visible = true;
            Invalidate();
        }

        internal void Remove(DockPanel panel)
        {
            panels.Remove(panel);
            Visible = panels.Count > 0;
            Invalidate();
        }

        Rectangle TabBounds(int index)
        {
            int top = 4;
            for (int i = 0; ; i++)
            {
                int height = (panels[i].Text ?? "").Length * Font.Height + 16;
                if (i == index)
                {
                    return new Rectangle(3, top, Width - 6, height);
                }
                top += height + 4;
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            for (int i = 0; i < panels.Count; i++)
            {
                Rectangle tab = TabBounds(i);
                e.Graphics.FillRectangle(panels[i].Sliding ? Brushes.LightSteelBlue : Brushes.Gainsboro, tab);
                e.Graphics.DrawRectangle(Pens.DarkGray, tab);
                // the caption runs down the tab, one character a line
                string text = panels[i].Text ?? "";
                for (int c = 0; c < text.Length; c++)
                {
                    var line = new Rectangle(tab.X, tab.Y + 8 + c * Font.Height, tab.Width, Font.Height);
                    TextRenderer.DrawText(e.Graphics, text[c].ToString(), Font, line, ForeColor, TextFormatFlags.HorizontalCenter);
                }
            }
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            for (int i = 0; i < panels.Count; i++)
            {
                if (TabBounds(i).Contains(e.Location))
                {
                    panels[i].Slide(!panels[i].Sliding);
                    Invalidate();
                    break;
                }
            }
        }

        protected override void OnParentChanged(EventArgs e)
        {
            base.OnParentChanged(e);
            foreach (DockPanel panel in Controls.OfType<DockPanel>().Where(p => p.Visibility == DockVisibility.Visible).ToList())
            {
                panel.Apply();
            }
        }
    }

    /// <summary>The designer's settings of the dock panels: plain properties.</summary>
    public class DockManager : Component, ISupportInitialize
    {
        public DockManager(IContainer container)
        {
            container?.Add(this);
        }

        /// <summary>
        /// Form, AutoHideContainers and TopZIndexControls are only stored, and the empty BeginInit
        /// and EndInit do nothing. This manager docks nothing, unlike DevExpress's DockManager,
        /// which lays out the dock panels on its form.
        /// </summary>
        public ContainerControl Form { get; set; }
        public ItemCollection<AutoHideContainer> AutoHideContainers { get; } = new ItemCollection<AutoHideContainer>();
        public StringCollection TopZIndexControls { get; } = new StringCollection();

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }
}

namespace DevExpress.XtraBars.Docking2010
{
    public enum ButtonStyle
    {
        PushButton
    }

    public interface IButtonProperties
    {
        string Caption { get; set; }
    }

    public interface IButton
    {
        IButtonProperties Properties { get; }
    }

    public delegate void ButtonEventHandler(object sender, ButtonEventArgs e);

    public class ButtonEventArgs : EventArgs
    {
        public ButtonEventArgs(IButton button)
        {
            Button = button;
        }

        public IButton Button { get; }
    }

    /// <summary>Shows its View's documents in its ContainerControl.</summary>
    public class DocumentManager : Component, ISupportInitialize
    {
        ContainerControl containerControl;
        BaseView view;

        public DocumentManager(IContainer container)
        {
            container?.Add(this);
        }

        public ItemCollection<BaseView> ViewCollection { get; } = new ItemCollection<BaseView>();

        public ContainerControl ContainerControl
        {
            get { return containerControl; }
            set { containerControl = value; Attach(); }
        }

        public BaseView View
        {
            get { return view; }
            set { view = value; Attach(); }
        }

        void Attach()
        {
            if (containerControl != null && view != null)
            {
                view.Attach(containerControl);
            }
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }
}

namespace DevExpress.XtraBars.Docking2010.Views
{
    public class BaseDocument
    {
        string caption;
        internal readonly TabPage Page;
        readonly BaseView view;

        internal BaseDocument(BaseView view, Control control)
        {
            this.view = view;
            Control = control;
            Page = new TabPage(control.Text);
            control.TextChanged += (s, e) =>
            {
                if (caption == null)
                {
                    Page.Text = control.Text;
                }
            };
        }

        public Control Control { get; }
        public bool IsActive { get { return view.ActiveDocument == this; } }

        public string Caption
        {
            get { return caption ?? Control.Text; }
            set { caption = value; Page.Text = value; }
        }
    }

    /// <summary>The documents of a view; a document removed while a loop walks them ends that loop with an error.</summary>
    public class DocumentCollection : IEnumerable<BaseDocument>
    {
        internal readonly List<BaseDocument> List = new List<BaseDocument>();

        public int Count { get { return List.Count; } }
        public BaseDocument this[int index] { get { return List[index]; } }

        public IEnumerator<BaseDocument> GetEnumerator()
        {
            return List.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    /// <summary>
    /// A view of documents: each document's control fills a tab page; the tabs fill what the
    /// ribbon, docked panels and bars leave of the container.
    /// </summary>
    public class BaseView : Component, ISupportInitialize
    {
        readonly Panel host = new Panel { Dock = DockStyle.Fill, BackColor = Color.FromArgb(235, 236, 239) };
        readonly TabControl tabs = new TabControl { Dock = DockStyle.Fill, Visible = false };
        BaseDocument active;

        public BaseView()
        {
            host.Controls.Add(tabs);
            tabs.SelectedIndexChanged += (s, e) => active = Documents.List.FirstOrDefault(d => d.Page == tabs.SelectedTab) ?? active;
        }

        public DocumentCollection Documents { get; } = new DocumentCollection();
        public BaseDocument ActiveDocument { get { return active; } }

        internal void Attach(Control container)
        {
            if (host.Parent != container)
            {
                container.Controls.Add(host);
                host.BringToFront();
            }
        }

        public BaseDocument AddDocument(Control control)
        {
            var document = new BaseDocument(this, control);
            control.Dock = DockStyle.Fill;
            document.Page.Controls.Add(control);
            Documents.List.Add(document);
            tabs.TabPages.Add(document.Page);
            tabs.Visible = true;
            if (active == null)
            {
                Activate(document);
            }
            return document;
        }

        /// <summary>Takes the document's tab away; its control leaves the form (it is not disposed).</summary>
        public void RemoveDocument(Control control)
        {
            BaseDocument document = Documents.List.FirstOrDefault(d => d.Control == control);
            if (document == null)
            {
                return;
            }
            Documents.List.Remove(document);
            document.Page.Controls.Remove(control);
            tabs.TabPages.Remove(document.Page);
            document.Page.Dispose();
            if (active == document)
            {
                active = null;
                if (Documents.Count > 0)
                {
                    Activate(Documents[Documents.Count - 1]);
                }
            }
            tabs.Visible = Documents.Count > 0;
        }

        public void ActivateDocument(Control control)
        {
            BaseDocument document = Documents.List.FirstOrDefault(d => d.Control == control);
            if (document != null)
            {
                Activate(document);
            }
        }

        void Activate(BaseDocument document)
        {
            active = document;
            tabs.SelectedTab = document.Page;
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }
}

namespace DevExpress.XtraBars.Docking2010.Views.Tabbed
{
    public class TabbedView : BaseView
    {
        public TabbedView(IContainer container)
        {
            container?.Add(this);
        }
    }
}
