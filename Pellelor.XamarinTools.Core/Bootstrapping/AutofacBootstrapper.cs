using System.Linq;
using Autofac;
using Pellelor.XamarinTools.Core.Factories;
using Pellelor.XamarinTools.Core.ViewModels;

namespace Pellelor.XamarinTools.Core.Bootstrapping
{
    /// <summary>
    /// A class that contain all the registrations in the app.
    /// 
    /// This class should be inherited into a solution specific class
    /// and its virtual methods should be overridden.
    /// </summary>
    public abstract class AutofacBootstrapper
    {
        /// <summary>
        /// In this method the overriding class registers all the viewmodels and the views.
        /// </summary>
        /// <param name="viewFactory">The view factory instance</param>
        protected abstract void RegisterViews(IViewFactory viewFactory);

        /// <summary>
        /// In this method the overriding class register all the services and initial viewmodels in the app.
        /// </summary>
        /// <param name="container">The container instance</param>
        protected abstract void ConfigureApplication(IContainer container);

        /// <summary>
        /// A method that is used by autofac to initialize itself.
        /// </summary>
        public void Run()
        {
            // The order matters. IViewFactory is only available after Build, and views are
            // registered before ConfigureApplication so that it can already navigate.
            var builder = new ContainerBuilder();    
            ConfigureContainer(builder);
            // The built container is not stored here, so only the overrides receive it.
            var container = builder.Build();
            // ConfigureContainer must register AutofacModule or another IViewFactory registration,
            // or this call fails.
            var viewFactory = container.Resolve<IViewFactory>();
            RegisterViews( viewFactory );
            ConfigureApplication( container );
        }

        /// <summary>
        /// A virtual method that will be called from the <see cref="Run"/> message.
        /// This method should be overridden so that the app can register itself with autofac.
        /// </summary>
        /// <param name="builder"></param>
        protected virtual void ConfigureContainer(ContainerBuilder builder)
        {
            // Overrides that register their own types should call this base method, or the
            // factory, navigator and navigation registrations are lost.
            builder.RegisterModule<AutofacModule>();
        }
    }
}
