// What the Silverlight build makes of MainPage.xaml: the named elements in use, the events.
using Telerik.Windows.Controls;

namespace SilverlightApplication1
{
    public partial class MainPage
    {
        internal DocumentViewManager viewManager;
        internal RadButton buttonMergeAndShow;
        internal RadBook book;

        public void InitializeComponent()
        {
            viewManager = new DocumentViewManager();
            buttonMergeAndShow = new RadButton();
            book = new RadBook();
            Loaded += UserControl_Loaded;
            buttonMergeAndShow.Click += button1_Click;
        }
    }
}
