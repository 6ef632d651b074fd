using System;
using Pellelor.XamarinTools.Core.ViewModels;
using Xamarin.Forms;

namespace Pellelor.XamarinTools.Core.Factories
{
	public interface IViewFactory
	{		
		/// <summary>
		/// Register a view model and view type to be resolved as a page.
		/// </summary>
		/// <typeparam name="TViewModel">View model registered in the IoC container.</typeparam>
		/// <typeparam name="TView">A class type descending from Xamarin.Forms.Page.</typeparam>
		void Register<TViewModel, TView>()
			where TViewModel : class, IViewModel
			where TView : Page;

		/// <summary>
		/// Resolves a view by model type.
		/// </summary>
		/// <typeparam name="TViewModel">A view model type.</typeparam>
		/// <param name="setStateAction">An action to be used when setting the state of the view model.</param>
		/// <returns>A Xamarin.Forms.Page.</returns>
		Page Resolve<TViewModel>(Action<TViewModel> setStateAction = null)
			where TViewModel : class, IViewModel;
		
		/// <summary>
		/// Returns the page and sets viewModel to the instance bound to it.
		/// </summary>
		Page Resolve<TViewModel> (out TViewModel viewModel, Action<TViewModel> setStateAction = null)
            where TViewModel : class, IViewModel;

		/// <summary>
		/// Binds the given instance as it is, without resolving or changing state.
		/// </summary>
		Page Resolve<TViewModel>(TViewModel viewModel)
            where TViewModel : class, IViewModel;
	}
}
