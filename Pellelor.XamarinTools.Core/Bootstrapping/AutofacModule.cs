/*
 * Registers the view factory and the navigator as shared single instances. It also registers the
 * current main page's navigation object, which is read once, on first resolution.
 */
using Autofac;
using Pellelor.XamarinTools.Core.Factories;
using Pellelor.XamarinTools.Core.Services;
using Xamarin.Forms;

namespace Pellelor.XamarinTools.Core.Bootstrapping
{
    public class AutofacModule : Autofac.Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            builder.RegisterType<ViewFactory>().As<IViewFactory>().SingleInstance();
            builder.RegisterType<Navigator>().As<INavigator>().SingleInstance();
            // Application.Current.MainPage must already be set when INavigation is first resolved;
            // Navigator takes it as Lazy, so that moment is its first navigation call.
            builder.Register((context) => { return Application.Current.MainPage.Navigation; } ).SingleInstance();
        }
    }
}
