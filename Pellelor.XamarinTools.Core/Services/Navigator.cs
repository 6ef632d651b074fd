using System;
using System.Threading.Tasks;
using Pellelor.XamarinTools.Core.Factories;
using Pellelor.XamarinTools.Core.ViewModels;
using Xamarin.Forms;

namespace Pellelor.XamarinTools.Core.Services
{
	/// <summary>
	/// INavigator implementation.
	/// </summary>
	public class Navigator : INavigator
	{
		/// <summary>
		/// Lazy defers resolving INavigation until the first navigation call, which happens after
		/// MainPage exists.
		/// </summary>
		readonly Lazy<INavigation> _navigation;
		readonly IViewFactory _viewFactory;

		public Navigator(Lazy<INavigation> navigation, IViewFactory viewFactory)
		{
			_navigation = navigation;
			_viewFactory = viewFactory;
		}

		INavigation Navigation { get { return _navigation.Value; } }

		/// <summary>
		/// Pops the top page off the stack.
		/// </summary>
		public async Task<IViewModel> PopAsync()
		{
			var page = await Navigation.PopAsync();
			// Null when the popped page's binding context is not an IViewModel.
			return page.BindingContext as IViewModel;
		}

		/// <summary>
		/// Pops the first modally pushed page off the stack.
		/// </summary>
		public async Task<IViewModel> PopModalAsync()
		{
			var page = await Navigation.PopModalAsync();
			// Returns null for the same reason as PopAsync.
			return page.BindingContext as IViewModel;
		}

		/// <summary>
		/// Pops to root page regardless of page stack.
		/// </summary>
		public async Task PopToRootAsync()
		{
			await Navigation.PopToRootAsync();
		}

		/// <summary>
		/// Pushes the view for the specified view model onto the navigation stack.
		/// </summary>
		/// <typeparam name="TViewModel">The view model type.</typeparam>
		/// <param name="setStateAction">An action to set the view model state.</param>
		/// <returns>The view model instance.</returns>
		public async Task<TViewModel> PushAsync<TViewModel>(Action<TViewModel> setStateAction = null)
			where TViewModel : class, IViewModel
		{
			TViewModel viewModel;
			// The page is built and bound before it is pushed, so a failed resolve leaves the
			// stack unchanged.
			var viewInstance = _viewFactory.Resolve(out viewModel, setStateAction);
			await Navigation.PushAsync(viewInstance);

			return viewModel;
		}

		/// <summary>
		/// Pushes the specified TViewModel viewmodel and its related view onto the navigation stack.
		/// </summary>
		/// <returns>The view model instance.</returns>
		/// <param name="viewModel">The view model instance.</param>
		/// <typeparam name="TViewModel">The 1st type parameter.</typeparam>
		public async Task<TViewModel> PushAsync<TViewModel>(TViewModel viewModel)
			where TViewModel : class, IViewModel
		{
			var viewInstance = _viewFactory.Resolve(viewModel);
			await Navigation.PushAsync(viewInstance);

			return viewModel;
		}

		/// <summary>
		/// Pushes the view for the specified view model onto the modal navigation stack.
		/// </summary>
		/// <typeparam name="TViewModel">The view model type.</typeparam>
		/// <param name="setStateAction">An action to set the view model state.</param>
		/// <returns>The view model instance.</returns>
		public async Task<TViewModel> PushModalAsync <TViewModel>(Action<TViewModel> setStateAction = null)
            where TViewModel : class, IViewModel
		{
			TViewModel viewModel;
			var viewInstance = _viewFactory.Resolve(out viewModel, setStateAction);
			await Navigation.PushModalAsync(viewInstance);
		
			return viewModel;
		}

		/// <summary>
		/// Pushes the view for the specified view model onto the modal navigation stack.
		/// </summary>
		/// <typeparam name="TViewModel">The view model type.</typeparam>
		/// <returns>The view model instance.</returns>
		public async Task<TViewModel> PushModalAsync <TViewModel>(TViewModel viewModel)
            where TViewModel : class, IViewModel
		{
			var viewInstance = _viewFactory.Resolve(viewModel);
			await Navigation.PushModalAsync(viewInstance);

			return viewModel;
		}

		/// <summary>
		/// Replaces the root view with a newly created one for the specified view model.
		/// </summary>
		/// <typeparam name="TViewModel">The view model type.</typeparam>
		/// <param name="setStateAction">An action to set the view model state.</param>
		/// <returns>The view model instance.</returns>
		public TViewModel ReplaceRootAsync<TViewModel>(Action<TViewModel> setStateAction = null)
            where TViewModel : class, IViewModel
		{
			TViewModel viewModel;
			var viewInstance = _viewFactory.Resolve(out viewModel, setStateAction);

			// Requires at least one page on the navigation stack. An empty stack throws
			// ArgumentOutOfRangeException.
			var rootPage = Navigation.NavigationStack[0];
			// The new page becomes the root. The old root and any pages above it stay on the
			// stack, and the visible page does not change.
			Navigation.InsertPageBefore(viewInstance, rootPage);

			return viewModel;
		}

		/// <summary>
		/// Replaces the root view with a newly created one for the specified view model.
		/// </summary>
		/// <typeparam name="TViewModel">The view model type.</typeparam>
		/// <returns>The view model instance.</returns>
		public TViewModel ReplaceRootAsync<TViewModel>(TViewModel viewModel)
            where TViewModel : class, IViewModel
		{
			var viewInstance = _viewFactory.Resolve(viewModel);

			var rootPage = Navigation.NavigationStack[0];
			Navigation.InsertPageBefore(viewInstance, rootPage);

			return viewModel;
		}

		/// <summary>
		/// Replaces the root view with a newly created one for the specified view model.
		/// Afterwards pops all pages to root.
		/// </summary>
		/// <typeparam name="TViewModel">The view model type.</typeparam>
		/// <returns>The view model instance.</returns>
		public async Task<TViewModel> ReplaceRootAndPopAsync<TViewModel> (TViewModel viewModel)
            where TViewModel : class, IViewModel
		{
			var viewInstance = _viewFactory.Resolve(viewModel);

			var rootPage = Navigation.NavigationStack[0];
			// The insert comes before the pop, so popping to root shows the new page. The old root
			// is left just above it.
			Navigation.InsertPageBefore(viewInstance, rootPage);

			// After this, the new page is visible with the old root still above it on the stack.
			await PopToRootAsync();

			return viewModel;
		}

		/// <summary>
		/// Replaces the root view with a newly created one for the specified view model.
		/// Afterwards pops all pages to root.
		/// </summary>
		/// <typeparam name="TViewModel">The view model type.</typeparam>
		/// <param name="setStateAction">An action to set the view model state.</param>
		/// <returns>The view model instance.</returns>
		public async Task<TViewModel> ReplaceRootAndPopAsync<TViewModel>(Action<TViewModel> setStateAction = null)
            where TViewModel : class, IViewModel
		{
			TViewModel viewModel;
			var viewInstance = _viewFactory.Resolve(out viewModel, setStateAction);

			var rootPage = Navigation.NavigationStack[0];
			Navigation.InsertPageBefore(viewInstance, rootPage);

			await PopToRootAsync();

			return viewModel;
		}
	}
}
