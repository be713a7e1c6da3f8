// Stand-in for the TX Text Control word processor (commercial, not served): writes StreamType.MSWord
// as RTF and StreamType.AdobePDF as a PDF of the laid-out pages through PDFsharp, with the TrueType
// fonts of Debian's fonts-dejavu-core and fonts-droid-fallback.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using PdfSharp.Drawing;
using PdfSharp.Fonts;
using PdfSharp.Pdf;

namespace TXTextControl
{
    /// <summary>
    /// Both exports work from the stub's own model: the RTF writer converts each section's
    /// paragraphs run by run while collecting the font and colour tables it writes in front of the
    /// body, and the PDF writer draws the already laid-out pages, with images behind the text
    /// first, then header, body and footer lines, then the remaining images.
    /// </summary>
    internal static class Export
    {
        #region RTF

        internal static void SaveRtf(TextControl c, string path)
        {
            List<string> fonts = new List<string>();
            List<Color> colors = new List<Color>();
            Func<string, int> fontIndex = n =>
            {
                if (!fonts.Contains(n))
                {
                    fonts.Add(n);
                }
                return fonts.IndexOf(n);
            };
            Func<Color, int> colorIndex = col =>
            {
                Color k = Color.FromArgb(col.R, col.G, col.B);
                if (!colors.Contains(k))
                {
                    colors.Add(k);
                }
                return colors.IndexOf(k) + 1;
            };
            StringBuilder body = new StringBuilder();
            List<int> starts = c.SectionStarts();
            for (int k = 0; k < starts.Count; k++)
            {
                SectionData sd = c.Main.Paras[starts[k]].Section;
                if (k > 0)
                {
                    body.Append("\\sect");
                }
                // Every section is written as A4 (11906 by 16838 twips, swapped when landscape),
                // while TX Text Control writes each section's own page size.
                int w = sd.Landscape ? 16838 : 11906, ht = sd.Landscape ? 11906 : 16838;
                int[] m = sd.Margins.Select(v => (int)(v * 14.4)).ToArray();
                body.AppendFormat("\\sectd{0}\\pgwsxn{1}\\pghsxn{2}\\marglsxn{3}\\margrsxn{4}\\margtsxn{5}\\margbsxn{6}{7}\n",
                    sd.Break == SectionBreakKind.BeginAtNewLine ? "\\sbknone" : "\\sbkpage", w, ht, m[0], m[1], m[2], m[3], sd.Landscape ? "\\lndscpsxn" : "");
                foreach (HeaderFooter h in new[] { c.HeaderPart, c.FooterPart }.Where(h => h != null))
                {
                    body.Append(h.IsFooter ? "{\\footer " : "{\\header ");
                    RtfParas(h, 0, h.Paras.Count, body, fontIndex, colorIndex);
                    body.Append("}\n");
                }
                RtfParas(c.Main, starts[k], k + 1 < starts.Count ? starts[k + 1] : c.Main.Paras.Count, body, fontIndex, colorIndex);
            }
            StringBuilder rtf = new StringBuilder("{\\rtf1\\ansi\\ansicpg936\\deff0\\uc1\n{\\fonttbl");
            for (int i = 0; i < fonts.Count; i++)
            {
                rtf.AppendFormat("{{\\f{0}\\fnil\\fcharset134 {1};}}", i, Escape(fonts[i]));
            }
            rtf.Append("}\n{\\colortbl;");
            foreach (Color col in colors)
            {
                rtf.AppendFormat("\\red{0}\\green{1}\\blue{2};", col.R, col.G, col.B);
            }
            rtf.Append("}\n\\paperw11906\\paperh16838\n").Append(body).Append("}\n");
            File.WriteAllText(path, rtf.ToString(), Encoding.ASCII);
        }

