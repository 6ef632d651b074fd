/*
 * Code-behind that only builds the upload page from its XAML.
 */
namespace Pellelor.Moments.Clients.Views
{
    public partial class UploadView
    {
        public UploadView()
        {
            InitializeComponent();
        }
    }
}
