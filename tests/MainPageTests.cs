/*
 * Runs App through the stub plug-in and checks the merge from three sides: MergeAndShow feeds the
 * save dialog's answer through standard input, clicks the button and hands back the book, and each
 * test inspects the saved file, the book's pages or standard error.
 */
using System;
using System.IO;
using System.Linq;
using Telerik.Windows.Controls;
using Xunit;

namespace SilverlightApplication1.Tests
{
    public class MainPageTests
    {
        // Starts App as the plug-in does, answers the save dialog and clicks "Merge and Show".
        static RadBook MergeAndShow(string answer)
        {
            RadBook book = null;
            // The stub dialog reads one line, and an empty answer makes ShowDialog return false,
            // as a cancel does.
            Console.SetIn(new StringReader(answer + Environment.NewLine));
            new App().Run(page =>
            {
                ((RadButton)page.FindName("buttonMergeAndShow")).OnClick();
                book = (RadBook)page.FindName("book");
            });
            return book;
        }

        [Fact]
        public void MergeAndShowSavesAndShowsTheSecondDocumentAfterTheFirst()
        {
            string[] lines = { "First document", "Text of HtmlDoc1.", "Second document", "Text of HtmlDoc2." };
            string path = Path.GetTempFileName();
            RadBook book = MergeAndShow(path);
            Assert.Equal("<html><body><p>" + string.Join("</p><p>", lines) + "</p></body></html>", File.ReadAllText(path));
            // Single requires the whole merged text to land on one page.
            Assert.Equal(string.Join(Environment.NewLine, lines), book.ItemsSource.Cast<string>().Single());
        }

        [Fact]
        public void CancelSavesNothingAndLeavesTheBookEmpty()
        {
            Assert.Null(MergeAndShow("").ItemsSource);
        }

        [Fact]
        public void AnUnhandledErrorIsReportedToThePageScriptAndTheRunGoesOn()
        {
            var error = new StringWriter();
            Console.SetError(error);
            // File.Create throws for a path inside a folder that does not exist, so the click's
            // error goes unhandled.
            MergeAndShow(Path.Combine(Path.GetTempPath(), "no such folder", "merged.html"));
            Assert.StartsWith("throw new Error(\"Unhandled Error in Silverlight Application ", error.ToString());
        }
    }
}