        static void RtfParas(TextPart part, int from, int to, StringBuilder sb, Func<string, int> font, Func<Color, int> color)
        {
            string text = part.Str;
            ListType prev = ListType.None;
            int number = 0;
            for (int i = from; i < to; i++)
            {
                ParaData pd = part.Paras[i];
                PropBag pf = pd.Format;
                int ps = part.ParaStart(i), pe = part.ParaEnd(i);
                List<int> cells = null;
                if (pd.TableId != 0)
                {
                    int n = 1 + Enumerable.Range(ps, pe - ps).Count(k => text[k] == '\t');
                    sb.Append("\\trowd\\trgaph108");
                    for (int k = 1; k <= n; k++)
                    {
                        // Cells share a fixed 9000-twip width evenly, so three cells end at 3000,
                        // 6000 and 9000, and each gets single borders on all sides, whereas TX
                        // Text Control writes the table's own column widths and borders.
                        sb.Append("\\clbrdrt\\brdrs\\clbrdrl\\brdrs\\clbrdrb\\brdrs\\clbrdrr\\brdrs\\cellx").Append(9000 * k / n);
                    }
                    cells = new List<int>();
                }
                HorizontalAlignment al = pf.Get<HorizontalAlignment>("Alignment");
                sb.Append("\\pard\\plain").Append(cells != null ? "\\intbl" : "")
                  .Append(al == HorizontalAlignment.Center ? "\\qc" : al == HorizontalAlignment.Right ? "\\qr" : al == HorizontalAlignment.Justify ? "\\qj" : "\\ql")
                  .AppendFormat("\\li{0}\\ri{1}\\fi{2}\\sb{3}\\sa{4}", pf.Get<int>("LeftIndent"), pf.Get<int>("RightIndent"),
                      -pf.Get<int>("HangingIndent"), pf.Get<int>("TopDistance"), pf.Get<int>("BottomDistance"));
                if (pf.Get<int>("LineSpacing") != 100)
                {
                    sb.AppendFormat("\\sl{0}\\slmult1", 240 * pf.Get<int>("LineSpacing") / 100);
                }
                if (pf.Get<bool>("PageBreakBefore"))
                {
                    sb.Append("\\pagebb");
                }
                ListType lt = pd.List.Get<ListType>("Type");
                number = lt != prev || pd.List.Get<bool>("RestartNumbering") ? pd.List.Get<int>("FirstNumber") : number + 1;
                prev = lt;
                if (lt != ListType.None && cells == null)
                {
                    sb.Append("{").Append(lt == ListType.Bulleted ? "\\u8226\\'3f" : number + ".").Append("\\tab}");
                }
                sb.Append(' ');
                foreach (Image im in part.Images.Where(im => im.Page == 0 && im.anchor == ps))
                {
                    RtfImage(im, sb);
                }
                for (int k = ps; k < pe; k++)
                {
                    char ch = text[k];
                    if (ch == '\t' && cells != null)
                    {
                        sb.Append("\\cell\\pard\\intbl ");
                        continue;
                    }
                    PropBag f = part.Fmts[k];
                    sb.Append("{\\f").Append(font(f.Get<string>("FontName"))).Append("\\fs").Append(f.Get<int>("FontSize") / 10);
                    if (f.Get<bool>("Bold")) sb.Append("\\b");
                    if (f.Get<bool>("Italic")) sb.Append("\\i");
                    if (f.Get<bool>("Strikeout")) sb.Append("\\strike");
                    if (f.Get<bool>("Superscript")) sb.Append("\\super");
                    if (f.Get<bool>("Subscript")) sb.Append("\\sub");
                    FontUnderlineStyle u = f.Get<FontUnderlineStyle>("Underline");
                    sb.Append(u == FontUnderlineStyle.Single ? "\\ul" : u == FontUnderlineStyle.Doubled ? "\\uldb" : u == FontUnderlineStyle.Wave ? "\\ulwave" : "");
                    sb.Append("\\cf").Append(color(f.Get<Color>("ForeColor")));
                    Color back = f.Get<Color>("TextBackColor");
                    if (!back.IsEmpty && back.A > 0)
                    {
                        sb.Append("\\chcbpat").Append(color(back));
                    }
                    sb.Append(' ');
                    int j = k;
                    while (j < pe && part.Fmts[j].Equals(f) && !(text[j] == '\t' && cells != null) && (j == k || !part.Images.Any(im => im.Page == 0 && im.anchor == j)))
                    {
                        sb.Append(text[j] == TextControl.PageNumberChar ? "{\\field{\\*\\fldinst PAGE}{\\fldrslt 1}}" : Escape(text[j].ToString()));
                        j++;
                    }
                    sb.Append('}');
                    foreach (Image im in part.Images.Where(im => im.Page == 0 && im.anchor == j && j < pe))
                    {
                        RtfImage(im, sb);
                    }
                    k = j - 1;
                }
                sb.Append(cells != null ? "\\cell\\row\n" : "\\par\n");
            }
        }

