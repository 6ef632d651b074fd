using Pellelor.Moments.Clients.Bootstrapping;
using Xamarin.Forms;

namespace Pellelor.Moments.Clients
{
    /// <summary>
    /// The application: the bootstrapper registers everything and sets the first page.
    /// </summary>
    public class App : Application
    {
        public App()
        {
            var bootstrapper = new Bootstrapper();
            bootstrapper.SetApplication(this);
            bootstrapper.Run();
        }
    }
}
