using Pellelor.XamarinTools.Core.ViewModels;
using Xamarin.Forms;

namespace Pellelor.XamarinTools.Core.Views
{
	/// <summary>
	/// A ContentPage that hands its appearing and its back button to the view model bound to it.
	/// </summary>
	public class ViewModelPage : ContentPage
	{
		protected override void OnAppearing()
		{
			base.OnAppearing();
			(BindingContext as ViewModelBase)?.OnAppearing();
		}

		protected override bool OnBackButtonPressed()
		{
			var viewModel = BindingContext as ViewModelBase;
			return (viewModel != null && viewModel.OnBackButtonPressed()) || base.OnBackButtonPressed();
		}
	}
}
