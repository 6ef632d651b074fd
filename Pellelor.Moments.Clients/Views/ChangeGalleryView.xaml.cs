/*
 * Code-behind that only builds the gallery page from its XAML.
 */
namespace Pellelor.Moments.Clients.Views
{
    public partial class ChangeGalleryView
    {
        public ChangeGalleryView()
        {
            InitializeComponent();
        }
    }
}