        static void RtfImage(Image im, StringBuilder sb)
        {
            sb.AppendFormat("{{\\pict\\pngblip\\picw{0}\\pich{1}\\picwgoal{2}\\pichgoal{3}\n", im.Bitmap.Width, im.Bitmap.Height, im.Size.Width, im.Size.Height);
            foreach (byte b in im.Png)
            {
                sb.Append(b.ToString("x2"));
            }
            sb.Append("}");
        }

        static string Escape(string s)
        {
            StringBuilder sb = new StringBuilder();
            foreach (char ch in s)
            {
                if (ch == '\\' || ch == '{' || ch == '}')
                {
                    sb.Append('\\').Append(ch);
                }
                else if (ch == '\t')
                {
                    sb.Append("\\tab ");
                }
                else if (ch == '\v')
                {
                    sb.Append("\\line ");
                }
                else if (ch > 127)
                {
                    sb.Append("\\u").Append(((short)ch).ToString(CultureInfo.InvariantCulture)).Append("\\'3f");
                }
                else
                {
                    sb.Append(ch);
                }
            }
            return sb.ToString();
        }

        #endregion

        #region PDF

        internal static void SavePdf(TextControl c, string path)
        {
            PdfFonts.Install();
            PdfDocument doc = new PdfDocument();
            foreach (LPage p in c.Pages)
            {
                PdfPage page = doc.AddPage();
                page.Width = XUnit.FromPoint(p.Width / 20.0);
                page.Height = XUnit.FromPoint(p.Height / 20.0);
                using (XGraphics g = XGraphics.FromPdfPage(page))
                {
                    g.ScaleTransform(0.05);
                    foreach (LImage im in p.Images.Where(i => (i.Img.Mode & ImageInsertionMode.BelowTheText) != 0))
                    {
                        PdfImage(g, im);
                    }
                    foreach (LLine l in p.Header.Concat(p.Lines).Concat(p.Footer))
                    {
                        PdfLine(g, l);
                    }
                    foreach (LImage im in p.Images.Where(i => (i.Img.Mode & ImageInsertionMode.BelowTheText) == 0))
                    {
                        PdfImage(g, im);
                    }
                }
            }
            doc.Save(path);
        }

        static void PdfImage(XGraphics g, LImage im)
        {
            using (XImage x = XImage.FromStream(new MemoryStream(im.Img.Png)))
            {
                g.DrawImage(x, im.R.X, im.R.Y, im.R.Width, im.R.Height);
            }
        }

        static XFont PdfFont(PropBag f, bool cjk)
        {
            XFontStyleEx st = (f.Get<bool>("Bold") ? XFontStyleEx.Bold : 0) | (f.Get<bool>("Italic") ? XFontStyleEx.Italic : 0);
            // Only two faces are used, chosen by whether the segment is CJK, and the run's
            // FontName is ignored, unlike TX Text Control, which exports with the fonts set in the
            // document.
            return new XFont(cjk ? PdfFonts.Cjk : PdfFonts.Latin, Layouter.Em(f), st, new XPdfFontOptions(PdfFontEncoding.Unicode));
        }

