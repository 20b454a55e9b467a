// Stand-in for Telerik's RadControls: a document is a list of plain-text paragraphs, each one line high.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows;
using HtmlAgilityPack;
using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.Model;

namespace Telerik.Windows.Controls
{
    public class RadButton
    {
        public event EventHandler<RoutedEventArgs> Click;

        public void OnClick() => Click?.Invoke(this, new RoutedEventArgs());
    }

    public class RadBook
    {
        public int RightPageIndex { get; set; }
        public IEnumerable ItemsSource { get; set; }
    }

    public class DocumentViewManager
    {
        public RadDocument Document { get; set; }
    }
}

namespace Telerik.Windows.Documents
{
    public class RadDocumentBindingSource : IEnumerable
    {
        public RadDocument Document { get; set; }

        public IEnumerator GetEnumerator() => Document.Pages.Select(page => string.Join(Environment.NewLine, page)).GetEnumerator();
    }
}

namespace Telerik.Windows.Documents.Layout
{
    public class Padding(double all)
    {
        public double Top => all;
        public double Bottom => all;
    }
}

namespace Telerik.Windows.Documents.Model
{
    public enum DocumentLayoutMode
    {
        Flow,
        Paged
    }

    public record struct SizeF(float Width, float Height);

    public record struct PointF(float X, float Y)
    {
        public static PointF Empty => default;
    }

    public record struct RectangleF(PointF Location, SizeF Size);

    public record Span(string Text);

    public class DocumentFragment
    {
        internal List<string> Paragraphs;
    }

    public class PageLayoutSettings
    {
        public double Width { get; set; }
        public double Height { get; set; }
    }

    public class Section
    {
        public Padding PageMargin { get; set; } = new(0);
    }

    public class SectionCollection
    {
        public Section First { get; } = new();
    }

    public class DocumentSelection(RadDocument document)
    {
        bool all;

        public void SelectAll() => all = true;

        public DocumentFragment CopySelectedDocumentElements() => new DocumentFragment { Paragraphs = all ? document.Paragraphs.ToList() : new List<string>() };
    }

    public class DocumentPosition(RadDocument document)
    {
        internal int Paragraph, Offset;

        public void MoveToLastPositionInDocument()
        {
            Paragraph = document.Paragraphs.Count - 1;
            Offset = document.Paragraphs[Paragraph].Length;
        }
    }

    public class RadDocument
    {
        const double LineHeight = 16;
        public static readonly SizeF MAX_DOCUMENT_SIZE = new(float.MaxValue, float.MaxValue);

        internal List<string> Paragraphs = new();
        internal List<string[]> Pages = new();

        public RadDocument()
        {
            Selection = new DocumentSelection(this);
            CaretPosition = new DocumentPosition(this);
        }

        public DocumentSelection Selection { get; }
        public DocumentPosition CaretPosition { get; }
        public DocumentLayoutMode LayoutMode { get; set; }
        public PageLayoutSettings DefaultPageLayoutSettings { get; } = new();
        public Padding SectionDefaultPageMargin { get; set; }
        public SectionCollection Sections { get; } = new();
        public SizeF DesiredSize { get; private set; }

        /// <summary>
        /// The desired size is just the size offered, with no content measured, unlike Telerik,
        /// where it comes from laying out the document.
        /// </summary>
        public void Measure(SizeF availableSize) => DesiredSize = availableSize;

        /// <summary>
        /// This body is empty in the stub, while Telerik's Arrange positions the measured layout.
        /// </summary>
        public void Arrange(RectangleF finalRect)
        {
        }

        public void InsertInline(Span span) => Insert(span.Text.Replace("\r\n", "\n").Split('\n'));

        public void InsertFragment(DocumentFragment fragment) => Insert(fragment.Paragraphs);

        // The first line continues the caret's paragraph, the others follow it; the caret ends after them.
        void Insert(IList<string> lines)
        {
            DocumentPosition caret = CaretPosition;
            string rest = Paragraphs[caret.Paragraph].Substring(caret.Offset);
            Paragraphs[caret.Paragraph] = Paragraphs[caret.Paragraph].Remove(caret.Offset) + lines[0];
            foreach (string line in lines.Skip(1))
            {
                Paragraphs.Insert(++caret.Paragraph, line);
            }
            caret.Offset = Paragraphs[caret.Paragraph].Length;
            Paragraphs[caret.Paragraph] += rest;
        }

        public void UpdateLayout()
        {
            Padding margin = Sections.First.PageMargin;
            // Pages are cut by paragraph count, one line each, not by measured text as in Telerik;
            // a page 1056 high with margins of 96 gives (1056-96-96)/16 = 54 paragraphs per page.
            int perPage = LayoutMode == DocumentLayoutMode.Paged ? (int)((DefaultPageLayoutSettings.Height - margin.Top - margin.Bottom) / LineHeight) : int.MaxValue;
            Pages = Paragraphs.Chunk(Math.Max(1, perPage)).ToList();
        }
    }
}

namespace Telerik.Windows.Documents.FormatProviders.Html
{
    public class HtmlFormatProvider
    {
        public RadDocument Import(Stream input)
        {
            var html = new HtmlDocument();
            html.Load(input);
            var document = new RadDocument();
            // Only p, h1 to h6 and li elements become paragraphs, as plain text with whitespace
            // collapsed, whereas Telerik's import keeps formatting and other elements.
            foreach (HtmlNode node in html.DocumentNode.Descendants().Where(node => Regex.IsMatch(node.Name, "^(p|h[1-6]|li)$")))
            {
                document.Paragraphs.Add(Regex.Replace(WebUtility.HtmlDecode(node.InnerText), @"\s+", " ").Trim());
            }
            return document;
        }

        public void Export(RadDocument document, Stream output)
        {
            string body = string.Concat(document.Paragraphs.Select(paragraph => "<p>" + WebUtility.HtmlEncode(paragraph) + "</p>"));
            output.Write(Encoding.UTF8.GetBytes("<html><body>" + body + "</body></html>"));
        }
    }
}
