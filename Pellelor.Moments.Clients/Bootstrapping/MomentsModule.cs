using Autofac;
using Pellelor.Moments.Clients.Services;
using Pellelor.Moments.Clients.ViewModels;
using Pellelor.Moments.Clients.Views;
using Pellelor.XamarinTools.Core.Services;
using Xamarin.Forms;

namespace Pellelor.Moments.Clients.Bootstrapping
{
	public class MomentsModule : Module
	{
		protected override void Load(ContainerBuilder builder)
		{
			// One shared REST client for every call, bound to the gallery server base address;
			// the MOMENTS_SERVER environment variable points it at another server.
			builder.RegisterType<Rest>()
				.As<IRest>()
				.WithParameter("baseAddress",
				System.Environment.GetEnvironmentVariable("MOMENTS_SERVER") ?? "https://gallery-server.example"
				).SingleInstance();

			// The crash reporter comes from the platform, as ILocalize does.
			builder.Register(context => DependencyService.Get<ICrittercism>())
				.As<ICrittercism>()
				.SingleInstance();
			builder.RegisterType<PhotoService>()
				.As<IPhotoService>()
				.SingleInstance();

			builder.RegisterType<ServerProxy>()
				.As<IServerProxy>()
				.SingleInstance();
			// View models and views are singletons, so each screen keeps its state across
			// navigations.
			builder.RegisterType<IntroductionViewModel>().SingleInstance();
			builder.RegisterType<ChangeGalleryViewModel>().SingleInstance();
			builder.RegisterType<MainViewModel>().SingleInstance();
			builder.RegisterType<UploadViewModel>().SingleInstance();

			builder.RegisterType<IntroductionView>().SingleInstance();
			builder.RegisterType<MainView>().SingleInstance();
			builder.RegisterType<UploadView>().SingleInstance();
			builder.RegisterType<ChangeGalleryView>().SingleInstance();
		}
	}
}
