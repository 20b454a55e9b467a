/*
 * Merges two HTML documents embedded as resources, saves the result as HTML and shows it on
 * screen. After the user picks a target file, each source is imported and laid out. The whole of
 * the second is copied and pasted after a new line at the end of the first. The merged document is
 * then exported, given paged layout settings, and handed to the view manager and to the book
 * through a shared binding source.
 */
using System;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Documents;
using Telerik.Windows.Documents.FormatProviders.Html;
using Telerik.Windows.Documents.Model;

namespace SilverlightApplication1
{
    public partial class MainPage : UserControl
    {
        /// <summary>
        /// Kept across merges: each merge sets its Document and binds it again as the book's
        /// ItemsSource.
        /// </summary>
        RadDocumentBindingSource bindingSource = new RadDocumentBindingSource();

        public MainPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Builds a relative component URI into this assembly; for an assembly named
        /// SilverlightApplication1 and "Documents\\HtmlDoc1.html" it yields
        /// "/SilverlightApplication1;component/Documents\\HtmlDoc1.html".
        /// </summary>
        private Uri GetResourceUri(string resource)
        {
            AssemblyName aName = new AssemblyName(this.GetType().Assembly.FullName);
            string uriString = "/" + aName.Name + ";component/" + resource;
            return new Uri(uriString, UriKind.Relative);
        }

        private void MeasureAndArrangeInDefaultSize(RadDocument document)
        {
            // Measures against the maximum document size so DesiredSize reflects the content, then
            // arranges from the origin at exactly that size.
            document.Measure(RadDocument.MAX_DOCUMENT_SIZE);
            document.Arrange(new RectangleF(PointF.Empty, document.DesiredSize));
        }

        private void MergeDocuments()
        {
            SaveFileDialog dialog = new SaveFileDialog();
            // ShowDialog returns a nullable bool; a cancelled or closed dialog gives false or
            // null, and nothing is loaded or saved.
            if (dialog.ShowDialog() == true)
            {
                HtmlFormatProvider htmlFormatProvider = new HtmlFormatProvider();
                RadDocument firstDocument;
                using (var stream = Application.GetResourceStream(GetResourceUri("Documents\\HtmlDoc1.html")).Stream)
                {
                    firstDocument = htmlFormatProvider.Import(stream);
                }
                MeasureAndArrangeInDefaultSize(firstDocument);
                RadDocument secondDocument;
                using (var stream = Application.GetResourceStream(GetResourceUri("Documents\\HtmlDoc2.html")).Stream)
                {
                    secondDocument = htmlFormatProvider.Import(stream);
                }
                MeasureAndArrangeInDefaultSize(secondDocument);

                // copy the content of the second document
                secondDocument.Selection.SelectAll();
                // SelectAll first, so the fragment holds every element of the second document.
                DocumentFragment contentFragment = secondDocument.Selection.CopySelectedDocumentElements();

                // paste it at the end of the first document
                firstDocument.CaretPosition.MoveToLastPositionInDocument();
                // insert a new line in order that the two documents do not get in one paragraph
                firstDocument.InsertInline(new Span(Environment.NewLine));

                // paste
                firstDocument.InsertFragment(contentFragment);
                MeasureAndArrangeInDefaultSize(secondDocument);

                // The export runs before the paged settings below are applied, so the saved HTML
                // holds the merged content.
                using (var stream = dialog.OpenFile())
                {
                    htmlFormatProvider.Export(firstDocument, stream);
                }
                firstDocument.Measure(RadDocument.MAX_DOCUMENT_SIZE);
                firstDocument.Arrange(new RectangleF(PointF.Empty, firstDocument.DesiredSize));

                // A 700 by 700 page with 55 padding on each side leaves 590 by 590 for content.
                firstDocument.LayoutMode = DocumentLayoutMode.Paged;
                firstDocument.DefaultPageLayoutSettings.Width = 700;
                firstDocument.DefaultPageLayoutSettings.Height = 700;
                firstDocument.SectionDefaultPageMargin = new Telerik.Windows.Documents.Layout.Padding(55);
                firstDocument.Sections.First.PageMargin = new Telerik.Windows.Documents.Layout.Padding(55);
                firstDocument.UpdateLayout();

                // Returns the book to its first page before the new source is bound.
                book.RightPageIndex = 0;

                // show the file
                this.viewManager.Document = firstDocument;
                this.bindingSource.Document = firstDocument;
                book.ItemsSource = bindingSource;
            }
        }
        private void button1_Click(object sender, RoutedEventArgs e)
        {
            MergeDocuments();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
        }
    }
}
