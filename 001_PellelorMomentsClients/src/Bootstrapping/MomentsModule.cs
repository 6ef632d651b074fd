using Autofac;
using Pellelor.Moments.Clients.Services;
using Pellelor.Moments.Clients.ViewModels;
using Pellelor.Moments.Clients.Views;
using Pellelor.XamarinTools.Core.Services;

namespace Pellelor.Moments.Clients.Bootstrapping
{
	public class MomentsModule : Module
	{
		protected override void Load(ContainerBuilder builder)
		{
			// One shared REST client for every call, bound to the gallery server base address.
			builder.RegisterType<Rest>()
				.As<IRest>()
				.WithParameter("baseAddress",
				"https://gallery-server.example"
				).SingleInstance();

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
