/*
 * Code-behind that only builds the introduction page from its XAML.
 */
namespace Pellelor.Moments.Clients.Views
{
    public partial class IntroductionView
    {
        public IntroductionView()
        {
            InitializeComponent();
        }
    }
}
