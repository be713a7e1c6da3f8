// Stand-in for the TX Text Control word processor (commercial, not served): its plain layout
// engine. Everything is in twips; pages are stacked top to bottom with a gap, which gives the
// "document" coordinates of Bounds.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Text;
using System.Linq;

namespace TXTextControl
{
    internal sealed class LLine
    {
        internal TextPart Part;
        /// <summary>Characters [Start, End) on the line.</summary>
        internal int Start, End;
        /// <summary>Left edge of each character and the right edge of the last, in page twips.</summary>
        internal float[] X;
        internal int Top, Height, Em, PageNumber;
        internal string Prefix;
        internal float PrefixX;
        internal PropBag PrefixFmt;
        internal float[] Cells;
        internal Color Back;
        internal float Left, Right;
    }

    internal sealed class LImage
    {
        internal Image Img;
        internal Rectangle R;
    }

    internal sealed class LPage
    {
        internal int Number, Width, Height, Top;
        internal List<LLine> Lines = new List<LLine>(), Header = new List<LLine>(), Footer = new List<LLine>();
        internal List<LImage> Images = new List<LImage>();
    }

    internal sealed class Seg
    {
        internal int Start, End;
        internal PropBag F;
        internal bool Cjk;
        internal string Text;
        internal float X, W;
    }

    internal static class Layouter
    {
        internal const int Gap = 300;
        const int A4W = 11906, A4H = 16838;
        static readonly Graphics measure = Graphics.FromImage(new Bitmap(1, 1));
        static readonly StringFormat format = MakeFormat();
        static readonly Dictionary<string, Font> fonts = new Dictionary<string, Font>();
        static readonly Dictionary<string, float> widths = new Dictionary<string, float>();
        static HashSet<string> installed;
        static string cjkFamily;

        static StringFormat MakeFormat()
        {
            StringFormat f = (StringFormat)StringFormat.GenericTypographic.Clone();
            f.FormatFlags |= StringFormatFlags.MeasureTrailingSpaces | StringFormatFlags.NoWrap;
            return f;
        }

        internal static StringFormat Format => format;

        internal static bool IsCjk(char ch) => (ch >= 0x2E80 && ch <= 0x9FFF) || (ch >= 0xAC00 && ch <= 0xD7AF) || (ch >= 0xF900 && ch <= 0xFAFF) || (ch >= 0xFF00 && ch <= 0xFF60);

        internal static HashSet<string> Installed
        {
            get
            {
                if (installed == null)
                {
                    using (InstalledFontCollection fc = new InstalledFontCollection())
                    {
                        installed = new HashSet<string>(fc.Families.Select(f => f.Name), StringComparer.OrdinalIgnoreCase);
                    }
                }
                return installed;
            }
        }

        /// <summary>The family that draws a run: Chinese text in a font without Chinese glyphs
        /// falls back to an installed CJK family.</summary>
        internal static string Family(PropBag f, bool cjk)
        {
            string name = f.Get<string>("FontName");
            if (!cjk)
            {
                return name;
            }
            string[] marks = { "CJK", "Hei", "Song", "Kai", "Ming", "Fang", "WenQuanYi", "Fallback", "宋", "黑", "楷", "仿", "雅" };
            if (Installed.Contains(name) && marks.Any(m => name.IndexOf(m, StringComparison.OrdinalIgnoreCase) >= 0))
            {
                return name;
            }
            if (cjkFamily == null)
            {
                string[] known = { "Noto Sans CJK SC", "WenQuanYi Micro Hei", "WenQuanYi Zen Hei", "Droid Sans Fallback", "AR PL UMing CN", "Microsoft YaHei", "SimSun" };
                cjkFamily = known.FirstOrDefault(k => Installed.Contains(k)) ?? name;
            }
            return cjkFamily;
        }

        internal static int Em(PropBag f)
        {
            int size = Math.Max(20, f.Get<int>("FontSize"));
            return f.Get<bool>("Superscript") || f.Get<bool>("Subscript") ? size * 2 / 3 : size;
        }

        /// <summary>A font whose em is the format's size in twips (pixel units, drawn under a scale).</summary>
        internal static Font GetFont(PropBag f, bool cjk)
        {
            FontStyle st = (f.Get<bool>("Bold") ? FontStyle.Bold : 0) | (f.Get<bool>("Italic") ? FontStyle.Italic : 0);
            string fam = Family(f, cjk);
            int em = Em(f);
            string key = fam + "|" + em + "|" + (int)st;
            Font font;
            if (!fonts.TryGetValue(key, out font))
            {
                try
                {
                    font = new Font(fam, em, st, GraphicsUnit.Pixel);
                }
                catch (ArgumentException)
                {
                    font = new Font(FontFamily.GenericSansSerif, em, st, GraphicsUnit.Pixel);
                }
                fonts[key] = font;
            }
            return font;
        }

