/*
 * Drives the gallery-code screen, whose OK and Cancel commands are bound from the view. OK waits
 * for the server proxy's verification and then acts on the status it returns. IsLoading, inherited
 * from ViewModelBase, also serves as the guard against a second OK while a check is pending. A
 * good code goes into Application.Current.Properties, and the first-use flag decides whether the
 * main screen becomes the new root or the screen simply pops. Any other status raises an alert,
 * which is posted to the main thread.
 */
using System.Windows.Input;
using Acr.UserDialogs;
using Pellelor.Moments.Clients.Models;
using Pellelor.Moments.Clients.Resources;
using Pellelor.Moments.Clients.Services;
using Pellelor.XamarinTools.Core.Services;
using Pellelor.XamarinTools.Core.ViewModels;
using Xamarin.Forms;

namespace Pellelor.Moments.Clients.ViewModels
{
    /// <summary>
    /// Gallery screen view model: verifies the typed gallery code on the server and saves it as the
    /// "Gallery" property. In its first-use form (opened from the introduction) the main screen then
    /// becomes the root; otherwise it goes back to the main screen.
    /// </summary>
    public class ChangeGalleryViewModel
        : ViewModelBase
    {
        private readonly INavigator _navigator;
        private readonly IServerProxy _serverProxy;
        private readonly ICrittercism _crittercism;

        private string _gallery;
        /// <summary>
        /// Decides the navigation after a good code; IntroductionViewModel sets it true when it
        /// pushes this screen.
        /// </summary>
        private bool _isFirstUse;

        public ICommand OkCommand { get; protected set; }

        public ICommand CancelCommand { get; protected set; }

        public bool IsFirstUse
        {
            get { return _isFirstUse; }
            set
            {
                if (_isFirstUse != value)
                {
                    _isFirstUse = value;
                    OnPropertyChanged("IsFirstUse");
                }
            }
        }

        public string Gallery
        {
            get { return _gallery; }
            set
            {
                if (_gallery != value)
                {
                    _gallery = value;
                    OnPropertyChanged("Gallery");
                }
            }
        }

        public ChangeGalleryViewModel(INavigator navigator,
                                      IServerProxy serverProxy,
                                      ICrittercism crittercism)
        {
            _navigator = navigator;
            _serverProxy = serverProxy;
            _crittercism = crittercism;

            _crittercism.LeaveBreadcrumb("[ChangeGalleryViewModel] .ctor");

            OkCommand = new Command(Ok);
            CancelCommand = new Command(Cancel);
        }

        private async void Ok()
        {
            // Commands are async void, so a second tap can arrive while the first one is still
            // waiting for the server; this flag makes that tap return at once.
            if (IsLoading)
            {
                return;
            }

            IsLoading = true;

            _crittercism.LeaveBreadcrumb("[ChangeGalleryViewModel] Verifying gallery...");

            // A blank code is refused without asking the server.
            var status = string.IsNullOrWhiteSpace(Gallery)
                ? Status.NotOk
                : await _serverProxy.VerifyGallery(Gallery);

            _crittercism.LeaveBreadcrumb(string.Format("[ChangeGalleryViewModel] VerifyGallery returned: {0}", status));

            // Cleared before the switch, so OK can be tapped again after any status, including one
            // that ends in an alert.
            IsLoading = false;

            switch (status)
            {
                case Status.Ok:
                    // This only stores the code in memory; Xamarin.Forms writes Properties out
                    // when the application goes to sleep or when it is asked to save them.
                    Application.Current.Properties["Gallery"] = Gallery;
                    if (IsFirstUse)
                    {
                        await _navigator.ReplaceRootAndPopAsync<MainViewModel>();
                        // Reset after the root swap, so a later OK on this same view model pops
                        // instead.
                        IsFirstUse = false;
                    }
                    else
                    {
                        await _navigator.PopAsync();
                    }
                    break;

                case Status.ConnectionError:
                    Alert(AppResources.Alert_ConnectionError_Message,
                          AppResources.Alert_ConnectionError_Title,
                          AppResources.ButtonOk);
                    break;

                case Status.VersionError:
                    Alert(AppResources.Alert_VersionError_Message,
                          AppResources.Alert_VersionError_Title,
                          AppResources.ButtonOk);
                    break;

                // Reached for NotOk, which also covers a blank code, and for any other status
                // value.
                default:
                    Alert(AppResources.Alert_InvalidGallery_Message,
                          AppResources.Alert_InvalidGallery_Title,
                          AppResources.Alert_InvalidGallery_ButtonOk);
                    break;
            }
        }

        private async void Cancel()
        {
            _crittercism.LeaveBreadcrumb("[ChangeGalleryViewModel] Cancel");

            await _navigator.PopAsync();
        }

        /// <summary>
        /// Posts the alert to the main thread and returns without waiting for it to be dismissed,
        /// so Ok finishes as soon as the alert is queued.
        /// </summary>
        private void Alert(string message, string title, string okText)
        {
            Device.BeginInvokeOnMainThread(async () =>
                await UserDialogs.Instance.AlertAsync(message, title, okText));
        }
    }
}
