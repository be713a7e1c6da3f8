// Stand-in for the TX Text Control word processor (commercial, not served): reads and writes
// StreamType.InternalUnicodeFormat, the stand-in's own plain UTF-8 XML file (not TX's format).
// Whitespace between elements is ignored; text inside <p>, <r>, <field> and <td> is literal.
//
//   <txdoc version="1">
//     <style name="标题1" FontName="SimHei" FontSize="320" Bold="true" TopDistance="240"/>
//     <header><p Alignment="Center">第<pagenumber/>页</p></header>        (also <footer>; optional)
//     <section Landscape="false" Columns="1" PageMargins="100,100,100,100" break="page">
//       <p style="标题1"><field id="1" name="chapter_总则" editable="false" deleteable="false"
//          doubled="true">总则</field></p>
//       <p>甲方：<field id="101" name="partyA" type="FORMTEXT">甲方名称</field>，<r Bold="true">粗体</r></p>
//       <p>…<img name="image_1" Alignment="Right" width="1500" height="1500" data="(base64 PNG)"/>…</p>
//       <table id="1"><tr><td>单元格</td><td>…</td></tr></table>
//     </section>
//     <img page="1" x="10700" y="15600" width="1050" height="1050" mode="BelowTheText" data="…"/>
//   </txdoc>
//
// Sections: break="page" (default) or "line"; <p> directly under <txdoc> form one section.
// Fields: id, name, type (TypeName, default MERGEFIELD), editable, deleteable (default true),
// doubled (DoubledInputPosition, default false); the element text is the field's text.
// Character attributes (on r, field, pagenumber, style) are the Selection property names:
// FontName, FontSize (twips), Bold, Italic, Strikeout, Underline (None/Single/Doubled/Wave),
// ForeColor, TextBackColor (#RRGGBB or #AARRGGBB), Baseline, Superscript, Subscript. Text without
// them takes the paragraph style's format, else Arial 240. Paragraph attributes (on p, tr, style)
// are the ParagraphFormat property names (Alignment, LeftIndent, LineSpacing in percent, …) and
// "List." + ListFormat property names (List.Type="Numbered", …). PageMargins in 1/100 inch; all
// other lengths in twips. Images: width/height in twips, data = base64 PNG; inline ones sit in
// the text where they are anchored, page ones name a 1-based page and x/y from its corner.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;

namespace TXTextControl
{
    /// <summary>
    /// Maps the control's document to and from one XML tree: Load clears the text, styles, header
    /// and footer and rebuilds them from the file's style, header, footer, section and page-image
    /// elements in that order, and Save writes the same elements back, with character and
    /// paragraph-format attributes written only where they differ from the paragraph style or the
    /// defaults.
    /// </summary>
    internal static class DocumentFile
    {
        internal static void Load(TextControl c, string path)
        {
            XElement root = XDocument.Load(path, LoadOptions.PreserveWhitespace).Root;
            c.Main.Clear();
            // One header and one footer serve the whole document in this stub, while TX Text
            // Control keeps headers and footers per section.
            c.HeaderPart = c.FooterPart = null;
            c.Styles.Items.Clear();
            foreach (XElement s in root.Elements("style"))
            {
                ParagraphStyle st = new ParagraphStyle((string)s.Attribute("name") ?? "");
                st.Char = CharOf(s, PropBag.DefaultChar);
                ApplyPara(s, st.Para, null);
                c.Styles.Items.Add(st);
            }
            foreach (XElement h in root.Elements().Where(e => e.Name == "header" || e.Name == "footer"))
            {
                HeaderFooter part = new HeaderFooter(c, h.Name == "footer");
                part.Paras[0].Section = null;
                ReadBlocks(c, part, h.Elements(), true);
                if (part.IsFooter)
                {
                    c.FooterPart = part;
                }
                else
                {
                    c.HeaderPart = part;
                }
            }
            List<XElement> sections = root.Elements("section").ToList();
            if (sections.Count == 0)
            {
                sections.Add(root);
            }
            bool first = true;
            foreach (XElement sec in sections)
            {
                if (!first)
                {
                    c.Main.Insert(c.Main.Length, "\n", new[] { PropBag.DefaultChar });
                    c.Main.Paras[c.Main.Paras.Count - 1] = new ParaData();
                }
                ParaData p0 = c.Main.Paras[c.Main.Paras.Count - 1];
                p0.Section = new SectionData
                {
                    Landscape = (bool?)sec.Attribute("Landscape") ?? false,
                    Columns = (int?)sec.Attribute("Columns") ?? 1,
                    Break = (string)sec.Attribute("break") == "line" ? SectionBreakKind.BeginAtNewLine : SectionBreakKind.BeginAtNewPage,
                };
                if (sec.Attribute("PageMargins") != null)
                {
                    p0.Section.Margins = ((string)sec.Attribute("PageMargins")).Split(',').Select(v => double.Parse(v, CultureInfo.InvariantCulture)).ToArray();
                }
                ReadBlocks(c, c.Main, sec.Elements(), true);
                first = false;
            }
            foreach (XElement im in root.Elements("img"))
            {
                Image image = ImageOf(im);
                image.Page = Math.Max(1, (int?)im.Attribute("page") ?? 1);
                image.Location = new Point((int?)im.Attribute("x") ?? 0, (int?)im.Attribute("y") ?? 0);
                image.Mode = ParseMode(im) | ImageInsertionMode.FixedOnPage;
                c.Main.Images.Add(image);
            }
        }