        static readonly Dictionary<string, float> ascents = new Dictionary<string, float>();

        /// <summary>Distance from where DrawString puts a font's text to its baseline, found by
        /// drawing an "H" once per family (font metrics differ between GDI+ implementations).</summary>
        internal static float Ascent(Font font)
        {
            string key = font.Name + "|" + (int)font.Style;
            float ratio;
            if (!ascents.TryGetValue(key, out ratio))
            {
                ratio = font.FontFamily.GetCellAscent(font.Style) / (float)font.FontFamily.GetEmHeight(font.Style);
                using (Font big = new Font(font.FontFamily, 100, font.Style, GraphicsUnit.Pixel))
                using (Bitmap bmp = new Bitmap(200, 200))
                using (Graphics g = Graphics.FromImage(bmp))
                {
                    g.Clear(Color.White);
                    g.DrawString("H", big, Brushes.Black, 10, 10, format);
                    for (int y = bmp.Height - 1; y >= 0; y--)
                    {
                        if (Enumerable.Range(0, bmp.Width).Any(x => bmp.GetPixel(x, y).R < 128))
                        {
                            ratio = (y + 1 - 10) / 100f;
                            break;
                        }
                    }
                }
                ascents[key] = ratio;
            }
            return font.Size * ratio;
        }

        internal static float Width(PropBag f, char ch, int pageNumber)
        {
            if (ch == TextControl.PageNumberChar)
            {
                return Measure(f, pageNumber.ToString());
            }
            if (ch == '\n' || ch == '\v' || ch == '\r')
            {
                return 0;
            }
            if (IsCjk(ch))
            {
                return Em(f);
            }
            return Measure(f, ch.ToString());
        }

        static float Measure(PropBag f, string s)
        {
            Font font = GetFont(f, false);
            string key = font.Name + "|" + font.Size + "|" + (int)font.Style + "|" + s;
            float w;
            if (!widths.TryGetValue(key, out w))
            {
                lock (measure)
                {
                    w = measure.MeasureString(s, font, PointF.Empty, format).Width;
                }
                widths[key] = w;
            }
            return w;
        }

        internal static List<Seg> Segments(LLine l)
        {
            List<Seg> segs = new List<Seg>();
            Seg cur = null;
            for (int i = l.Start; i < l.End; i++)
            {
                char ch = l.Part.Str[i];
                if (ch == '\n' || ch == '\v' || ch == '\t')
                {
                    cur = null;
                    continue;
                }
                PropBag f = l.Part.Fmts[i];
                bool cjk = IsCjk(ch);
                string s = ch == TextControl.PageNumberChar ? l.PageNumber.ToString() : ch.ToString();
                if (cur == null || cur.Cjk != cjk || !(ReferenceEquals(cur.F, f) || cur.F.Equals(f)) || ch == TextControl.PageNumberChar)
                {
                    cur = new Seg { Start = i, F = f, Cjk = cjk, Text = "", X = l.X[i - l.Start] };
                    segs.Add(cur);
                }
                cur.Text += s;
                cur.End = i + 1;
                cur.W = l.X[i + 1 - l.Start] - cur.X;
            }
            return segs;
        }

