// Stand-in for the TX Text Control word processor (commercial, not served): the public types the
// project uses besides TextControl itself. Positions: Selection.Start and text positions are
// 0-based; field and paragraph Start are 1-based; lengths, indents and distances are twips.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace TXTextControl
{
    public enum StreamType { InternalUnicodeFormat, MSWord, AdobePDF }
    public enum EditMode { Edit, ReadAndSelect, ReadOnly }
    public enum ClipboardFormat { InternalFormat, RichTextFormat, Html, OwnerLink }
    public enum FontUnderlineStyle { None = 0, Single = 16912, Doubled = 4672, Wave = 1 }
    public enum HorizontalAlignment { Left, Center, Right, Justify }
    public enum ListType { None = 1, Bulleted = 2, Numbered = 4, Structured = 8 }
    public enum ListFormatCharacter { Point = 0, Parenthesis = 1 }
    public enum NumberFormat { ArabicNumbers = 0 }
    public enum Justification { Default }
    public enum TabType { LeftTab, RightTab, CenterTab, DecimalTab }
    public enum Frame { None = 0 }
    public enum FrameStyle { Single }
    public enum Direction { LeftToRight }
    public enum SectionBreakKind { BeginAtNewLine, BeginAtNewPage }
    public enum TableAddPosition { Before, After }
    public enum TextFieldPosition { InsideTextField, InsertAfter }
    [Flags]
    public enum ImageInsertionMode { AsCharacter = 0, DisplaceCompleteLines = 1, FixedOnPage = 2, BelowTheText = 4, AboveTheText = 8 }
    [Flags]
    public enum TextContextMenuLocation { Text = 1, TextField = 2, Selection = 4 }

    public delegate void TextFieldEventHandler(object sender, TextFieldEventArgs e);
    public delegate void TextContextMenuEventHandler(object sender, TextContextMenuEventArgs e);

    public class TextFieldEventArgs : EventArgs
    {
        public TextFieldEventArgs(TextField textField)
        {
            TextField = textField;
        }

        public TextField TextField { get; private set; }
    }

    public class TextContextMenuEventArgs : EventArgs
    {
        public TextContextMenuEventArgs(TextContextMenuLocation location, ContextMenuStrip menu)
        {
            ContextMenuLocation = location;
            TextContextMenu = menu;
        }

        public TextContextMenuLocation ContextMenuLocation { get; private set; }
        public ContextMenuStrip TextContextMenu { get; private set; }
    }

    public interface IFormattedText
    {
        ApplicationFieldCollection ApplicationFields { get; }
    }

    /// <summary>The main text, or a header or footer.</summary>
    public partial class TextPart : IFormattedText
    {
        ApplicationFieldCollection fields;

        public ApplicationFieldCollection ApplicationFields => fields ?? (fields = new ApplicationFieldCollection(this));
    }

    public class HeaderFooter : TextPart
    {
        internal readonly bool IsFooter;

        internal HeaderFooter(TextControl owner, bool footer) : base(owner)
        {
            IsFooter = footer;
        }

        public PageNumberFieldCollection PageNumberFields => new PageNumberFieldCollection(this);
    }

    public class PageNumberFieldCollection
    {
        readonly HeaderFooter part;

        internal PageNumberFieldCollection(HeaderFooter part)
        {
            this.part = part;
        }

        /// <summary>Removes every page number of the header or footer.</summary>
        public void Clear(bool keepText)
        {
            // keepText is ignored here, and every page number character is simply deleted. In TX
            // Text Control, keepText set to true leaves each field's current text in the header or
            // footer as plain text.
            part.Owner.Edit("PageNumberFields.Clear", () =>
            {
                for (int i = part.Length - 1; i >= 0; i--)
                {
                    if (part.Str[i] == TextControl.PageNumberChar)
                    {
                        part.Delete(i, 1);
                    }
                }
            });
        }
    }

    public class TextField
    {
        internal TextPart Part;
        internal int start, length;
        internal string pendingText = "";

        public int ID { get; set; }
        public string Name { get; set; } = "";
        public bool Editable { get; set; } = true;
        public bool Deleteable { get; set; } = true;
        public bool DoubledInputPosition { get; set; }

        public string Text
        {
            get { return Part != null ? Part.Str.Substring(start, length).Replace('\v', '\n') : pendingText; }
            set
            {
                if (Part == null)
                {
                    pendingText = value ?? "";
                }
                else
                {
                    Part.Owner.SetFieldText((ApplicationField)this, value);
                }
            }
        }

        /// <summary>1-based position of the field's first character (0 while not in a document).</summary>
        public int Start => Part != null ? start + 1 : 0;

        public int Length => Part != null ? length : pendingText.Length;

        /// <summary>The field's place on the first line it is on, in twips of the scrolled document.</summary>
        public Rectangle Bounds => Part != null ? Part.Owner.RangeBounds(Part, start, length) : Rectangle.Empty;
    }

    public class ApplicationField : TextField
    {
        internal ApplicationField(string typeName)
        {
            TypeName = typeName;
        }

        public string TypeName { get; internal set; }

        internal ApplicationField CloneField()
        {
            return new ApplicationField(TypeName)
            {
                ID = ID, Name = Name, Editable = Editable, Deleteable = Deleteable, DoubledInputPosition = DoubledInputPosition,
            };
        }
    }

    public class TextFieldCollection
    {
        readonly TextControl owner;

        internal TextFieldCollection(TextControl owner)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Only an ApplicationField can be removed in this stub; any other TextField gives false.
        /// TX Text Control's TextFieldCollection.Remove removes the text fields that the collection
        /// holds.
        /// </summary>
        public bool Remove(TextField field) => owner.ApplicationFields.Remove(field as ApplicationField);
    }

    public class ApplicationFieldCollection : IEnumerable
    {
        readonly TextPart part;

        internal ApplicationFieldCollection(TextPart part)
        {
            this.part = part;
        }

        /// <summary>Enumerates a copy, so fields can be removed while enumerating.</summary>
        public IEnumerator GetEnumerator() => part.Fields.ToList().GetEnumerator();

        /// <summary>The field at the input position, or null.</summary>
        public ApplicationField GetItem()
        {
            int pos = part.Owner.Selection.Start;
            return part.Fields.FirstOrDefault(f => f.start <= pos && pos < f.start + f.length)
                ?? part.Fields.LastOrDefault(f => pos == f.start + f.length);
        }

        /// <summary>The first field with this ID, or null.</summary>
        public ApplicationField GetItem(int id) => part.Fields.FirstOrDefault(f => f.ID == id);

        /// <summary>Inserts the field, with its text, at the input position.</summary>
        public bool Add(ApplicationField field)
        {
            if (field == null || field.Part != null)
            {
                return false;
            }
            TextControl c = part.Owner;
            c.Edit("ApplicationFields.Add", () =>
            {
                c.DeleteSelection();
                int pos = c.Selection.Start;
                part.AddField(field, pos, c.InputFormatBag());
                c.SetSel(pos + field.length, pos + field.length);
            });
            return true;
        }

        /// <summary>Removes the field and its text.</summary>
        public bool Remove(ApplicationField field)
        {
            if (field == null || field.Part != part)
            {
                return false;
            }
            part.Owner.Edit("ApplicationFields.Remove", () =>
            {
                int s = field.start, n = field.length;
                part.Fields.Remove(field);
                field.Part = null;
                field.pendingText = part.Text.ToString(s, n);
                part.Delete(s, n);
            });
            return true;
        }
    }

    public class InputPosition
    {
        public InputPosition(int textPosition, TextFieldPosition textFieldPosition)
        {
            // The textFieldPosition argument is ignored here, so the position never decides
            // whether input goes inside a field or after it. TX Text Control's InputPosition uses
            // that argument to decide this.
            TextPosition = textPosition;
        }

        /// <summary>0-based position of the caret.</summary>
        public int TextPosition { get; private set; }
    }

    /// <summary>Superscript and subscript at the input position; setting them formats the selection.</summary>
    public class InputFormat
    {
        readonly TextControl owner;

        internal InputFormat(TextControl owner)
        {
            this.owner = owner;
        }

        public bool? Superscript
        {
            get { return owner.SelChar<bool>("Superscript"); }
            set { owner.Script("Superscript", "Subscript", value == true); }
        }

        public bool? Subscript
        {
            get { return owner.SelChar<bool>("Subscript"); }
            set { owner.Script("Subscript", "Superscript", value == true); }
        }
    }

    public class Selection
    {
        readonly TextControl c;

        internal Selection(TextControl owner)
        {
            c = owner;
        }

        public int Start
        {
            get { return Math.Min(c.anchor, c.caret); }
            set
            {
                int len = Length;
                int s = c.ClampPos(value);
                c.SetSel(s, c.ClampPos(s + len));
            }
        }

        public int Length
        {
            get { return Math.Abs(c.caret - c.anchor); }
            set
            {
                int s = Start;
                c.SetSel(s, c.ClampPos(s + Math.Max(0, value)));
            }
        }

        /// <summary>The selected text; paragraphs are separated by '\n'. Setting it replaces the selection.</summary>
        public string Text
        {
            get { return c.Main.Text.ToString(Start, Length); }
            set { c.Edit("Selection.Text", () => c.InsertText(value ?? "")); }
        }

        public bool Bold { get { return c.SelChar<bool>("Bold"); } set { c.SetChar("Bold", value); } }
        public bool Italic { get { return c.SelChar<bool>("Italic"); } set { c.SetChar("Italic", value); } }
        public bool Strikeout { get { return c.SelChar<bool>("Strikeout"); } set { c.SetChar("Strikeout", value); } }
        public FontUnderlineStyle Underline { get { return c.SelChar<FontUnderlineStyle>("Underline"); } set { c.SetChar("Underline", value); } }
        public string FontName { get { return c.SelChar<string>("FontName"); } set { c.SetChar("FontName", value); } }
        /// <summary>Font size in twips (12 pt = 240).</summary>
        public int FontSize { get { return c.SelChar<int>("FontSize"); } set { c.SetChar("FontSize", value); } }
        public Color ForeColor { get { return c.SelChar<Color>("ForeColor"); } set { c.SetChar("ForeColor", value); } }
        public Color TextBackColor { get { return c.SelChar<Color>("TextBackColor"); } set { c.SetChar("TextBackColor", value); } }
        public int Baseline { get { return c.SelChar<int>("Baseline"); } set { c.SetChar("Baseline", value); } }

        /// <summary>The paragraph style of the selected paragraphs.</summary>
        public string FormattingStyle
        {
            get { return c.Main.Paras[c.Main.ParaIndexAt(Start)].Style; }
            set { c.Edit("FormattingStyle", () => c.ApplyStyle(c.SelParas(), value)); }
        }

        public ParagraphFormat ParagraphFormat => new ParagraphFormat(c, c.SelParas);

        public ListFormat ListFormat => new ListFormat(c, c.SelParas);
    }

    /// <summary>Paragraph format of one paragraph or of the selected ones (reads the first).</summary>
    public class ParagraphFormat
    {
        readonly TextControl c;
        readonly Func<List<ParaData>> paras;

        internal ParagraphFormat(TextControl c, Func<List<ParaData>> paras)
        {
            this.c = c;
            this.paras = paras;
        }

        T Get<T>(string k) => paras()[0].Format.Get<T>(k);

        void Set(string k, object v)
        {
            c.Edit("ParagraphFormat", () => paras().ForEach(p => p.Format.Set(k, v)));
        }

        public int AbsoluteLineSpacing { get { return Get<int>("AbsoluteLineSpacing"); } set { Set("AbsoluteLineSpacing", value); } }
        public HorizontalAlignment Alignment { get { return Get<HorizontalAlignment>("Alignment"); } set { Set("Alignment", value); } }
        public int BottomDistance { get { return Get<int>("BottomDistance"); } set { Set("BottomDistance", value); } }
        public bool KeepLinesTogether { get { return Get<bool>("KeepLinesTogether"); } set { Set("KeepLinesTogether", value); } }
        public bool KeepWithNext { get { return Get<bool>("KeepWithNext"); } set { Set("KeepWithNext", value); } }
        public int LeftIndent { get { return Get<int>("LeftIndent"); } set { Set("LeftIndent", value); } }
        /// <summary>Line spacing in percent of a single line.</summary>
        public int LineSpacing { get { return Get<int>("LineSpacing"); } set { Set("LineSpacing", value); } }
        public bool PageBreakBefore { get { return Get<bool>("PageBreakBefore"); } set { Set("PageBreakBefore", value); } }
        public int RightIndent { get { return Get<int>("RightIndent"); } set { Set("RightIndent", value); } }
        public int FrameDistance { get { return Get<int>("FrameDistance"); } set { Set("FrameDistance", value); } }
        public int HangingIndent { get { return Get<int>("HangingIndent"); } set { Set("HangingIndent", value); } }
        public Justification Justification { get { return Get<Justification>("Justification"); } set { Set("Justification", value); } }
        public int[] TabPositions { get { return Get<int[]>("TabPositions"); } set { Set("TabPositions", value ?? new int[0]); } }
        public TabType[] TabTypes { get { return Get<TabType[]>("TabTypes"); } set { Set("TabTypes", value ?? new TabType[0]); } }
        public int TopDistance { get { return Get<int>("TopDistance"); } set { Set("TopDistance", value); } }
        public int FrameLineWidth { get { return Get<int>("FrameLineWidth"); } set { Set("FrameLineWidth", value); } }
        public Color FrameLineColor { get { return Get<Color>("FrameLineColor"); } set { Set("FrameLineColor", value); } }
        public Frame Frame { get { return Get<Frame>("Frame"); } set { Set("Frame", value); } }
        public int WidowOrphanLines { get { return Get<int>("WidowOrphanLines"); } set { Set("WidowOrphanLines", value); } }
        public Direction Direction { get { return Get<Direction>("Direction"); } set { Set("Direction", value); } }
        public Color BackColor { get { return Get<Color>("BackColor"); } set { Set("BackColor", value); } }
        public FrameStyle FrameStyle { get { return Get<FrameStyle>("FrameStyle"); } set { Set("FrameStyle", value); } }
    }

    public class ListFormat
    {
        readonly TextControl c;
        readonly Func<List<ParaData>> paras;

        internal ListFormat(TextControl c, Func<List<ParaData>> paras)
        {
            this.c = c;
            this.paras = paras;
        }

        T Get<T>(string k) => paras()[0].List.Get<T>(k);

        void Set(string k, object v)
        {
            c.Edit("ListFormat", () => paras().ForEach(p => p.List.Set(k, v)));
        }

        public ListType Type { get { return Get<ListType>("Type"); } set { Set("Type", value); } }
        public char BulletCharacter { get { return Get<char>("BulletCharacter"); } set { Set("BulletCharacter", value); } }
        public int BulletSize { get { return Get<int>("BulletSize"); } set { Set("BulletSize", value); } }
        public char CharAfterNumber { get { return Get<char>("CharAfterNumber"); } set { Set("CharAfterNumber", value); } }
        public char CharBeforeNumber { get { return Get<char>("CharBeforeNumber"); } set { Set("CharBeforeNumber", value); } }
        public int FirstNumber { get { return Get<int>("FirstNumber"); } set { Set("FirstNumber", value); } }
        public string FontName { get { return Get<string>("FontName"); } set { Set("FontName", value ?? ""); } }
        public int HangingIndent { get { return Get<int>("HangingIndent"); } set { Set("HangingIndent", value); } }
        public int LeftIndent { get { return Get<int>("LeftIndent"); } set { Set("LeftIndent", value); } }
        public int Level { get { return Get<int>("Level"); } set { Set("Level", value); } }
        public NumberFormat NumberFormat { get { return Get<NumberFormat>("NumberFormat"); } set { Set("NumberFormat", value); } }
        public bool RestartNumbering { get { return Get<bool>("RestartNumbering"); } set { Set("RestartNumbering", value); } }
        public ListFormatCharacter FormatCharacter { get { return Get<ListFormatCharacter>("FormatCharacter"); } set { Set("FormatCharacter", value); } }
        public string TextAfterNumber { get { return Get<string>("TextAfterNumber"); } set { Set("TextAfterNumber", value ?? ""); } }
        public string TextBeforeNumber { get { return Get<string>("TextBeforeNumber"); } set { Set("TextBeforeNumber", value ?? ""); } }
    }

    public class Paragraph
    {
        readonly TextControl c;
        readonly ParaData data;

        internal Paragraph(TextControl c, int index)
        {
            this.c = c;
            data = c.Main.Paras[index];
        }

        int Index => c.Main.Paras.IndexOf(data);

        /// <summary>1-based number of the paragraph.</summary>
        public int Number => Index + 1;

        /// <summary>1-based position of the paragraph's first character.</summary>
        public int Start => c.Main.ParaStart(Index) + 1;

        /// <summary>Characters in the paragraph, without its end.</summary>
        public int Length => c.Main.ParaEnd(Index) - c.Main.ParaStart(Index);

        public ParagraphFormat Format => new ParagraphFormat(c, () => new List<ParaData> { data });

        public ListFormat ListFormat => new ListFormat(c, () => new List<ParaData> { data });

        public string FormattingStyle
        {
            get { return data.Style; }
            set { c.Edit("FormattingStyle", () => c.ApplyStyle(new List<ParaData> { data }, value)); }
        }
    }

    public class ParagraphCollection
    {
        readonly TextControl c;

        internal ParagraphCollection(TextControl c)
        {
            this.c = c;
        }

        /// <summary>The paragraph holding the 0-based text position.</summary>
        public Paragraph GetItem(int textPosition) => new Paragraph(c, c.Main.ParaIndexAt(textPosition));

        /// <summary>The paragraph with this 1-based number, or null.</summary>
        public Paragraph this[int number]
        {
            get { return number >= 1 && number <= c.Main.Paras.Count ? new Paragraph(c, number - 1) : null; }
        }
    }

    public class PageMargins
    {
        public PageMargins(double left, double top, double right, double bottom)
        {
            Left = left;
            Top = top;
            Right = right;
            Bottom = bottom;
        }

        /// <summary>Margins in 1/100 inch.</summary>
        public double Left { get; }
        public double Top { get; }
        public double Right { get; }
        public double Bottom { get; }
    }

    public class SectionFormat
    {
        readonly SectionData d;

        internal SectionFormat(SectionData d)
        {
            this.d = d;
        }

        /// <summary>
        /// Landscape, Columns and PageMargins are read-only in this stub. In TX Text Control they
        /// can be set on SectionFormat to change a section's page layout.
        /// </summary>
        public bool Landscape => d.Landscape;

        public int Columns => d.Columns;

        public PageMargins PageMargins => new PageMargins(d.Margins[0], d.Margins[2], d.Margins[1], d.Margins[3]);
    }

    public class Section
    {
        readonly SectionData d;

        internal Section(SectionData d)
        {
            this.d = d;
        }

        public SectionFormat Format => new SectionFormat(d);
    }

    public class SectionCollection
    {
        readonly TextControl c;

        internal SectionCollection(TextControl c)
        {
            this.c = c;
        }

        /// <summary>The section at the input position.</summary>
        public Section GetItem() => new Section(GetItemData());

        /// <summary>Ends the paragraph at the input position and starts a new section there.</summary>
        public bool Add(SectionBreakKind kind)
        {
            c.Edit("Sections.Add", () =>
            {
                SectionData cur = GetItemData();
                c.DeleteSelection();
                c.InsertText("\n");
                ParaData p = c.Main.Paras[c.Main.ParaIndexAt(c.Selection.Start)];
                p.Section = cur.Clone();
                p.Section.Break = kind;
                p.TableId = 0;
            });
            return true;
        }

        SectionData GetItemData()
        {
            int pi = c.Main.ParaIndexAt(c.Selection.Start);
            while (c.Main.Paras[pi].Section == null)
            {
                pi--;
            }
            return c.Main.Paras[pi].Section;
        }
    }

    /// <summary>A table: consecutive paragraphs with one table ID, a row each, cells split by tabs.</summary>
    public class Table
    {
        internal Table(TextControl c, int id)
        {
            ID = id;
            Rows = new TableRowCollection(c, id);
            Columns = new TableColumnCollection(c, id);
        }

        public int ID { get; private set; }
        public TableRowCollection Rows { get; private set; }
        public TableColumnCollection Columns { get; private set; }
    }

    /// <summary>The rows or the columns of a table.</summary>
    public abstract class TablePartCollection
    {
        internal readonly TextControl c;
        internal readonly int id;

        internal TablePartCollection(TextControl c, int id)
        {
            this.c = c;
            this.id = id;
        }

        /// <summary>The paragraph at the input position when it is a row of this table, else -1.</summary>
        internal int Row()
        {
            int pi = c.Main.ParaIndexAt(c.Selection.Start);
            return c.Main.Paras[pi].TableId == id ? pi : -1;
        }
    }

    /// <summary>The rows of a table; Add and Remove act at the row of the input position.</summary>
    public class TableRowCollection : TablePartCollection
    {
        internal TableRowCollection(TextControl c, int id) : base(c, id)
        {
        }

        /// <summary>Adds count empty rows, with as many cells as the current row, before or after it.</summary>
        public bool Add(TableAddPosition position, int count)
        {
            int at = c.Selection.Start, pi = Row();
            if (pi < 0 || count < 1)
            {
                return false;
            }
            c.Edit("Table.Rows.Add", () =>
            {
                int ps = c.Main.ParaStart(pi), pe = c.Main.ParaEnd(pi);
                string cells = new string('\t', c.Main.Str.Substring(ps, pe - ps).Count(ch => ch == '\t'));
                bool before = position == TableAddPosition.Before;
                string s = string.Concat(Enumerable.Repeat(before ? cells + "\n" : "\n" + cells, count));
                c.Main.Insert(before ? ps : pe, s, Enumerable.Repeat(c.Main.FormatAt(ps), s.Length).ToList());
                c.SetSel(before ? at + s.Length : at, before ? at + s.Length : at);
            });
            return true;
        }

        /// <summary>Removes the row at the input position.</summary>
        public bool Remove()
        {
            int pi = Row();
            if (pi < 0)
            {
                return false;
            }
            c.Edit("Table.Rows.Remove", () =>
            {
                int from = c.Main.ParaStart(pi);
                c.Main.DeleteParas(pi, pi);
                c.SetSel(from, from);
            });
            return true;
        }
    }

    /// <summary>The columns of a table: in each row the cell of one index (a shorter row's last
    /// cell); Add and Remove act at the column of the input position.</summary>
    public class TableColumnCollection : TablePartCollection
    {
        internal TableColumnCollection(TextControl c, int id) : base(c, id)
        {
        }

        /// <summary>Adds count empty cells to each row, before or after its cell in the current column.</summary>
        public bool Add(TableAddPosition position, int count)
        {
            bool before = position == TableAddPosition.Before;
            return count >= 1 && EachCell("Table.Columns.Add", before ? count : 0, (row, cell) =>
            {
                int at = before ? cell[0] : cell[1];
                c.Main.Insert(at, new string('\t', count), Enumerable.Repeat(c.Main.FormatAt(at), count).ToList());
            });
        }

        /// <summary>Removes the current column; the table, when it is its only column.</summary>
        public bool Remove()
        {
            int pi = Row();
            if (pi >= 0 && c.Main.Str.IndexOf('\t', c.Main.ParaStart(pi), c.Main.ParaEnd(pi) - c.Main.ParaStart(pi)) < 0)
            {
                return c.Tables.Remove();
            }
            return EachCell("Table.Columns.Remove", 0, (row, cell) =>
            {
                // The cell goes with the tab before it, or after it when it is the row's first.
                int from = cell[0] > c.Main.ParaStart(row) ? cell[0] - 1 : cell[0];
                int to = from == cell[0] && cell[1] < c.Main.ParaEnd(row) ? cell[1] + 1 : cell[1];
                c.Main.Delete(from, to - from);
            });
        }

        /// <summary>Runs change on the cell of the current column in each row, as one edit; the
        /// input position then goes to the column shift cells on, at the same place in its cell.</summary>
        bool EachCell(string name, int shift, Action<int, int[]> change)
        {
            int at = c.Selection.Start, pi = Row();
            if (pi < 0)
            {
                return false;
            }
            int col = c.Main.Str.Substring(c.Main.ParaStart(pi), at - c.Main.ParaStart(pi)).Count(ch => ch == '\t');
            int offset = at - Cell(pi, col)[0];
            c.Edit(name, () =>
            {
                for (int i = c.Main.Paras.FindIndex(p => p.TableId == id); i < c.Main.Paras.Count && c.Main.Paras[i].TableId == id; i++)
                {
                    change(i, Cell(i, col));
                }
                int[] cell = Cell(pi, col + shift);
                at = cell[0] + Math.Min(offset, cell[1] - cell[0]);
                c.SetSel(at, at);
            });
            return true;
        }

        /// <summary>Start and end of the cell at index col of a row, or of its last cell.</summary>
        int[] Cell(int row, int col)
        {
            int s = c.Main.ParaStart(row), e = c.Main.ParaEnd(row);
            for (int tab; col > 0 && (tab = c.Main.Str.IndexOf('\t', s, e - s)) >= 0; col--)
            {
                s = tab + 1;
            }
            int end = c.Main.Str.IndexOf('\t', s, e - s);
            return new[] { s, end < 0 ? e : end };
        }
    }

    public class TableCollection
    {
        readonly TextControl c;

        internal TableCollection(TextControl c)
        {
            this.c = c;
        }

        /// <summary>The table at the input position, or null.</summary>
        public Table GetItem()
        {
            int id = c.Main.Paras[c.Main.ParaIndexAt(c.Selection.Start)].TableId;
            return id != 0 ? new Table(c, id) : null;
        }

        /// <summary>Removes the table at the input position.</summary>
        public bool Remove()
        {
            Table t = GetItem();
            if (t == null)
            {
                return false;
            }
            List<ParaData> paras = c.Main.Paras;
            int first = paras.FindIndex(p => p.TableId == t.ID);
            int last = paras.FindLastIndex(p => p.TableId == t.ID);
            c.Edit("Tables.Remove", () =>
            {
                int from = c.Main.ParaStart(first);
                c.Main.DeleteParas(first, last);
                c.SetSel(from, from);
            });
            return true;
        }
    }

    public class FrameBase
    {
        public string Name { get; set; } = "";

        internal int anchor;

        /// <summary>0-based text position the frame is anchored at.</summary>
        public int TextPosition => anchor;
    }

    public class Image : FrameBase
    {
        internal byte[] Png;
        internal System.Drawing.Image Picture;
        /// <summary>Size in twips.</summary>
        internal Size Size;
        internal int Page;
        internal Point Location;
        internal ImageInsertionMode Mode;
        internal HorizontalAlignment Align;

        public Image(System.Drawing.Image image)
        {
            Init(image);
        }

        public Image(Stream stream)
        {
            using (System.Drawing.Image im = System.Drawing.Image.FromStream(stream))
            {
                Init(im);
            }
        }

        internal Image(byte[] png, Size size)
        {
            Png = png;
            Size = size;
        }

        void Init(System.Drawing.Image image)
        {
            MemoryStream ms = new MemoryStream();
            image.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
            Png = ms.ToArray();
            float dpiX = image.HorizontalResolution > 1 ? image.HorizontalResolution : 96;
            float dpiY = image.VerticalResolution > 1 ? image.VerticalResolution : 96;
            Size = new Size((int)(image.Width * 1440 / dpiX), (int)(image.Height * 1440 / dpiY));
        }

        /// <summary>
        /// This is only stored; nothing in this stub reads it. In TX Text Control it selects the
        /// filter, and so the format, used when the image is saved.
        /// </summary>
        public int ExportFilterIndex { get; set; }

        internal System.Drawing.Image Bitmap => Picture ?? (Picture = System.Drawing.Image.FromStream(new MemoryStream(Png)));

        internal Image Clone() => (Image)MemberwiseClone();
    }

    public class ImageCollection
    {
        readonly TextControl c;

        internal ImageCollection(TextControl c)
        {
            this.c = c;
        }

        /// <summary>Fixes the image on a page (1-based) at a point in twips from the page's corner;
        /// an image already in the document is added as a copy.</summary>
        public bool Add(Image image, int page, Point location, ImageInsertionMode insertionMode)
        {
            if (c.Main.Images.Contains(image))
            {
                image = image.Clone();
            }
            c.Edit("Images.Add", () =>
            {
                image.Page = Math.Max(1, page);
                image.Location = location;
                image.Mode = insertionMode | ImageInsertionMode.FixedOnPage;
                c.Main.Images.Add(image);
            });
            return true;
        }

        /// <summary>Anchors the image at a 0-based text position; it takes whole lines.</summary>
        public bool Add(Image image, HorizontalAlignment alignment, int textPosition, ImageInsertionMode insertionMode)
        {
            if (c.Main.Images.Contains(image))
            {
                image = image.Clone();
            }
            c.Edit("Images.Add", () =>
            {
                image.Page = 0;
                image.anchor = c.ClampPos(textPosition);
                image.Align = alignment;
                image.Mode = insertionMode;
                c.Main.Images.Add(image);
            });
            return true;
        }

        public Image GetItem(string name) => c.Main.Images.FirstOrDefault(i => i.Name == name);

        public bool Remove(Image image)
        {
            if (!c.Main.Images.Contains(image))
            {
                return false;
            }
            c.Edit("Images.Remove", () => c.Main.Images.Remove(image));
            return true;
        }
    }

    public class Page
    {
        internal Page(int number, Rectangle bounds)
        {
            Number = number;
            Bounds = bounds;
        }

        /// <summary>1-based page number.</summary>
        public int Number { get; private set; }

        /// <summary>The page in twips of the scrolled document.</summary>
        public Rectangle Bounds { get; private set; }
    }

    public class PageCollection : IEnumerable
    {
        readonly List<Page> pages;

        internal PageCollection(List<Page> pages)
        {
            this.pages = pages;
        }

        public IEnumerator GetEnumerator() => pages.GetEnumerator();
    }

    public class FormattingStyle
    {
        internal PropBag Char = PropBag.DefaultChar;
        internal PropBag Para = new PropBag(PropBag.ParaDefaults);

        public string Name { get; internal set; }
    }

    public class ParagraphStyle : FormattingStyle
    {
        internal ParagraphStyle(string name)
        {
            Name = name;
        }

        internal ParagraphStyle Clone() => new ParagraphStyle(Name) { Char = Char, Para = Para.Clone() };
    }

    public class FormattingStyleCollection
    {
        internal readonly List<ParagraphStyle> Items = new List<ParagraphStyle>();

        public FormattingStyleEnumerator GetEnumerator() => new FormattingStyleEnumerator(Items.ToList());

        public class FormattingStyleEnumerator : IEnumerator
        {
            readonly List<ParagraphStyle> items;
            int i = -1;

            internal FormattingStyleEnumerator(List<ParagraphStyle> items)
            {
                this.items = items;
            }

            public object Current => items[i];

            public bool MoveNext() => ++i < items.Count;

            public void Reset()
            {
                i = -1;
            }
        }
    }

    public class ParagraphStyleCollection : FormattingStyleCollection
    {
        public ParagraphStyle GetItem(string name) => Items.FirstOrDefault(s => s.Name == name);
    }

    public class DisplayColors
    {
        readonly Control owner;
        Color formField = Color.FromArgb(0, 0, 255);

        internal DisplayColors(Control owner)
        {
            this.owner = owner;
        }

        /// <summary>Colour that marks fields on the screen.</summary>
        public Color FormFieldColor
        {
            get { return formField; }
            set
            {
                formField = value;
                owner.Invalidate();
            }
        }
    }

    /// <summary>Horizontal ruler: a strip with centimetre marks.</summary>
    public class RulerBar : Control
    {
        public RulerBar()
        {
            BackColor = SystemColors.Control;
            Height = 25;
        }

        /// <summary>
        /// This ruler only paints ticks from 20 pixels in, a long one each centimetre and short
        /// ones each quarter. Unlike TX Text Control's RulerBar, it shows no indents or tabs, does
        /// not follow the text and takes no mouse input.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            float cm = e.Graphics.DpiX / 2.54f;
            for (int i = 0; i * cm / 4 < Width; i++)
            {
                float x = 20 + i * cm / 4;
                e.Graphics.DrawLine(SystemPens.ControlDark, x, Height - 1, x, Height - (i % 4 == 0 ? 10 : 4));
            }
        }
    }

    /// <summary>The format bar strip; the project brings its own toolbars.</summary>
    public class ButtonBar : Control
    {
        /// <summary>
        /// This is an empty strip 29 pixels high. TX Text Control's ButtonBar holds font, size,
        /// style and formatting buttons.
        /// </summary>
        public ButtonBar()
        {
            Height = 29;
        }
    }
}

namespace TXTextControl.DocumentServer.Fields
{
    public class MergeField
    {
        public MergeField()
        {
            ApplicationField = new ApplicationField("MERGEFIELD");
        }

        public ApplicationField ApplicationField { get; private set; }
        public string Name { get { return ApplicationField.Name; } set { ApplicationField.Name = value; } }
        public string Text { get { return ApplicationField.Text; } set { ApplicationField.Text = value; } }
        public int ID { get { return ApplicationField.ID; } set { ApplicationField.ID = value; } }
        public int Start { get { return ApplicationField.Start; } }
        public int Length { get { return ApplicationField.Length; } }
    }

    public class DateField
    {
        public DateField()
        {
            ApplicationField = new ApplicationField("DATE");
        }

        public ApplicationField ApplicationField { get; private set; }
        public string Text { get { return ApplicationField.Text; } set { ApplicationField.Text = value; } }
        /// <summary>Date format, e.g. "yyyy年MM月dd日".</summary>
        public string Format { get; } = "";
    }
}