        static ImageInsertionMode ParseMode(XElement im)
        {
            string m = (string)im.Attribute("mode");
            return string.IsNullOrEmpty(m) ? ImageInsertionMode.DisplaceCompleteLines : (ImageInsertionMode)Enum.Parse(typeof(ImageInsertionMode), m.Replace('|', ','), true);
        }

        static Image ImageOf(XElement im)
        {
            Image image = new Image(Convert.FromBase64String((string)im.Attribute("data") ?? ""), Size.Empty) { Name = (string)im.Attribute("name") ?? "" };
            int w = (int?)im.Attribute("width") ?? 0, h = (int?)im.Attribute("height") ?? 0;
            if (w <= 0 || h <= 0)
            {
                w = image.Bitmap.Width * 15;
                h = image.Bitmap.Height * 15;
            }
            image.Size = new Size(w, h);
            return image;
        }

        static PropBag CharOf(XElement e, PropBag basis)
        {
            PropBag b = basis;
            foreach (XAttribute a in e.Attributes().Where(a => PropBag.CharDefaults.ContainsKey(a.Name.LocalName)))
            {
                b = b.Clone();
                b.SetText(a.Name.LocalName, a.Value);
            }
            return b;
        }

        static void ApplyPara(XElement e, PropBag para, PropBag list)
        {
            foreach (XAttribute a in e.Attributes())
            {
                string n = a.Name.LocalName;
                if (n.StartsWith("List.") && list != null)
                {
                    list.SetText(n.Substring(5), a.Value);
                }
                else if (!PropBag.CharDefaults.ContainsKey(n))
                {
                    para.SetText(n, a.Value);
                }
            }
        }

        /// <summary>Appends paragraphs and tables; the first block fills the part's last (empty) paragraph.</summary>
        static void ReadBlocks(TextControl c, TextPart part, IEnumerable<XElement> blocks, bool fillFirst)
        {
            bool fill = fillFirst;
            foreach (XElement b in blocks)
            {
                if (b.Name == "p")
                {
                    ReadPara(c, part, b, b.Nodes(), ref fill, 0);
                }
                else if (b.Name == "table")
                {
                    int id = (int?)b.Attribute("id") ?? 1;
                    // Each table row becomes a single paragraph whose cells are separated by tab
                    // characters, with TableId marking it, unlike TX Text Control, where a table
                    // holds cells that each contain their own text and paragraphs; Save splits the
                    // row back into cells at the tabs.
                    foreach (XElement tr in b.Elements("tr"))
                    {
                        List<XNode> nodes = new List<XNode>();
                        foreach (XElement td in tr.Elements("td"))
                        {
                            if (td != tr.Elements("td").First())
                            {
                                nodes.Add(new XText("\t"));
                            }
                            nodes.AddRange(td.Nodes());
                        }
                        ReadPara(c, part, tr, nodes, ref fill, id);
                    }
                }
            }
        }

