using System;
using System.Threading.Tasks;
using Pellelor.XamarinTools.Core.ViewModels;

namespace Pellelor.XamarinTools.Core.Services
{
    /// <summary>
    /// Page navigation driven by view model types. The page for each view model comes from
    /// IViewFactory.
    /// </summary>
    public interface INavigator
    {
		/// <summary>
		/// Pops the top page off the stack.
		/// </summary>
		Task<IViewModel> PopAsync();

		/// <summary>
		/// Pops the first modally pushed page off the stack.
		/// </summary>
		Task<IViewModel> PopModalAsync();

		/// <summary>
		/// Pops to root page regardless of page stack.
		/// </summary>
		Task PopToRootAsync();

		/// <summary>
		/// Pushes the view for the specified view model onto the navigation stack.
		/// </summary>
		/// <typeparam name="TViewModel">The view model type.</typeparam>
		/// <param name="setStateAction">An action to set the view model state.</param>
		/// <returns>The view model instance.</returns>
		Task<TViewModel> PushAsync<TViewModel>(Action<TViewModel> setStateAction = null)
			where TViewModel : class, IViewModel;

		/// <summary>
		/// Pushes the specified TViewModel viewmodel and its related view onto the navigation stack.
		/// </summary>
		/// <returns>The view model instance.</returns>
		/// <param name="viewModel">The view model instance.</param>
		/// <typeparam name="TViewModel">The 1st type parameter.</typeparam>
		Task<TViewModel> PushAsync<TViewModel>(TViewModel viewModel)
			where TViewModel : class, IViewModel;

		/// <summary>
		/// Pushes the view for the specified view model onto the modal navigation stack.
		/// </summary>
		/// <typeparam name="TViewModel">The view model type.</typeparam>
		/// <param name="setStateAction">An action to set the view model state.</param>
		/// <returns>The view model instance.</returns>
		Task<TViewModel> PushModalAsync <TViewModel>(Action<TViewModel> setStateAction = null)
            where TViewModel : class, IViewModel;

		/// <summary>
		/// Pushes the view for the specified view model onto the modal navigation stack.
		/// </summary>
		/// <typeparam name="TViewModel">The view model type.</typeparam>
		/// <returns>The view model instance.</returns>
		Task<TViewModel> PushModalAsync <TViewModel>(TViewModel viewModel)
            where TViewModel : class, IViewModel;

		/// <summary>
		/// Replaces the root view with a newly created one for the specified view model.
		/// </summary>
		/// <typeparam name="TViewModel">The view model type.</typeparam>
		/// <param name="setStateAction">An action to set the view model state.</param>
		/// <returns>The view model instance.</returns>
		TViewModel ReplaceRootAsync<TViewModel>(Action<TViewModel> setStateAction = null)
            where TViewModel : class, IViewModel;

		/// <summary>
		/// Replaces the root view with a newly created one for the specified view model.
		/// </summary>
		/// <typeparam name="TViewModel">The view model type.</typeparam>
		/// <returns>The view model instance.</returns>
		TViewModel ReplaceRootAsync<TViewModel>(TViewModel viewModel)
            where TViewModel : class, IViewModel;

		/// <summary>
		/// Replaces the root view with a newly created one for the specified view model.
		/// Afterwards pops all pages to root.
		/// </summary>
		/// <typeparam name="TViewModel">The view model type.</typeparam>
		/// <returns>The view model instance.</returns>
		Task<TViewModel> ReplaceRootAndPopAsync<TViewModel> (TViewModel viewModel)
            where TViewModel : class, IViewModel;

		/// <summary>
		/// Replaces the root view with a newly created one for the specified view model.
		/// Afterwards pops all pages to root.
		/// </summary>
		/// <typeparam name="TViewModel">The view model type.</typeparam>
		/// <param name="setStateAction">An action to set the view model state.</param>
		/// <returns>The view model instance.</returns>
		Task<TViewModel> ReplaceRootAndPopAsync<TViewModel> (Action<TViewModel> setStateAction = null)
            where TViewModel : class, IViewModel;
	}
}
