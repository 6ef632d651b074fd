/*
 * Drives the introduction screen, whose only command pushes the gallery screen and marks it as
 * first use.
 */
using System.Windows.Input;
using Pellelor.XamarinTools.Core.Services;
using Pellelor.XamarinTools.Core.ViewModels;
using Xamarin.Forms;

namespace Pellelor.Moments.Clients.ViewModels
{
    /// <summary>
    /// Introduction screen view model, shown while no gallery is saved: Next opens the gallery
    /// screen in its first-use form.
    /// </summary>
    public class IntroductionViewModel
        : ViewModelBase
    {
        private readonly INavigator _navigator;
        private readonly ICrittercism _crittercism;

        public ICommand NextCommand { get; protected set; }

        public IntroductionViewModel(INavigator navigator,
                                     ICrittercism crittercism)
        {
            _navigator = navigator;
            _crittercism = crittercism;

            _crittercism.LeaveBreadcrumb("[IntroductionViewModel] .ctor");

            NextCommand = new Command(Next);
        }

        private async void Next()
        {
            _crittercism.LeaveBreadcrumb("[IntroductionViewModel] Navigating to new gallery...");

            // The callback sets the first-use flag on the gallery view model being pushed, so that
            // its OK replaces the root with the main screen instead of popping back here.
            await _navigator.PushAsync<ChangeGalleryViewModel>(viewmodel =>
            {
                viewmodel.IsFirstUse = true;
            });
        }
    }
}
