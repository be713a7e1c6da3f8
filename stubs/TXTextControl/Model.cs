// Stand-in for the TX Text Control word processor (commercial, not served): the document model
// behind TextControl. A text part is one flat string (paragraphs end in '\n', '\v' is a line break
// inside a paragraph, '\uE000' a page number), a character format per character, a record per
// paragraph, fields as ranges over the text and images. Formats are property bags keyed by the
// public property names.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Text;

namespace TXTextControl
{
    /// <summary>Format values by property name; a missing key reads its default.</summary>
    internal sealed class PropBag
    {
        /// <summary>
        /// PropBag stores only values that differ from its defaults table, because Set drops any
        /// value equal to the default, so Equals compares the stored entries alone. TextPart keeps
        /// one Fmts entry per character and one Paras record per '\n' plus one. Insert and Delete
        /// keep these counts, shift field ranges and image anchors, and clear the cached string and
        /// paragraph starts; SetFieldText, AddField, DeleteParas and Paste build on them. Save and
        /// Restore copy a part's state for undo, with fields keeping their current text. Copy and
        /// Paste carry formats, paragraphs and whole fields along.
        /// </summary>
        internal static readonly Dictionary<string, object> CharDefaults = new Dictionary<string, object>
        {
            { "FontName", "Arial" }, { "FontSize", 240 }, { "Bold", false }, { "Italic", false },
            { "Strikeout", false }, { "Underline", FontUnderlineStyle.None }, { "ForeColor", Color.FromArgb(255, 0, 0, 0) },
            { "TextBackColor", Color.Empty }, { "Baseline", 0 }, { "Superscript", false }, { "Subscript", false },
        };
        internal static readonly Dictionary<string, object> ParaDefaults = new Dictionary<string, object>
        {
            { "AbsoluteLineSpacing", 0 }, { "Alignment", HorizontalAlignment.Left }, { "BottomDistance", 0 },
            { "KeepLinesTogether", false }, { "KeepWithNext", false }, { "LeftIndent", 0 }, { "LineSpacing", 100 },
            { "PageBreakBefore", false }, { "RightIndent", 0 }, { "FrameDistance", 0 }, { "HangingIndent", 0 },
            { "Justification", Justification.Default }, { "TabPositions", new int[0] }, { "TabTypes", new TabType[0] },
            { "TopDistance", 0 }, { "FrameLineWidth", 0 }, { "FrameLineColor", Color.FromArgb(255, 0, 0, 0) },
            { "Frame", Frame.None }, { "WidowOrphanLines", 2 }, { "Direction", Direction.LeftToRight },
            { "BackColor", Color.Empty }, { "FrameStyle", FrameStyle.Single },
        };
        internal static readonly Dictionary<string, object> ListDefaults = new Dictionary<string, object>
        {
            { "Type", ListType.None }, { "BulletCharacter", '\u2022' }, { "BulletSize", 100 }, { "CharAfterNumber", '\0' },
            { "CharBeforeNumber", '\0' }, { "FirstNumber", 1 }, { "FontName", "" }, { "HangingIndent", 0 },
            { "LeftIndent", 0 }, { "Level", 1 }, { "NumberFormat", NumberFormat.ArabicNumbers }, { "RestartNumbering", false },
            { "FormatCharacter", ListFormatCharacter.Point }, { "TextAfterNumber", "" }, { "TextBeforeNumber", "" },
        };

        internal readonly Dictionary<string, object> Defaults;
        internal readonly Dictionary<string, object> Values = new Dictionary<string, object>();

        internal PropBag(Dictionary<string, object> defaults)
        {
            Defaults = defaults;
        }

        internal static readonly PropBag DefaultChar = new PropBag(CharDefaults);

        internal T Get<T>(string key)
        {
            object v;
            return (T)(Values.TryGetValue(key, out v) ? v : Defaults[key]);
        }

        internal object Get(string key)
        {
            object v;
            return Values.TryGetValue(key, out v) ? v : Defaults[key];
        }