        static void PdfLine(XGraphics g, LLine l)
        {
            if (!l.Back.IsEmpty && l.Back.A > 0)
            {
                g.DrawRectangle(new XSolidBrush(XColor.FromArgb(l.Back.ToArgb())), l.Left, l.Top, l.Right - l.Left, l.Height);
            }
            if (l.Cells != null)
            {
                XPen grid = new XPen(XColors.Black, 10);
                for (int k = 0; k + 1 < l.Cells.Length; k++)
                {
                    g.DrawRectangle(grid, l.Cells[k], l.Top, l.Cells[k + 1] - l.Cells[k], l.Height);
                }
            }
            float baseline = l.Top + (l.Height - l.Em * 1.3f) / 2 + l.Em * 1.1f;
            if (l.Prefix != null)
            {
                g.DrawString(l.Prefix, PdfFont(l.PrefixFmt, false), XBrushes.Black, l.PrefixX, baseline, XStringFormats.BaseLineLeft);
            }
            foreach (Seg sg in Layouter.Segments(l))
            {
                Color back = sg.F.Get<Color>("TextBackColor");
                if (!back.IsEmpty && back.A > 0)
                {
                    g.DrawRectangle(new XSolidBrush(XColor.FromArgb(back.ToArgb())), sg.X, l.Top, sg.W, l.Height);
                }
                XFont font = PdfFont(sg.F, sg.Cjk);
                Color fore = sg.F.Get<Color>("ForeColor");
                XSolidBrush brush = new XSolidBrush(XColor.FromArgb(fore.ToArgb()));
                float y = TextControl.SegBaseline(sg.F, baseline);
                double natural = g.MeasureString(sg.Text, font).Width;
                XGraphicsState st = g.Save();
                g.TranslateTransform(sg.X, y);
                if (natural > sg.W * 1.02 && sg.W > 0)
                {
                    g.ScaleTransform(sg.W / natural, 1);
                }
                g.DrawString(sg.Text, font, brush, 0, 0, XStringFormats.BaseLineLeft);
                g.Restore(st);
                XPen pen = new XPen(XColor.FromArgb(fore.ToArgb()), Math.Max(10, Layouter.Em(sg.F) / 16.0));
                foreach (float[] d in TextControl.Decorations(sg, y, Layouter.Em(sg.F)))
                {
                    g.DrawLines(pen, Enumerable.Range(0, d.Length / 2).Select(k => new XPoint(d[2 * k], d[2 * k + 1])).ToArray());
                }
            }
        }

        /// <summary>Hands PDFsharp the TrueType files for Latin and Chinese text.</summary>
        sealed class PdfFonts : IFontResolver
        {
            internal const string Latin = "TX Latin", Cjk = "TX CJK";
            static readonly string[] latin = { "/usr/share/fonts/truetype/dejavu/DejaVuSans.ttf", "/usr/share/fonts/truetype/liberation/LiberationSans-Regular.ttf", @"C:\Windows\Fonts\arial.ttf" };
            static readonly string[] latinBold = { "/usr/share/fonts/truetype/dejavu/DejaVuSans-Bold.ttf", "/usr/share/fonts/truetype/liberation/LiberationSans-Bold.ttf", @"C:\Windows\Fonts\arialbd.ttf" };
            static readonly string[] cjk = { "/usr/share/fonts/truetype/droid/DroidSansFallbackFull.ttf", "/usr/share/fonts/truetype/arphic-gbsn00lp/gbsn00lp.ttf", @"C:\Windows\Fonts\simhei.ttf" };
            static readonly Dictionary<string, byte[]> data = new Dictionary<string, byte[]>();

            internal static void Install()
            {
                if (!(GlobalFontSettings.FontResolver is PdfFonts))
                {
                    GlobalFontSettings.FontResolver = new PdfFonts();
                }
            }

            static string Find(string[] files) => files.FirstOrDefault(File.Exists);

            public FontResolverInfo ResolveTypeface(string familyName, bool isBold, bool isItalic)
            {
                if (familyName == Cjk && Find(cjk) != null)
                {
                    return new FontResolverInfo("cjk", isBold, isItalic);
                }
                if (isBold && Find(latinBold) != null)
                {
                    return new FontResolverInfo("latinBold", false, isItalic);
                }
                return new FontResolverInfo(Find(latin) != null ? "latin" : "cjk", isBold, isItalic);
            }

            public byte[] GetFont(string faceName)
            {
                byte[] b;
                if (!data.TryGetValue(faceName, out b))
                {
                    string file = Find(faceName == "cjk" ? cjk : faceName == "latinBold" ? latinBold : latin);
                    if (file == null)
                    {
                        throw new InvalidOperationException("No TrueType font for PDF export: install fonts-dejavu-core and fonts-droid-fallback.");
                    }
                    data[faceName] = b = File.ReadAllBytes(file);
                }
                return b;
            }
        }

        #endregion
    }
}
