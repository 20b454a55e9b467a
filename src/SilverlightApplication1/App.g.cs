// What the Silverlight build makes of App.xaml, whose resources are empty.
namespace SilverlightApplication1
{
    public partial class App
    {
        public void InitializeComponent()
        {
        }
    }
}