        internal void Set(string key, object value)
        {
            if (value is Color)
            {
                Color c = (Color)value;
                value = c.IsEmpty ? Color.Empty : Color.FromArgb(c.ToArgb());
            }
            if (Same(Defaults[key], value))
            {
                Values.Remove(key);
            }
            else
            {
                Values[key] = value;
            }
        }

        internal PropBag With(string key, object value)
        {
            PropBag b = Clone();
            b.Set(key, value);
            return b;
        }

        internal PropBag Clone()
        {
            PropBag b = new PropBag(Defaults);
            foreach (var kv in Values)
            {
                b.Values[kv.Key] = kv.Value;
            }
            return b;
        }

        internal static bool Same(object a, object b)
        {
            if (a is Color && b is Color)
            {
                return ((Color)a).IsEmpty == ((Color)b).IsEmpty && ((Color)a).ToArgb() == ((Color)b).ToArgb();
            }
            if (a is Array && b is Array)
            {
                return ((Array)a).Cast<object>().SequenceEqual(((Array)b).Cast<object>());
            }
            return Equals(a, b);
        }

        public override bool Equals(object obj)
        {
            PropBag o = obj as PropBag;
            if (o == null || o.Defaults != Defaults || o.Values.Count != Values.Count)
            {
                return false;
            }
            foreach (var kv in Values)
            {
                object v;
                if (!o.Values.TryGetValue(kv.Key, out v) || !Same(v, kv.Value))
                {
                    return false;
                }
            }
            return true;
        }

        public override int GetHashCode()
        {
            int h = Values.Count;
            foreach (var kv in Values)
            {
                h ^= kv.Key.GetHashCode();
            }
            return h;
        }

        /// <summary>Text form of a value, read back by Parse (colors #AARRGGBB, chars as numbers).</summary>
        internal static string Format(object v)
        {
            if (v is Color)
            {
                Color c = (Color)v;
                return c.IsEmpty ? "" : "#" + c.ToArgb().ToString("X8");
            }
            if (v is char)
            {
                return ((int)(char)v).ToString(CultureInfo.InvariantCulture);
            }
            if (v is bool)
            {
                return (bool)v ? "true" : "false";
            }
            if (v is Array)
            {
                return string.Join(",", ((Array)v).Cast<object>().Select(Format));
            }
            return Convert.ToString(v, CultureInfo.InvariantCulture);
        }

        internal static object Parse(string s, Type t)
        {
            if (t == typeof(Color))
            {
                if (string.IsNullOrEmpty(s))
                {
                    return Color.Empty;
                }
                string hex = s.TrimStart('#');
                int argb = int.Parse(hex, NumberStyles.HexNumber, CultureInfo.InvariantCulture);
                return Color.FromArgb(hex.Length <= 6 ? argb | unchecked((int)0xFF000000) : argb);
            }
            if (t == typeof(char))
            {
                return (char)int.Parse(s, CultureInfo.InvariantCulture);
            }
            if (t == typeof(bool))
            {
                return s == "1" || s.Equals("true", StringComparison.OrdinalIgnoreCase);
            }
            if (t.IsEnum)
            {
                return Enum.Parse(t, s, true);
            }
            if (t.IsArray)
            {
                string[] parts = s.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                Array a = Array.CreateInstance(t.GetElementType(), parts.Length);
                for (int i = 0; i < parts.Length; i++)
                {
                    a.SetValue(Parse(parts[i], t.GetElementType()), i);
                }
                return a;
            }
            return Convert.ChangeType(s, t, CultureInfo.InvariantCulture);
        }

        /// <summary>Applies name="value" pairs whose name is one of this bag's keys.</summary>
        internal void SetText(string key, string value)
        {
            if (Defaults.ContainsKey(key))
            {
                Set(key, Parse(value, Defaults[key].GetType()));
            }
        }
    }

    internal sealed class SectionData
    {
        internal bool Landscape;
        internal int Columns = 1;
        internal double[] Margins = { 100, 100, 100, 100 };
        internal SectionBreakKind Break = SectionBreakKind.BeginAtNewPage;