        internal static List<LPage> Build(TextControl c)
        {
            List<LPage> pages = new List<LPage>();
            TextPart main = c.Main;
            LPage page = null;
            int y = 0, pw = A4W, ph = A4H;
            int[] m = null;
            int[] nums = new int[10];
            ListType prev = ListType.None;
            Action newPage = () =>
            {
                int top = pages.Count == 0 ? Gap : pages[pages.Count - 1].Top + pages[pages.Count - 1].Height + Gap;
                page = new LPage { Number = pages.Count + 1, Width = pw, Height = ph, Top = top };
                pages.Add(page);
                y = m[2];
            };
            for (int i = 0; i < main.Paras.Count; i++)
            {
                ParaData pd = main.Paras[i];
                if (pd.Section != null)
                {
                    SectionData sec = pd.Section;
                    // The page size here comes only from the section's Landscape flag and is
                    // always A4 in twips. TX Text Control instead takes each section's own
                    // PageSize, so in this stub any other paper size is laid out as A4.
                    pw = sec.Landscape ? A4H : A4W;
                    ph = sec.Landscape ? A4W : A4H;
                    m = sec.Margins.Select(v => (int)(v * 14.4)).ToArray();
                    if (page == null || sec.Break == SectionBreakKind.BeginAtNewPage)
                    {
                        newPage();
                    }
                }
                else if (pd.Format.Get<bool>("PageBreakBefore") && page.Lines.Count > 0)
                {
                    newPage();
                }
                y += pd.Format.Get<int>("TopDistance");
                int bottom = ph - m[3];
                foreach (var item in Paragraph(main, i, m[0], pw - m[0] - m[1], 0, nums, ref prev))
                {
                    foreach (Image im in item.Value)
                    {
                        if (y + im.Size.Height > bottom && (page.Lines.Count > 0 || page.Images.Count > 0))
                        {
                            newPage();
                        }
                        int w = Math.Min(im.Size.Width, pw - m[0] - m[1]);
                        int x = im.Align == HorizontalAlignment.Right ? pw - m[1] - w : im.Align == HorizontalAlignment.Center ? m[0] + (pw - m[0] - m[1] - w) / 2 : m[0];
                        page.Images.Add(new LImage { Img = im, R = new Rectangle(x, y, w, im.Size.Height * w / Math.Max(1, im.Size.Width)) });
                        y += im.Size.Height * w / Math.Max(1, im.Size.Width);
                    }
                    LLine l = item.Key;
                    if (y + l.Height > bottom && page.Lines.Count > 0)
                    {
                        newPage();
                    }
                    l.Top = y;
                    y += l.Height;
                    page.Lines.Add(l);
                }
                y += pd.Format.Get<int>("BottomDistance");
            }
            foreach (Image im in main.Images.Where(im => im.Page > 0 && im.Page <= pages.Count))
            {
                pages[im.Page - 1].Images.Add(new LImage { Img = im, R = new Rectangle(im.Location, im.Size) });
            }
            foreach (LPage p in pages)
            {
                AddHeader(c.HeaderPart, p, p.Header, false);
                AddHeader(c.FooterPart, p, p.Footer, true);
            }
            return pages;
        }

        static void AddHeader(HeaderFooter part, LPage page, List<LLine> into, bool footer)
        {
            if (part == null)
            {
                return;
            }
            int[] nums = new int[10];
            ListType prev = ListType.None;
            List<LLine> lines = new List<LLine>();
            for (int i = 0; i < part.Paras.Count; i++)
            {
                lines.AddRange(Paragraph(part, i, 1440, page.Width - 2880, page.Number, nums, ref prev).Select(kv => kv.Key));
            }
            // Headers and footers sit a fixed 720 twips from the top or bottom edge, with fixed
            // 1440-twip side margins, whatever the section's margins are. In TX Text Control, a
            // header's or footer's distance from the page edge is set on the HeaderFooter itself.
            int y = footer ? page.Height - 720 - lines.Sum(l => l.Height) : 720;
            foreach (LLine l in lines)
            {
                l.Top = y;
                y += l.Height;
                into.Add(l);
            }
        }

