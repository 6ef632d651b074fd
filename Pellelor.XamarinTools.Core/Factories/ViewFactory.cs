using System;
using System.Collections.Generic;
using Autofac;
using Xamarin.Forms;
using Pellelor.XamarinTools.Core.ViewModels;

namespace Pellelor.XamarinTools.Core.Factories
{
	/// <summary>
	/// IViewFactory implementation.
	/// </summary>
	public class ViewFactory : IViewFactory
	{
		readonly IComponentContext _componentContext;
		/// <summary>
		/// Maps each view model type to the page type shown for it; filled by Register and read by
		/// every Resolve overload.
		/// </summary>
		readonly IDictionary<Type, Type> _map = new Dictionary<Type, Type>();

		/// <summary>
		/// The context is normally the container itself, because AutofacModule registers this
		/// factory as a single instance.
		/// </summary>
		public ViewFactory(IComponentContext componentContext)
		{
			_componentContext = componentContext;
		}

		/// <summary>
		/// Register a view model and view type to be resolved as a page.
		/// </summary>
		/// <typeparam name="TViewModel">View model registered in the IoC container.</typeparam>
		/// <typeparam name="TView">A class type descending from Xamarin.Forms.Page.</typeparam>
		public void Register<TViewModel, TView>()
			where TViewModel : class, IViewModel
			where TView : Page
		{
			// Registering the same view model twice overwrites the earlier page type, so the last
			// registration wins.
			_map[typeof(TViewModel)] = typeof(TView);
		}

		/// <summary>
		/// Resolves a view by model type.
		/// </summary>
		/// <typeparam name="TViewModel">A view model type.</typeparam>
		/// <param name="setStateAction">An action to be used when setting the state of the view model.</param>
		/// <returns>A Xamarin.Forms.Page.</returns>
		public Page Resolve<TViewModel>(Action<TViewModel> setStateAction = null)
			where TViewModel : class, IViewModel
		{
			TViewModel viewModel;
			return Resolve(out viewModel, setStateAction);
		}

		/// <summary>
		/// Resolves a new view model and its page, runs the optional state action, and binds the
		/// two together. The view model is handed back through the out parameter.
		/// </summary>
		public Page Resolve<TViewModel> (out TViewModel viewModel, Action<TViewModel> setStateAction = null)
            where TViewModel : class, IViewModel
		{
			try
			{
				// The view model is resolved before the page, so a view model that is not
				// registered fails before any page is built.
				viewModel = _componentContext.Resolve<TViewModel>();

				// Throws KeyNotFoundException when Register was never called for this view model
				// type.
				Type viewType = _map[typeof(TViewModel)];
				// The page type must also be registered in the container. A resolved type that is
				// not a Page gives null here.
				var viewInstance = _componentContext.Resolve(viewType) as Page;

				// Without an action, the view model keeps the state the container gave it.
				if (setStateAction != null) {
					viewModel.SetState<TViewModel> (setStateAction);
				}

				// The binding context is set last, so bindings first see the view model after its
				// state has been set.
				viewInstance.BindingContext = viewModel;

				return viewInstance;
			}
			catch (Exception) {
                throw;
			}
		}

		/// <summary>
		/// Uses the view model instance the caller passes in. Nothing is resolved for the view
		/// model, and no state action is run.
		/// </summary>
		public Page Resolve<TViewModel>(TViewModel viewModel)
            where TViewModel : class, IViewModel
		{
			Type viewType = _map[typeof(TViewModel)];
			var viewInstance = _componentContext.Resolve(viewType) as Page;

			viewInstance.BindingContext = viewModel;

			return viewInstance;
		}
	}
}