        internal SectionData Clone()
        {
            SectionData s = (SectionData)MemberwiseClone();
            s.Margins = (double[])Margins.Clone();
            return s;
        }
    }

    internal sealed class ParaData
    {
        internal PropBag Format = new PropBag(PropBag.ParaDefaults);
        internal PropBag List = new PropBag(PropBag.ListDefaults);
        internal string Style = "";
        internal SectionData Section;
        internal int TableId;
        /// <summary>Character format of the paragraph end: what text typed into an empty paragraph gets.</summary>
        internal PropBag Mark = PropBag.DefaultChar;

        internal ParaData Clone(bool keepSection)
        {
            ParaData p = (ParaData)MemberwiseClone();
            p.Format = Format.Clone();
            p.List = List.Clone();
            p.Section = keepSection && Section != null ? Section.Clone() : null;
            return p;
        }
    }

    /// <summary>Saved state of a text part for undo.</summary>
    internal sealed class PartState
    {
        internal string Text;
        internal List<PropBag> Fmts;
        internal List<ParaData> Paras;
        internal List<KeyValuePair<ApplicationField, int[]>> Fields;
        internal List<KeyValuePair<Image, int>> Images;
    }

    public partial class TextPart
    {
        internal readonly TextControl Owner;
        internal StringBuilder Text = new StringBuilder();
        internal List<PropBag> Fmts = new List<PropBag>();
        internal List<ParaData> Paras = new List<ParaData> { new ParaData { Section = new SectionData() } };
        internal List<ApplicationField> Fields = new List<ApplicationField>();
        /// <summary>Images anchored at a text position (Page 0) and fixed on a page (Page &gt; 0).</summary>
        internal List<Image> Images = new List<Image>();
        int[] starts;
        string str;

        internal TextPart(TextControl owner)
        {
            Owner = owner;
        }

        internal int Length => Text.Length;

        /// <summary>The text as a string (cached until the next change).</summary>
        internal string Str => str ?? (str = Text.ToString());

        /// <summary>First position of each paragraph.</summary>
        internal int[] ParaStarts
        {
            get
            {
                if (starts == null)
                {
                    List<int> l = new List<int> { 0 };
                    string t = Str;
                    for (int i = 0; i < t.Length; i++)
                    {
                        if (t[i] == '\n')
                        {
                            l.Add(i + 1);
                        }
                    }
                    starts = l.ToArray();
                }
                return starts;
            }
        }

        internal int ParaIndexAt(int pos)
        {
            int[] s = ParaStarts;
            int i = Array.BinarySearch(s, Math.Max(0, Math.Min(pos, Text.Length)));
            return i >= 0 ? i : ~i - 1;
        }

        internal int ParaStart(int i) => ParaStarts[i];

        /// <summary>Position of the paragraph's end (its '\n', or the text's end).</summary>
        internal int ParaEnd(int i)
        {
            int[] s = ParaStarts;
            return i + 1 < s.Length ? s[i + 1] - 1 : Text.Length;
        }

        /// <summary>Format that text inserted at pos takes.</summary>
        internal PropBag FormatAt(int pos)
        {
            int pi = ParaIndexAt(pos);
            if (pos > ParaStart(pi))
            {
                return Fmts[pos - 1];
            }
            if (pos < ParaEnd(pi))
            {
                return Fmts[pos];
            }
            return Paras[pi].Mark;
        }

