#:project ../src/SilverlightApplication1
// Does the Silverlight plug-in's part: starts App, clicks "Merge and Show", prints each page of the book.
using System;
using SilverlightApplication1;
using Telerik.Windows.Controls;

new App().Run(page =>
{
    ((RadButton)page.FindName("buttonMergeAndShow")).OnClick();
    int number = 0;
    // ItemsSource stays null when saving is cancelled; the empty array keeps the loop from
    // failing.
    foreach (string text in ((RadBook)page.FindName("book")).ItemsSource ?? Array.Empty<string>())
    {
        Console.WriteLine($"--- page {++number} ---{Environment.NewLine}{text}");
    }
});
