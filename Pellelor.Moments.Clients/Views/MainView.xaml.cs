/*
 * Code-behind that only builds the main page from its XAML.
 */
namespace Pellelor.Moments.Clients.Views
{
    public partial class MainView
    {
        public MainView()
        {
            InitializeComponent();
        }
    }
}