        internal void Insert(int pos, string s, IList<PropBag> fmts, IList<ParaData> newParas = null, ApplicationField self = null)
        {
            if (s.Length == 0)
            {
                return;
            }
            pos = Math.Max(0, Math.Min(pos, Text.Length));
            int pi = ParaIndexAt(pos);
            Text.Insert(pos, s);
            Fmts.InsertRange(pos, fmts);
            int k = 0;
            foreach (char ch in s)
            {
                if (ch == '\n')
                {
                    ParaData p = newParas != null && k < newParas.Count ? newParas[k].Clone(false) : Paras[pi + k].Clone(false);
                    Paras.Insert(pi + k + 1, p);
                    k++;
                }
            }
            foreach (ApplicationField f in Fields)
            {
                if (f == self)
                {
                    continue;
                }
                if (f.start >= pos)
                {
                    f.start += s.Length;
                }
                else if (f.start + f.length > pos)
                {
                    f.length += s.Length;
                }
            }
            foreach (Image im in Images)
            {
                if (im.Page == 0 && im.anchor > pos)
                {
                    im.anchor += s.Length;
                }
            }
            starts = null;
            str = null;
        }

        internal void Delete(int pos, int len, ApplicationField keep = null)
        {
            pos = Math.Max(0, Math.Min(pos, Text.Length));
            len = Math.Max(0, Math.Min(len, Text.Length - pos));
            if (len == 0)
            {
                return;
            }
            int pi = ParaIndexAt(pos);
            int nl = 0;
            for (int i = pos; i < pos + len; i++)
            {
                if (Str[i] == '\n')
                {
                    nl++;
                }
            }
            Paras.RemoveRange(pi + 1, nl);
            Text.Remove(pos, len);
            Fmts.RemoveRange(pos, len);
            int end = pos + len;
            foreach (ApplicationField f in Fields.ToList())
            {
                int s = f.start, e = f.start + f.length;
                if (s >= end)
                {
                    f.start -= len;
                }
                else if (e > pos || (s >= pos && s < end))
                {
                    if (s >= pos && e <= end && f != keep)
                    {
                        Fields.Remove(f);
                        f.Part = null;
                        continue;
                    }
                    int overlap = Math.Min(e, end) - Math.Max(s, pos);
                    f.length -= Math.Max(0, overlap);
                    f.start = Math.Min(s, pos);
                }
            }
            foreach (Image im in Images.ToList())
            {
                if (im.Page != 0)
                {
                    continue;
                }
                if (im.anchor >= end)
                {
                    im.anchor -= len;
                }
                else if (im.anchor > pos)
                {
                    Images.Remove(im);
                }
            }
            if (Paras[0].Section == null && !(this is HeaderFooter))
            {
                Paras[0].Section = new SectionData();
            }
            starts = null;
            str = null;
        }

        /// <summary>Deletes paragraphs first to last whole. The paragraph after them keeps its own
        /// record (and takes a section that began at first); with none after, the one before ends the text.</summary>
        internal void DeleteParas(int first, int last)
        {
            int from = ParaStart(first);
            if (last + 1 < Paras.Count)
            {
                ParaData next = Paras[last + 1];
                next.Section = next.Section ?? Paras[first].Section;
                Delete(from, ParaStart(last + 1) - from);
                Paras[first] = next;
            }
            else if (first > 0)
            {
                Delete(from - 1, Length - from + 1);
            }
            else
            {
                Delete(0, Length);
                Paras[0].TableId = 0;
            }
        }

        /// <summary>Replaces a field's text; the field keeps the format of its first character.</summary>
        internal void SetFieldText(ApplicationField f, string value)
        {
            value = (value ?? "").Replace("\r\n", "\v").Replace('\n', '\v').Replace('\r', '\v');
            PropBag fmt = f.length > 0 ? Fmts[f.start] : FormatAt(f.start);
            Delete(f.start, f.length, f);
            Insert(f.start, value, Enumerable.Repeat(fmt, value.Length).ToList(), null, f);
            f.length = value.Length;
        }

        internal void AddField(ApplicationField f, int pos, PropBag fmt)
        {
            string t = (f.pendingText ?? "").Replace("\r\n", "\v").Replace('\n', '\v');
            pos = Math.Max(0, Math.Min(pos, Text.Length));
            f.Part = this;
            f.start = pos;
            f.length = 0;
            Fields.Add(f);
            Insert(pos, t, Enumerable.Repeat(fmt, t.Length).ToList(), null, f);
            f.length = t.Length;
            Fields.Sort((a, b) => a.start.CompareTo(b.start));
        }