        static void ReadPara(TextControl c, TextPart part, XElement p, IEnumerable<XNode> nodes, ref bool fill, int table)
        {
            if (!fill)
            {
                part.Insert(part.Length, "\n", new[] { PropBag.DefaultChar });
            }
            fill = false;
            ParaData pd = part.Paras[part.Paras.Count - 1];
            pd.Format = new PropBag(PropBag.ParaDefaults);
            pd.List = new PropBag(PropBag.ListDefaults);
            pd.Style = (string)p.Attribute("style") ?? "";
            ParagraphStyle st = c.Styles.GetItem(pd.Style);
            if (st != null)
            {
                pd.Format = st.Para.Clone();
            }
            ApplyPara(p, pd.Format, pd.List);
            pd.TableId = table;
            PropBag basis = st != null ? st.Char : PropBag.DefaultChar;
            pd.Mark = basis;
            foreach (XNode n in nodes)
            {
                XElement e = n as XElement;
                if (n is XText)
                {
                    Append(part, ((XText)n).Value, basis);
                }
                else if (e != null && e.Name == "r")
                {
                    Append(part, e.Value, CharOf(e, basis));
                }
                else if (e != null && e.Name == "pagenumber")
                {
                    Append(part, TextControl.PageNumberChar.ToString(), CharOf(e, basis));
                }
                else if (e != null && e.Name == "field")
                {
                    ApplicationField f = new ApplicationField((string)e.Attribute("type") ?? "MERGEFIELD")
                    {
                        ID = (int?)e.Attribute("id") ?? 0,
                        Name = (string)e.Attribute("name") ?? "",
                        Editable = (bool?)e.Attribute("editable") ?? true,
                        Deleteable = (bool?)e.Attribute("deleteable") ?? true,
                        DoubledInputPosition = (bool?)e.Attribute("doubled") ?? false,
                    };
                    f.pendingText = e.Value;
                    part.AddField(f, part.Length, CharOf(e, basis));
                }
                else if (e != null && e.Name == "img")
                {
                    Image image = ImageOf(e);
                    image.anchor = part.Length;
                    image.Align = (HorizontalAlignment)PropBag.Parse((string)e.Attribute("Alignment") ?? "Left", typeof(HorizontalAlignment));
                    image.Mode = ParseMode(e);
                    part.Images.Add(image);
                }
            }
        }

        static void Append(TextPart part, string s, PropBag f)
        {
            s = s.Replace("\r\n", "\v").Replace('\n', '\v').Replace('\r', '\v');
            part.Insert(part.Length, s, Enumerable.Repeat(f, s.Length).ToList());
        }

        internal static void Save(TextControl c, string path)
        {
            XElement root = new XElement("txdoc", new XAttribute("version", 1));
            foreach (ParagraphStyle st in c.Styles.Items)
            {
                XElement s = new XElement("style", new XAttribute("name", st.Name));
                CharAttrs(s, st.Char, PropBag.DefaultChar);
                ParaAttrs(s, st.Para, null, new PropBag(PropBag.ParaDefaults));
                Block(root, s);
            }
            foreach (HeaderFooter h in new[] { c.HeaderPart, c.FooterPart }.Where(h => h != null))
            {
                XElement he = new XElement(h.IsFooter ? "footer" : "header");
                WriteParas(c, h, 0, h.Paras.Count, he);
                Block(root, he);
            }
            List<int> starts = c.SectionStarts();
            for (int k = 0; k < starts.Count; k++)
            {
                SectionData sd = c.Main.Paras[starts[k]].Section;
                XElement se = new XElement("section",
                    new XAttribute("Landscape", sd.Landscape ? "true" : "false"),
                    new XAttribute("Columns", sd.Columns),
                    new XAttribute("PageMargins", string.Join(",", sd.Margins.Select(v => v.ToString(CultureInfo.InvariantCulture)))),
                    new XAttribute("break", sd.Break == SectionBreakKind.BeginAtNewLine ? "line" : "page"));
                WriteParas(c, c.Main, starts[k], k + 1 < starts.Count ? starts[k + 1] : c.Main.Paras.Count, se);
                Block(root, se);
            }
            foreach (Image im in c.Main.Images.Where(i => i.Page > 0))
            {
                XElement ie = ImageElement(im);
                ie.Add(new XAttribute("page", im.Page), new XAttribute("x", im.Location.X), new XAttribute("y", im.Location.Y));
                Block(root, ie);
            }
            root.Add(new XText("\n"));
            new XDocument(new XDeclaration("1.0", "utf-8", null), root).Save(path, SaveOptions.DisableFormatting);
        }

        static void Block(XElement parent, XElement child)
        {
            parent.Add(new XText("\n" + new string(' ', 2 * (parent.Ancestors().Count() + 1))), child);
        }

        static XElement ImageElement(Image im)
        {
            return new XElement("img", new XAttribute("name", im.Name ?? ""), new XAttribute("width", im.Size.Width),
                new XAttribute("height", im.Size.Height), new XAttribute("mode", im.Mode.ToString().Replace(", ", "|")),
                new XAttribute("data", Convert.ToBase64String(im.Png)));
        }

        static void CharAttrs(XElement e, PropBag f, PropBag basis)
        {
            foreach (string k in PropBag.CharDefaults.Keys.Where(k => !PropBag.Same(f.Get(k), basis.Get(k))))
            {
                e.Add(new XAttribute(k, PropBag.Format(f.Get(k))));
            }
        }

