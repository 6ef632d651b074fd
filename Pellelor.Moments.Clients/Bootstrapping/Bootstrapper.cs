/*
 * Sets up the Autofac container and the view-model-to-view mappings, then chooses the first page
 * from values saved in Application.Current.Properties. With no "Gallery" key the introduction
 * screen opens. With a "Gallery" key and a non-null "Photo", the upload screen opens on that
 * image; otherwise the main screen opens. The chosen page is wrapped in a NavigationPage and set
 * on the Application passed to SetApplication.
 */
using Autofac;
using Pellelor.Moments.Clients.ViewModels;
using Pellelor.Moments.Clients.Views;
using Pellelor.XamarinTools.Core.Bootstrapping;
using Pellelor.XamarinTools.Core.Factories;
using Pellelor.XamarinTools.Core.Services;
using Xamarin.Forms;

namespace Pellelor.Moments.Clients.Bootstrapping
{
    public class Bootstrapper : AutofacBootstrapper
    {
        /// <summary>
        /// Static and only set by SetApplication, so SetApplication must be called before
        /// ConfigureApplication runs, or assigning MainPage throws.
        /// </summary>
        private static Application _application;

        public void SetApplication(Application application)
        {
            _application = application;
        }

        protected override void ConfigureContainer(ContainerBuilder builder)
        {
            // Base registrations come first, then MomentsModule adds the app's services, view
            // models and views, all as single instances.
            base.ConfigureContainer(builder);
            builder.RegisterModule<MomentsModule>();
        }

		protected override void RegisterViews(IViewFactory viewFactory)
		{
			// Each pairing lets viewFactory.Resolve on the view model type return the matching
			// page.
			viewFactory.Register<IntroductionViewModel, IntroductionView>();
			viewFactory.Register<MainViewModel, MainView>();
			viewFactory.Register<ChangeGalleryViewModel, ChangeGalleryView>();
			viewFactory.Register<UploadViewModel, UploadView>();
		}

        protected override void ConfigureApplication(IContainer container)
        {
            var viewFactory = container.Resolve<IViewFactory>();

            Page mainPage;
            if (!Application.Current.Properties.ContainsKey("Gallery"))
            {
                mainPage = viewFactory.Resolve<IntroductionViewModel>();
            }
            else
            {
                if (Application.Current.Properties.ContainsKey("Photo") &&
                    Application.Current.Properties["Photo"] != null)
                {
                    mainPage = viewFactory.Resolve<UploadViewModel>(viewmodel =>
                    {
                        // The stored "Photo" value must be a byte array, or this cast throws.
                        viewmodel.Image = (byte[]) Application.Current.Properties["Photo"];
                        viewmodel.IsRoot = true;
                    });
                }
                else
                {
                    mainPage = viewFactory.Resolve<MainViewModel>();
                }
            }
			var nav = new NavigationPage(mainPage);
			_application.MainPage = nav;
        }
    }
}