        internal void Clear()
        {
            foreach (ApplicationField f in Fields)
            {
                f.Part = null;
            }
            Text.Clear();
            Fmts.Clear();
            Fields.Clear();
            Images.Clear();
            Paras = new List<ParaData> { new ParaData { Section = this is HeaderFooter ? null : new SectionData() } };
            starts = null;
            str = null;
        }

        internal PartState Save()
        {
            return new PartState
            {
                Text = Text.ToString(),
                Fmts = new List<PropBag>(Fmts),
                Paras = Paras.Select(p => p.Clone(true)).ToList(),
                Fields = Fields.Select(f => new KeyValuePair<ApplicationField, int[]>(f, new[] { f.start, f.length })).ToList(),
                Images = Images.Select(i => new KeyValuePair<Image, int>(i, i.anchor)).ToList(),
            };
        }

        /// <summary>Restores a saved state. Fields keep the text they have now: field values are
        /// the program's data, changed through its dialogs, and undo leaves them alone.</summary>
        internal void Restore(PartState st)
        {
            Dictionary<ApplicationField, string> now = Fields.ToDictionary(f => f, f => f.Text);
            Text = new StringBuilder(st.Text);
            Fmts = new List<PropBag>(st.Fmts);
            Paras = st.Paras.Select(p => p.Clone(true)).ToList();
            foreach (ApplicationField f in Fields)
            {
                f.Part = null;
            }
            Fields = new List<ApplicationField>();
            foreach (var kv in st.Fields)
            {
                kv.Key.Part = this;
                kv.Key.start = kv.Value[0];
                kv.Key.length = kv.Value[1];
                Fields.Add(kv.Key);
            }
            Images = st.Images.Select(kv => { kv.Key.anchor = kv.Value; return kv.Key; }).ToList();
            starts = null;
            str = null;
            foreach (ApplicationField f in Fields.ToList())
            {
                string t;
                if (now.TryGetValue(f, out t) && t != f.Text)
                {
                    SetFieldText(f, t);
                }
            }
        }

        /// <summary>A copied piece of text with its formats, paragraphs and whole fields.</summary>
        internal Fragment Copy(int pos, int len)
        {
            Fragment fr = new Fragment { Text = Text.ToString(pos, len), Fmts = Fmts.GetRange(pos, len) };
            int pi = ParaIndexAt(pos);
            for (int i = pos; i < pos + len; i++)
            {
                if (Str[i] == '\n')
                {
                    fr.Paras.Add(Paras[++pi].Clone(false));
                }
            }
            foreach (ApplicationField f in Fields)
            {
                if (f.start >= pos && f.start + f.length <= pos + len)
                {
                    fr.Fields.Add(new KeyValuePair<ApplicationField, int>(f, f.start - pos));
                }
            }
            return fr;
        }

        internal void Paste(int pos, Fragment fr)
        {
            pos = Math.Max(0, Math.Min(pos, Text.Length));
            Insert(pos, fr.Text, fr.Fmts, fr.Paras);
            foreach (var kv in fr.Fields)
            {
                ApplicationField f = kv.Key.CloneField();
                f.Part = this;
                f.start = pos + kv.Value;
                f.length = kv.Key.length;
                Fields.Add(f);
            }
            Fields.Sort((a, b) => a.start.CompareTo(b.start));
        }
    }

    internal sealed class Fragment
    {
        internal string Text;
        internal List<PropBag> Fmts;
        internal List<ParaData> Paras = new List<ParaData>();
        internal List<KeyValuePair<ApplicationField, int>> Fields = new List<KeyValuePair<ApplicationField, int>>();
    }

    /// <summary>Saved state of the whole document for one undo step.</summary>
    internal sealed class Snapshot
    {
        internal string Name;
        internal PartState Main, Header, Footer;
        internal HeaderFooter HeaderPart, FooterPart;
        internal List<ParagraphStyle> Styles;
        internal int Start, Length;
    }
}
