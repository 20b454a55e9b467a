// Stand-in for the Silverlight plug-in and runtime: Run does the plug-in's part.
using System;
using System.IO;
using System.Reflection;

namespace System.Windows
{
    public class Application
    {
        public event EventHandler<StartupEventArgs> Startup;
        public event EventHandler Exit;
        public event EventHandler<ApplicationUnhandledExceptionEventArgs> UnhandledException;

        public UIElement RootVisual { get; set; }

        // "/Assembly;component/Folder\File" is the manifest resource "Assembly.Folder.File".
        public static StreamResourceInfo GetResourceStream(Uri uriResource)
        {
            string[] parts = uriResource.OriginalString.TrimStart('/').Split(";component/");
            string name = parts[0] + "." + parts[1].Replace('\\', '.').Replace('/', '.');
            return new StreamResourceInfo(Assembly.Load(parts[0]).GetManifestResourceStream(name));
        }

        // The plug-in's part: start, load the page, hand it to the user, report what is left unhandled, exit.
        public void Run(Action<UIElement> user)
        {
            try
            {
                Startup?.Invoke(this, new StartupEventArgs());
                RootVisual.OnLoaded();
                user(RootVisual);
            }
            catch (Exception exception)
            {
                var args = new ApplicationUnhandledExceptionEventArgs { ExceptionObject = exception };
                UnhandledException?.Invoke(this, args);
                if (!args.Handled)
                {
                    throw;
                }
            }
            Exit?.Invoke(this, EventArgs.Empty);
        }
    }

    public class StartupEventArgs : EventArgs
    {
    }

    public class ApplicationUnhandledExceptionEventArgs : EventArgs
    {
        public Exception ExceptionObject { get; set; }
        public bool Handled { get; set; }
    }

    public record StreamResourceInfo(Stream Stream);

    public class Deployment
    {
        public static Deployment Current { get; } = new Deployment();
        public Dispatcher Dispatcher { get; } = new Dispatcher();
    }

    /// <summary>
    /// Silverlight queues the action for the UI thread; here it has finished before BeginInvoke
    /// returns.
    /// </summary>
    public class Dispatcher
    {
        // No other thread here: the action runs at once.
        public void BeginInvoke(Action action) => action();
    }

    public class RoutedEventArgs : EventArgs
    {
    }

    public class UIElement
    {
        public event EventHandler<RoutedEventArgs> Loaded;

        internal void OnLoaded() => Loaded?.Invoke(this, new RoutedEventArgs());

        // The named elements are the fields that the build generates from the XAML.
        public object FindName(string name) => GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic)?.GetValue(this);
    }
}

namespace System.Windows.Controls
{
    public class UserControl : UIElement
    {
    }

    public class SaveFileDialog
    {
        string path;

        /// <summary>
        /// Silverlight shows a file dialog; this reads a path from standard input, an empty line
        /// meaning cancel.
        /// </summary>
        public bool? ShowDialog()
        {
            Console.Write("Save as: ");
            path = Console.ReadLine();
            return !string.IsNullOrEmpty(path);
        }

        public Stream OpenFile() => File.Create(path);
    }
}

namespace System.Windows.Browser
{
    public static class HtmlPage
    {
        public static HtmlWindow Window { get; } = new HtmlWindow();
    }

    public class HtmlWindow
    {
        // No script engine: the script goes to standard error, the page's script console.
        public void Eval(string code) => Console.Error.WriteLine(code);
    }
}