        /// <summary>Lines of one paragraph (Top still 0), each with the images to place before it.</summary>
        static List<KeyValuePair<LLine, List<Image>>> Paragraph(TextPart part, int pi, int left, int width, int pageNumber, int[] nums, ref ListType prev)
        {
            var result = new List<KeyValuePair<LLine, List<Image>>>();
            ParaData pd = part.Paras[pi];
            string text = part.Str;
            int ps = part.ParaStart(pi), pe = part.ParaEnd(pi);
            int li = pd.Format.Get<int>("LeftIndent"), right = left + width - pd.Format.Get<int>("RightIndent");
            float firstX = Math.Max(left, left + li - pd.Format.Get<int>("HangingIndent")), restX = left + li;
            string prefix = null;
            float prefixX = 0;
            ListType type = pd.List.Get<ListType>("Type");
            if (type != ListType.None && pd.TableId == 0)
            {
                int level = Math.Max(1, Math.Min(9, pd.List.Get<int>("Level")));
                if (type == ListType.Bulleted)
                {
                    prefix = pd.List.Get<char>("BulletCharacter").ToString();
                }
                else
                {
                    if (prev != type || pd.List.Get<bool>("RestartNumbering"))
                    {
                        Array.Clear(nums, 0, nums.Length);
                        nums[level] = pd.List.Get<int>("FirstNumber") - 1;
                    }
                    nums[level]++;
                    for (int k = level + 1; k < nums.Length; k++)
                    {
                        nums[k] = 0;
                    }
                    string n = type == ListType.Structured ? string.Join(".", nums.Skip(1).Take(level).Select(v => Math.Max(1, v))) : nums[level].ToString();
                    ListFormatCharacter fc = pd.List.Get<ListFormatCharacter>("FormatCharacter");
                    prefix = pd.List.Get<string>("TextBeforeNumber") + n + (fc == ListFormatCharacter.Point ? "." : fc == ListFormatCharacter.Parenthesis ? ")" : "") + pd.List.Get<string>("TextAfterNumber");
                }
                prefixX = left + li + pd.List.Get<int>("LeftIndent") + (level - 1) * 360;
                PropBag pf = ps < pe ? part.Fmts[ps] : pd.Mark;
                float pwid = prefix.Sum(ch => Width(pf, ch, 0));
                firstX = restX = prefixX + Math.Max(pd.List.Get<int>("HangingIndent"), pwid + 120);
            }
            prev = type;
            float[] cells = null;
            if (pd.TableId != 0)
            {
                int n = 1 + Enumerable.Range(ps, pe - ps).Count(k => text[k] == '\t');
                // Table columns here are always equal, splitting the text width by the number of
                // tab-separated cells in the row. TX Text Control tables instead keep a width for
                // each column.
                cells = Enumerable.Range(0, n + 1).Select(k => (float)(left + (long)width * k / n)).ToArray();
                firstX = restX = cells[0] + 80;
            }
            List<Image> anchored = part.Images.Where(im => im.Page == 0 && im.anchor >= ps && im.anchor <= pe).OrderBy(im => im.anchor).ToList();
            int p = ps;
            bool first = true;
            do
            {
                float x0 = first ? firstX : restX, x = x0;
                int ls = p, brk = -1, cell = 0;
                List<float> xs = new List<float> { x };
                while (p < pe)
                {
                    char ch = text[p];
                    if (ch == '\v')
                    {
                        p++;
                        xs.Add(x);
                        break;
                    }
                    float w;
                    if (ch == '\t')
                    {
                        w = cells != null ? Math.Max(0, cells[Math.Min(++cell, cells.Length - 1)] + 80 - x) : 720 - (x - left) % 720;
                    }
                    else
                    {
                        w = Width(part.Fmts[p], ch, pageNumber);
                    }
                    if (cells == null && x + w > right && p > ls)
                    {
                        if (brk > ls)
                        {
                            p = brk;
                            xs.RemoveRange(brk - ls + 1, xs.Count - (brk - ls + 1));
                        }
                        break;
                    }
                    x += w;
                    p++;
                    xs.Add(x);
                    if (ch == ' ' || ch == '\t' || IsCjk(ch) || (p < pe && IsCjk(text[p])))
                    {
                        brk = p;
                    }
                }
                LLine l = new LLine { Part = part, Start = ls, End = p, X = xs.ToArray(), PageNumber = pageNumber, Cells = cells, Left = left, Right = left + width };
                int em = ls < p ? Enumerable.Range(ls, p - ls).Max(k => Em(part.Fmts[k])) : Em(ls < part.Length && ls < pe ? part.Fmts[ls] : part.FormatAt(ls));
                int abs = pd.Format.Get<int>("AbsoluteLineSpacing");
                l.Em = em;
                l.Height = abs > 0 ? abs : (int)(em * 1.3 * Math.Max(50, pd.Format.Get<int>("LineSpacing")) / 100);
                l.Back = pd.Format.Get<Color>("BackColor");
                if (first && prefix != null)
                {
                    l.Prefix = prefix;
                    l.PrefixX = prefixX;
                    l.PrefixFmt = ps < pe ? part.Fmts[ps] : pd.Mark;
                }
                HorizontalAlignment al = pd.Format.Get<HorizontalAlignment>("Alignment");
                if (cells == null && (al == HorizontalAlignment.Center || al == HorizontalAlignment.Right))
                {
                    int last = l.End;
                    while (last > ls && (text[last - 1] == ' ' || text[last - 1] == '\v'))
                    {
                        last--;
                    }
                    float used = l.X[last - ls] - x0, room = right - x0 - used;
                    float shift = al == HorizontalAlignment.Center ? room / 2 : room;
                    for (int k = 0; k < l.X.Length; k++)
                    {
                        l.X[k] += Math.Max(0, shift);
                    }
                }
                List<Image> before = anchored.Where(im => im.anchor >= ls && (im.anchor < p || p >= pe)).ToList();
                anchored.RemoveAll(before.Contains);
                result.Add(new KeyValuePair<LLine, List<Image>>(l, before));
                first = false;
            }
            while (p < pe);
            return result;
        }
    }
}
