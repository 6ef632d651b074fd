/*
 * Drives the upload screen, which shows a photo, lets the user edit a description and sends the
 * photo, gallery and description to the server proxy. The caller sets Image, which resizes the
 * bytes and mirrors them into Application.Current.Properties under "Photo". The description is
 * mirrored under "PhotoDescription", and Gallery is read from "Gallery". Upload on success, Cancel
 * and the back button each clear the two photo entries so a later visit starts fresh. IsRoot and
 * IsModal, set by whoever opens the screen, choose how Upload and Cancel leave it; the base
 * class's IsLoading guards Upload against repeats.
 */
using System;
using System.IO;
using System.Windows.Input;
using Acr.UserDialogs;
using Pellelor.Moments.Clients.Models;
using Pellelor.Moments.Clients.Services;
using Pellelor.Moments.Clients.Resources;
using Pellelor.XamarinTools.Core.Services;
using Pellelor.XamarinTools.Core.ViewModels;
using Xamarin.Forms;

namespace Pellelor.Moments.Clients.ViewModels
{
    public class UploadViewModel
        : ViewModelBase
    {
        /// <summary>
        /// Static and replaced by each constructor call, so all instances use the most recently
        /// injected services.
        /// </summary>
        private static INavigator _navigator;
        private static ICrittercism _crittercism;
        private static IPhotoService _photoService;
        private static IServerProxy _serverProxy;

        private ImageSource _photo;
        private byte[] _image;
        private string _gallery;
        private string _description;

        public ICommand UploadCommand { get; protected set; }

        public ICommand CancelCommand { get; protected set; }

        public bool IsRoot { get; set; }

        public bool IsModal { get; set; }

        public ImageSource Photo
        {
            get
            {
                try
                {
                    // A new ImageSource is built from the current bytes on every read, and its
                    // factory opens a fresh MemoryStream each time the image loads. When _image is
                    // null, the last assigned ImageSource is returned.
                    if (_image != null)
                    {
                        _photo = ImageSource.FromStream(() => new MemoryStream(_image));
                    }
                }
                catch (Exception e)
                {
                    _crittercism.LeaveBreadcrumb("Failed to convert image to photo.");
                    _crittercism.LogHandledException(e);
                }

                return _photo;
            }

            set
            {
                if (_photo != value)
                {
                    _photo = value;
                    OnPropertyChanged("Photo");
                }
            }
        }

        public byte[] Image
        {
            get
            {
                return _image;
            }

            set
            {
                // Arrays compare by reference, so assigning the same array again does nothing,
                // while an equal copy is processed again.
                if (_image != value)
                {
                    // Stored before resizing so that, if Resize throws, the original bytes remain
                    // for display and upload.
                    _image = value;

                    try
                    {
                        // The photo service is given 800 by 800 bounds, and the bytes it returns
                        // replace the original and are kept in the app properties.
                        _image = _photoService.Resize(value, 800, 800);
                        Application.Current.Properties["Photo"] = _image;
                    }
                    catch (Exception e)
                    {
                        _crittercism.LeaveBreadcrumb("Failed to resize image.");
                        _crittercism.LogHandledException(e);
                        // On failure both stored entries are cleared, so no earlier photo or
                        // description is picked up later.
                        Application.Current.Properties["Photo"] = null;
                        Application.Current.Properties["PhotoDescription"] = null;
                    }

                    // Raises Photo rather than Image, so listeners re-read the Photo getter, which
                    // rebuilds the ImageSource from the new bytes.
                    OnPropertyChanged("Photo");
                }
            }
        }

        public override void OnAppearing()
        {
            _crittercism.LeaveBreadcrumb("[UploadViewModel] OnAppearing");

            // Applied through the setter, so the stored gallery is upper-cased and cut to 20
            // characters here as well.
            Gallery = (string)Application.Current.Properties["Gallery"];
            // Only the field is cleared. Because the getter refills a blank field from
            // "PhotoDescription", a description still stored there reappears when the change is
            // raised.
            _description = string.Empty;
            OnPropertyChanged("Description");
        }

        public override bool OnBackButtonPressed()
        {
            _crittercism.LeaveBreadcrumb("[UploadViewModel] OnBackButtonPressed");

            // make sure we pickup new photo next time we come to this screen
            Application.Current.Properties["Photo"] = null;
            Application.Current.Properties["PhotoDescription"] = null;
            return true;
        }

        public UploadViewModel(INavigator navigator, 
                               IPhotoService photoService,
                               IServerProxy serverProxy,
                               ICrittercism crittercism)
        {
            _navigator = navigator;
            _photoService = photoService;
            _serverProxy = serverProxy;
            _crittercism = crittercism;

            _crittercism.LeaveBreadcrumb("[UploadViewModel] .ctor");

            UploadCommand = new Command(Upload);
            CancelCommand = new Command(Cancel);
        }

        private async void Upload()
        {
            if (IsLoading)
            {
                return;
            }

            IsLoading = true;

            _crittercism.LeaveBreadcrumb("[UploadViewModel] Uploading photo...");

            // Image holds the resized bytes, or the original bytes if resizing failed.
            var status = await _serverProxy.UploadPhoto(Gallery, Image, Description);

            _crittercism.LeaveBreadcrumb(string.Format("[UploadViewModel] UploadPhoto returned: {0}", status));

            // Ok, ConnectionError and VersionError each get their own handling; any other status
            // shows the generic upload-failed alert.
            switch (status)
            {
                case Status.Ok:
                    _crittercism.LeaveBreadcrumb("[UploadViewModel] Service returned: Ok.");

                    // make sure we pickup new photo next time we come to this screen
                    Application.Current.Properties["Photo"] = null;
                    Application.Current.Properties["PhotoDescription"] = null;

                    // On success IsLoading is released only after the navigation in this callback
                    // finishes, so Upload stays blocked until the screen is left; the error
                    // branches release it at once.
                    Device.BeginInvokeOnMainThread(async () => {
                        // FromArgb with three arguments gives an opaque colour from red, green and
                        // blue parts; the toast lasts two seconds.
                        UserDialogs.Instance.Toast(new ToastConfig(AppResources.Alert_UploadOk_Message)
                        {
                            BackgroundColor = System.Drawing.Color.FromArgb(0, 124, 209),
                            Duration = new TimeSpan(0, 0, 2),
                        });
                        // IsRoot is tested before IsModal, so a root screen uses
                        // ReplaceRootAndPopAsync even if IsModal is also set; each flag is cleared
                        // after it is used.
                        if (IsRoot)
                        {
                            await _navigator.ReplaceRootAndPopAsync<MainViewModel>();
                            IsRoot = false;
                        }
                        else if (IsModal)
                        {
                            await _navigator.PopModalAsync();
                            IsModal = false;
                        }
                        else
                        {
                            // A plain pushed screen pops to the root here, whereas Cancel pops
                            // only one page.
                            await _navigator.PopToRootAsync();
                        }

                        IsLoading = false;
                    });
                    break;

                case Status.ConnectionError:
                    _crittercism.LeaveBreadcrumb("[UploadViewModel] Service returned: ConnectionError.");

                    IsLoading = false;
                    Device.BeginInvokeOnMainThread(async () => 
                        await UserDialogs.Instance.AlertAsync(AppResources.Alert_ConnectionError_Message,
                                                              AppResources.Alert_ConnectionError_Title,
                                                              AppResources.ButtonOk));
                    break;

                case Status.VersionError:
                    _crittercism.LeaveBreadcrumb("[UploadViewModel] Service returned: VersionError.");

                    IsLoading = false;
                    Device.BeginInvokeOnMainThread(async () => 
                        await UserDialogs.Instance.AlertAsync(AppResources.Alert_VersionError_Message,
                                                              AppResources.Alert_VersionError_Title,
                                                              AppResources.ButtonOk));
                    break;

                default:
                    _crittercism.LeaveBreadcrumb("[UploadViewModel] Service returned: NotOk (default).");

                    IsLoading = false;
                    Device.BeginInvokeOnMainThread(async () => 
                        await UserDialogs.Instance.AlertAsync(AppResources.Alert_UploadFailed_Message,
                                                              AppResources.Alert_UploadFailed_Title,
                                                              AppResources.ButtonOk));
                    break;
            }
        }

        /// <summary>
        /// Clears the stored photo and description, then leaves in the same IsRoot-then-IsModal
        /// order as a successful upload.
        /// </summary>
        private async void Cancel()
        {
            _crittercism.LeaveBreadcrumb("[UploadViewModel] Cancel");

            // make sure we pickup new photo next time we come to this screen
            Application.Current.Properties["Photo"] = null;
            Application.Current.Properties["PhotoDescription"] = null;

            if (IsRoot)
            {
                await _navigator.ReplaceRootAndPopAsync<MainViewModel>();
                IsRoot = false;
            } 
            else
            {
                if (IsModal)
                {
                    await _navigator.PopModalAsync();
                    IsModal = false;
                }
                else
                {
                    await _navigator.PopAsync();
                }
            }
        }

        public string Gallery
        {
            get
            {
                if (string.IsNullOrWhiteSpace(_gallery) 
                    && Application.Current.Properties.ContainsKey("Gallery"))
                {
                    _gallery = (string)Application.Current.Properties["Gallery"];
                }

                // Unlike MainViewModel there is no placeholder: a blank or missing gallery is
                // returned as it is, possibly null, and that is what Upload sends.
                return _gallery;
            }

            set
            {
                // Same normalisation as MainViewModel.Gallery: upper case, at most 20 characters,
                // and null becomes empty.
                var gallery = value != null ? value.ToUpper() : string.Empty;
                if (gallery.Length > 20)
                {
                    gallery = gallery.Substring(0,20);
                }
                if (_gallery != gallery)
                {
                    _gallery = gallery;
                    OnPropertyChanged("Gallery");
                }
            }
        }

        public string Description
        {
            get
            {
                // Falls back to the stored description whenever the field is blank, so text typed
                // earlier survives the clearing in OnAppearing.
                if (string.IsNullOrWhiteSpace(_description) 
                    && Application.Current.Properties.ContainsKey("PhotoDescription"))
                {
                    _description = (string)Application.Current.Properties["PhotoDescription"];
                }

                return _description;
            }

            set
            {
                if (_description != value)
                {
                    _description = value;
                    // Cut to 100 characters, so a 130-character entry keeps its first 100; the
                    // truncated text is what gets stored and raised.
                    if (_description.Length > 100)
                    {
                        _description = _description.Substring(0, 100);
                    }
                    // Written through on every change, so the text stays until Upload, Cancel or
                    // the back button clears the entry.
                    Application.Current.Properties["PhotoDescription"] = _description;
                    OnPropertyChanged("Description");
                }
            }
        }
    }
}