        static void ParaAttrs(XElement e, PropBag para, PropBag list, PropBag basis)
        {
            foreach (string k in PropBag.ParaDefaults.Keys.Where(k => !PropBag.Same(para.Get(k), basis.Get(k))))
            {
                e.Add(new XAttribute(k, PropBag.Format(para.Get(k))));
            }
            if (list != null)
            {
                foreach (var kv in list.Values)
                {
                    e.Add(new XAttribute("List." + kv.Key, PropBag.Format(kv.Value)));
                }
            }
        }

        static void WriteParas(TextControl c, TextPart part, int from, int to, XElement into)
        {
            XElement table = null;
            for (int i = from; i < to; i++)
            {
                ParaData pd = part.Paras[i];
                ParagraphStyle st = c.Styles.GetItem(pd.Style);
                XElement pe = new XElement(pd.TableId != 0 ? "tr" : "p");
                if (pd.Style != "")
                {
                    pe.Add(new XAttribute("style", pd.Style));
                }
                ParaAttrs(pe, pd.Format, pd.List, st != null ? st.Para : new PropBag(PropBag.ParaDefaults));
                PropBag basis = st != null ? st.Char : PropBag.DefaultChar;
                if (pd.TableId != 0)
                {
                    if (table == null || (int)table.Attribute("id") != pd.TableId)
                    {
                        table = new XElement("table", new XAttribute("id", pd.TableId));
                        Block(into, table);
                    }
                    Block(table, pe);
                    XElement td = new XElement("td");
                    pe.Add(td);
                    Content(part, part.ParaStart(i), part.ParaEnd(i), basis, td, pe);
                }
                else
                {
                    table = null;
                    Block(into, pe);
                    Content(part, part.ParaStart(i), part.ParaEnd(i), basis, pe, null);
                }
            }
        }

        /// <summary>Writes text, runs, fields, page numbers and anchored images of [s, e).</summary>
        static void Content(TextPart part, int s, int e, PropBag basis, XElement into, XElement row)
        {
            string text = part.Str;
            int i = s;
            while (i <= e)
            {
                foreach (Image im in part.Images.Where(im => im.Page == 0 && im.anchor == i))
                {
                    XElement ie = ImageElement(im);
                    ie.Add(new XAttribute("Alignment", im.Align));
                    into.Add(ie);
                }
                if (i == e)
                {
                    break;
                }
                foreach (ApplicationField f in part.Fields.Where(f => f.start == i && f.length == 0))
                {
                    into.Add(FieldElement(f, part.FormatAt(i), basis, ""));
                }
                ApplicationField fld = part.Fields.FirstOrDefault(f => f.start == i && f.length > 0);
                if (fld != null)
                {
                    into.Add(FieldElement(fld, part.Fmts[i], basis, text.Substring(i, Math.Min(fld.length, e - i))));
                    i += fld.length;
                    continue;
                }
                if (text[i] == '\t' && row != null)
                {
                    into = new XElement("td");
                    row.Add(into);
                    i++;
                    continue;
                }
                PropBag f0 = part.Fmts[i];
                if (text[i] == TextControl.PageNumberChar)
                {
                    XElement pn = new XElement("pagenumber");
                    CharAttrs(pn, f0, basis);
                    into.Add(pn);
                    i++;
                    continue;
                }
                int j = i + 1;
                while (j < e && part.Fmts[j].Equals(f0) && text[j] != TextControl.PageNumberChar && !(text[j] == '\t' && row != null)
                    && !part.Fields.Any(f => f.start == j) && !part.Images.Any(im => im.Page == 0 && im.anchor == j))
                {
                    j++;
                }
                string run = text.Substring(i, j - i).Replace('\v', '\n');
                if (f0.Equals(basis))
                {
                    into.Add(new XText(run));
                }
                else
                {
                    XElement r = new XElement("r", run);
                    CharAttrs(r, f0, basis);
                    into.Add(r);
                }
                i = j;
            }
        }

        static XElement FieldElement(ApplicationField f, PropBag fmt, PropBag basis, string text)
        {
            XElement fe = new XElement("field", new XAttribute("id", f.ID), new XAttribute("name", f.Name ?? ""));
            if (f.TypeName != "MERGEFIELD")
            {
                fe.Add(new XAttribute("type", f.TypeName));
            }
            fe.Add(new XAttribute("editable", f.Editable ? "true" : "false"), new XAttribute("deleteable", f.Deleteable ? "true" : "false"));
            if (f.DoubledInputPosition)
            {
                fe.Add(new XAttribute("doubled", "true"));
            }
            CharAttrs(fe, fmt, basis);
            fe.Add(new XText(text.Replace('\v', '\n')));
            return fe;
        }
    }
}
