/*
 * Stand-in for the DevExpress WinForms suite (commercial, not served): DevExpress.XtraEditors and
 * its Controls and Repository namespaces.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public enum LabelAutoSizeMode
    {
        Default,
        Vertical
    }

    public enum LineLocation
    {
        Default,
        Bottom
    }

    public class PanelControl : Panel, ISupportInitialize
    {
        BorderStyles borderStyle;

        public PanelControl()
        {
            Appearance.Changed += (s, e) => Appearance.ApplyTo(this);
        }

        public AppearanceObject Appearance { get; } = new AppearanceObject();

        public new BorderStyles BorderStyle
        {
            get { return borderStyle; }
            set
            {
                borderStyle = value;
                base.BorderStyle = value == BorderStyles.NoBorder || value == BorderStyles.Default ? System.Windows.Forms.BorderStyle.None : System.Windows.Forms.BorderStyle.FixedSingle;
            }
        }

        /// <summary>
        /// BeginInit and EndInit do nothing in this stub. In DevExpress they bracket
        /// initialization, so layout and appearance updates wait until EndInit.
        /// </summary>
        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    /// <summary>A transparent label; AutoSizeMode Vertical keeps its width and fits its height to the text.</summary>
    public class LabelControl : Label
    {
        LabelAutoSizeMode autoSizeMode;

        public LabelControl()
        {
            BackColor = Color.Transparent;
            Appearance.Changed += (s, e) =>
            {
                Appearance.ApplyTo(this);
                BackColor = Appearance.Options.UseBackColor ? Appearance.BackColor : Color.Transparent;
                FitHeight();
            };
        }

        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public LabelAutoSizeMode AutoSizeMode { get { return autoSizeMode; } set { autoSizeMode = value; FitHeight(); } }
        /// <summary>
        /// LineLocation and LineVisible are only stored here and no line is ever drawn. In
        /// DevExpress, LineVisible makes the label draw a line next to or under its text.
        /// </summary>
        public LineLocation LineLocation { get; set; }
        public bool LineVisible { get; set; }
        public ToolTipController ToolTipController { get; set; }

        void FitHeight()
        {
            if (autoSizeMode == LabelAutoSizeMode.Vertical)
            {
                Height = TextRenderer.MeasureText(Text.Length > 0 ? Text : " ", Font, new Size(Width, int.MaxValue), TextFormatFlags.WordBreak).Height;
            }
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            FitHeight();
        }

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            FitHeight();
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            FitHeight();
        }
    }

    /// <summary>
    /// In this stub this is a plain WinForms Button. It has none of DevExpress SimpleButton's
    /// Appearance, ImageOptions or skinned painting.
    /// </summary>
    public class SimpleButton : Button
    {
    }

    /// <summary>A text box with the buttons of Properties.Buttons at its right.</summary>
    public class ButtonEdit : UserControl
    {
        readonly TextBox textBox = new TextBox { Dock = DockStyle.Fill, BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle };

        public ButtonEdit()
        {
            Controls.Add(textBox);
            Height = 21;
            Properties.Buttons.Changed += ShowButtons;
        }

        public RepositoryItemButtonEdit Properties { get; } = new RepositoryItemButtonEdit();
        public object MenuManager { get; set; }

        public override string Text
        {
            get { return textBox.Text; }
            set { textBox.Text = value; }
        }

        void ShowButtons()
        {
            for (int i = Controls.Count - 1; i >= 0; i--)
            {
                if (Controls[i] is FlatButton old)
                {
                    Controls.RemoveAt(i);
                    old.Dispose();
                }
            }
            foreach (EditorButton editorButton in Properties.Buttons)
            {
                if (!editorButton.Visible)
                {
                    continue;
                }
                string caption = !string.IsNullOrEmpty(editorButton.Caption) ? editorButton.Caption
                    : editorButton.Kind == ButtonPredefines.Combo ? "▼"
                    : editorButton.Kind == ButtonPredefines.Minus ? "-" : "…";
                var button = new FlatButton(caption, editorButton.IsLeft ? DockStyle.Left : DockStyle.Right) { Enabled = editorButton.Enabled, BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle };
                Controls.Add(button);
                button.SendToBack();
            }
        }
    }
}

namespace DevExpress.XtraEditors.Controls
{
    public enum BorderStyles
    {
        Default,
        NoBorder
    }

    public enum ButtonPredefines
    {
        Glyph,
        Combo,
        Minus
    }

    public class EditorButtonImageOptions
    {
    }

    public class EditorButton
    {
        public EditorButton(ButtonPredefines kind)
        {
            Kind = kind;
        }

        /// <summary>
        /// Only kind, caption, enabled, visible and isLeft are kept here. Width, image options,
        /// shortcut, the four appearances, tool tip, tag, super tip and anchor are dropped, while
        /// DevExpress keeps them on the button.
        /// </summary>
        public EditorButton(ButtonPredefines kind, string caption, int width, bool enabled, bool visible, bool isLeft,
            EditorButtonImageOptions imageOptions, KeyShortcut shortcut, SerializableAppearanceObject appearance,
            SerializableAppearanceObject appearanceHovered, SerializableAppearanceObject appearancePressed,
            SerializableAppearanceObject appearanceDisabled, string toolTip, object tag, SuperToolTip superTip,
            ToolTipAnchor toolTipAnchor)
        {
            Kind = kind;
            Caption = caption;
            Enabled = enabled;
            Visible = visible;
            IsLeft = isLeft;
        }

        public ButtonPredefines Kind { get; }
        public string Caption { get; }
        public bool Enabled { get; } = true;
        public bool Visible { get; } = true;
        public bool IsLeft { get; }
    }
}

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItem : Component, ISupportInitialize
    {
        public string Name { get; set; }
        public bool AutoHeight { get; set; } = true;

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    public class RepositoryItemButtonEdit : RepositoryItem
    {
        public ItemCollection<EditorButton> Buttons { get; } = new ItemCollection<EditorButton>();
    }

    /// <summary>The settings of a combo box editor: its list of items.</summary>
    public class RepositoryItemComboBox : RepositoryItemButtonEdit
    {
        public ItemCollection<object> Items { get; } = new ItemCollection<object>();
    }
}
