/*
 * Stand-in for the DevExpress WinForms suite (commercial, not served): DevExpress.Utils and
 * DevExpress.LookAndFeel.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Utils
{
    public enum DefaultBoolean
    {
        True,
        False,
        Default
    }

    /// <summary>
    /// The stub's HorzAlignment has no Near member, unlike DevExpress, whose HorzAlignment also
    /// lists Near. ApplyTo left-aligns a label for Default and for any value other than Center and
    /// Far.
    /// </summary>
    public enum HorzAlignment
    {
        Default,
        Center,
        Far
    }

    public enum ToolTipAnchor
    {
        Default
    }

    /// <summary>
    /// List used for every designer collection (AddRange, Add, indexer); Changed fires after each
    /// change so the owner can redraw.
    /// </summary>
    public class ItemCollection<T> : Collection<T>
    {
        internal event Action Changed;
        internal Action<T> Added;

        public void AddRange(IEnumerable<T> items)
        {
            foreach (T item in items)
            {
                Add(item);
            }
        }

        protected override void InsertItem(int index, T item)
        {
            base.InsertItem(index, item);
            Added?.Invoke(item);
            Changed?.Invoke();
        }

        protected override void RemoveItem(int index)
        {
            base.RemoveItem(index);
            Changed?.Invoke();
        }

        protected override void ClearItems()
        {
            base.ClearItems();
            Changed?.Invoke();
        }

        protected override void SetItem(int index, T item)
        {
            base.SetItem(index, item);
            Changed?.Invoke();
        }
    }

    public class AppearanceOptions
    {
        bool useBackColor, useForeColor, useFont, useTextOptions;
        internal event Action Changed;

        public bool UseBackColor { get { return useBackColor; } set { useBackColor = value; Changed?.Invoke(); } }
        public bool UseForeColor { get { return useForeColor; } set { useForeColor = value; Changed?.Invoke(); } }
        public bool UseFont { get { return useFont; } set { useFont = value; Changed?.Invoke(); } }
        public bool UseTextOptions { get { return useTextOptions; } set { useTextOptions = value; Changed?.Invoke(); } }
    }

    public class TextOptions
    {
        HorzAlignment hAlignment;
        internal event Action Changed;

        public HorzAlignment HAlignment { get { return hAlignment; } set { hAlignment = value; Changed?.Invoke(); } }
    }

    public class AppearanceObject
    {
        Color backColor, foreColor;
        Font font;

        public AppearanceObject()
        {
            Options.Changed += () => Changed?.Invoke(this, EventArgs.Empty);
            TextOptions.Changed += () => Changed?.Invoke(this, EventArgs.Empty);
        }

        public event EventHandler Changed;
        public AppearanceOptions Options { get; } = new AppearanceOptions();
        public TextOptions TextOptions { get; } = new TextOptions();
        public Color BackColor { get { return backColor; } set { backColor = value; Changed?.Invoke(this, EventArgs.Empty); } }
        public Color ForeColor { get { return foreColor; } set { foreColor = value; Changed?.Invoke(this, EventArgs.Empty); } }
        public Font Font { get { return font; } set { font = value; Changed?.Invoke(this, EventArgs.Empty); } }

        /// <summary>
        /// Shows the colours and font whose Use* option is on; an option switched off gives the
        /// control back its own default.
        /// </summary>
        internal void ApplyTo(Control control)
        {
            try
            {
                if (Options.UseBackColor)
                {
                    control.BackColor = BackColor;
                }
                else
                {
                    control.ResetBackColor();
                }
            }
            catch (ArgumentException)
            {
                // a control that takes no transparent colour keeps its own
            }
            if (Options.UseForeColor)
            {
                control.ForeColor = ForeColor;
            }
            else
            {
                control.ResetForeColor();
            }
            if (Options.UseFont && Font != null)
            {
                control.Font = Font;
            }
            else
            {
                control.ResetFont();
            }
            if (control is Label label)
            {
                label.TextAlign = !Options.UseTextOptions ? ContentAlignment.MiddleLeft
                    : TextOptions.HAlignment == HorzAlignment.Far ? ContentAlignment.MiddleRight
                    : TextOptions.HAlignment == HorzAlignment.Center ? ContentAlignment.MiddleCenter
                    : ContentAlignment.MiddleLeft;
            }
        }
    }

    /// <summary>
    /// A flat button drawn as a label: Mono's Button leaves out a CJK caption that does not fit
    /// its inner height, a label still draws it.
    /// </summary>
    internal class FlatButton : Label
    {
        internal FlatButton(string text, DockStyle dock)
        {
            Text = text;
            Dock = dock;
            TextAlign = ContentAlignment.MiddleCenter;
            Cursor = Cursors.Hand;
            Width = TextRenderer.MeasureText(text ?? "", Font).Width + 10;
            MouseEnter += (s, e) => BackColor = SystemColors.ControlLight;
            MouseLeave += (s, e) => BackColor = Color.Transparent;
            BackColor = Color.Transparent;
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            Width = TextRenderer.MeasureText(Text ?? "", Font).Width + 10;
        }
    }

    public class SerializableAppearanceObject : AppearanceObject
    {
    }

    public class BaseToolTipItem
    {
        public string Text { get; set; }
    }

    public class ToolTipItem : BaseToolTipItem
    {
        public int LeftIndent { get; set; }
    }

    public class ToolTipTitleItem : BaseToolTipItem
    {
    }

    public class SuperToolTip
    {
        public ItemCollection<BaseToolTipItem> Items { get; } = new ItemCollection<BaseToolTipItem>();

        /// <summary>The items' texts, one a line, as a plain tooltip shows them.</summary>
        public override string ToString()
        {
            var lines = new List<string>();
            foreach (BaseToolTipItem item in Items)
            {
                if (!string.IsNullOrEmpty(item.Text))
                {
                    lines.Add(item.Text.Trim());
                }
            }
            return string.Join(Environment.NewLine, lines);
        }
    }

    public class ToolTipController : Component
    {
        /// <summary>
        /// This tooltip controller is only added to its container and shows nothing in this stub.
        /// In DevExpress it displays the tooltips of the controls that use it.
        /// </summary>
        public ToolTipController(IContainer container)
        {
            container?.Add(this);
        }
    }

    public class KeyShortcut
    {
        /// <summary>
        /// The stub drops the key, unlike DevExpress, whose KeyShortcut keeps it in its Key
        /// property.
        /// </summary>
        public KeyShortcut(Keys key)
        {
        }
    }

    /// <summary>The images of an image collection in the resources (MainFrame.resx holds none).</summary>
    [Serializable]
    public class ImageCollectionStreamer
    {
    }

    public class ImageCollection : Component, ISupportInitialize
    {
        public ImageCollection(IContainer container)
        {
            container?.Add(this);
        }

        public Size ImageSize { get; set; } = new Size(16, 16);
        /// <summary>
        /// ImageStream is stored but never read, and BeginInit and EndInit are empty, so the
        /// collection holds no images in this stub. DevExpress loads the images from the stream.
        /// </summary>
        public ImageCollectionStreamer ImageStream { get; set; }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }
}

namespace DevExpress.Utils.Svg
{
    /// <summary>An SVG image in the resources (MainFrame.resx holds none): not drawn.</summary>
    [Serializable]
    public class SvgImage
    {
    }
}

namespace DevExpress.LookAndFeel
{
    public class UserLookAndFeel
    {
        /// <summary>
        /// Setting a skin name changes nothing in this stub, unlike DevExpress, where it restyles
        /// the controls that use this look and feel.
        /// </summary>
        public string SkinName { get; set; }
    }

    public class DefaultLookAndFeel : Component
    {
        public DefaultLookAndFeel(IContainer container)
        {
            container?.Add(this);
        }

        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();
    }
}
