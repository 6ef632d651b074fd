/*
 * Drives the start screen, from which the user takes or picks a photo and hands its bytes to the
 * upload screen, or opens the gallery-change screen. The three commands share the base class's
 * IsLoading flag as a busy guard: each returns at once while it is set and holds it while running,
 * so a second tap cannot start another flow. The gallery name lives in
 * Application.Current.Properties under "Gallery". The photo flows first call ValidGallery, which
 * redirects to the gallery-change screen when that entry is missing or blank. Progress and handled
 * exceptions are recorded through the injected ICrittercism service.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Input;
using Acr.UserDialogs;
using Pellelor.Moments.Clients.Resources;
using Pellelor.XamarinTools.Core.ViewModels;
using Pellelor.XamarinTools.Core.Services;
using Plugin.Media;
using Plugin.Media.Abstractions;
using Xamarin.Forms;

namespace Pellelor.Moments.Clients.ViewModels
{
    public class MainViewModel
        : ViewModelBase
    {
        /// <summary>
        /// Static, so every MainViewModel shares these and each constructor call replaces the
        /// values for all instances.
        /// </summary>
        private static INavigator _navigator;
        private static ICrittercism _crittercism;

        /// <summary>
        /// Backing value for Gallery; when it is blank, the getter falls back to the stored
        /// "Gallery" property.
        /// </summary>
        private string _gallery;

        public ICommand CapturePhotoCommand { get; protected set; }

        public ICommand ChoosePhotoCommand { get; protected set; }

        public ICommand ChangeGalleryCommand { get; protected set; }

        /// <summary>
        /// Re-reads the stored gallery each time the page shows, so a name chosen on the
        /// gallery-change screen appears after returning.
        /// </summary>
        public override void OnAppearing()
        {
            if (Application.Current.Properties.ContainsKey("Gallery"))
            {
                Gallery = (string)Application.Current.Properties["Gallery"];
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

                // Blank values display as a placeholder rather than an empty label, so callers
                // needing the real name must read the stored property, as ValidGallery does.
                return string.IsNullOrWhiteSpace(_gallery) ? "<not specified>" : _gallery;
            }

            set
            {
                // Normalises to upper case and at most 20 characters: "my holiday gallery 2015
                // photos" (30 characters) becomes "MY HOLIDAY GALLERY 2". Null becomes empty,
                // which the getter shows as the placeholder. Only the field changes; the stored
                // property is not written here.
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

        public MainViewModel(INavigator navigator,
                             ICrittercism crittercism)
        {
            _navigator = navigator;
            _crittercism = crittercism;

            _crittercism.LeaveBreadcrumb("[MainViewModel] .ctor");

            CapturePhotoCommand = new Command(CapturePhoto);
            ChoosePhotoCommand = new Command(ChoosePhoto);
            ChangeGalleryCommand = new Command(ChangeGallery);

            // Media plugin setup is queued onto the main thread and not awaited, so the
            // constructor returns before it completes.
            Device.BeginInvokeOnMainThread(async () => await CrossMedia.Current.Initialize());
        }

        /// <summary>
        /// Validates the gallery, checks that picking is supported, reads the picked file into a
        /// byte array and pushes the upload screen with it; a null result from the picker only
        /// leaves a breadcrumb.
        /// </summary>
        private async void ChoosePhoto()
        {
            if (IsLoading)
            {
                return;
            }

            IsLoading = true;

            _crittercism.LeaveBreadcrumb("[MainViewModel] Choose photo...");

            var valid = await ValidGallery();
            if (!valid)
            {
                IsLoading = false;
                return;
            }

            _crittercism.LeaveBreadcrumb("[MainViewModel] All camera components have been initialized.");

            if (!CrossMedia.Current.IsPickPhotoSupported)
            {
                _crittercism.LeaveBreadcrumb("[MainViewModel] Choose photo is not supported...");

                // The alert is queued on the main thread and not awaited, so the flag is cleared
                // while the alert may still be showing.
                Device.BeginInvokeOnMainThread(async () => 
                    await UserDialogs.Instance.AlertAsync(AppResources.Alert_NoChoosePhoto_Message,
                                                          AppResources.Alert_NoChoosePhoto_Title,
                                                          AppResources.ButtonOk));
                IsLoading = false;
                return;
            }

            try
            {
                var mediaFile = await CrossMedia.Current.PickPhotoAsync();

                _crittercism.LeaveBreadcrumb("[MainViewModel] Choose photo have finished.");

                if (mediaFile != null)
                {
                    byte[] image;
                    // The stream is copied into memory so the bytes outlive the media file, which
                    // is disposed inside the block before the using statements dispose the
                    // streams.
                    using (var memoryStream = new MemoryStream())
                    using (var stream = mediaFile.GetStream())
                    {
                        stream.CopyTo(memoryStream);
                        mediaFile.Dispose();
                        image = memoryStream.ToArray();
                    }

                    _crittercism.LeaveBreadcrumb("[MainViewModel] Navigating to upload using choosen photo.");

                    // The initializer sets Image on the new UploadViewModel, whose setter resizes
                    // the bytes and stores them in the app properties.
                    await _navigator.PushAsync<UploadViewModel>(viewmodel =>
                    {
                        viewmodel.Image = image;
                    });
                }
                else
                {
                    _crittercism.LeaveBreadcrumb("[MainViewModel] Empty file returned from PickPhotoAsync.");
                }
            }
            catch (Exception e)
            {
                _crittercism.LeaveBreadcrumb(string.Format("[MainViewModel] Choose photo failed: {0}", e.Message));
                // Exceptions from picking, copying or navigating are logged and swallowed, so the
                // command does not throw back into the UI.
                _crittercism.LogHandledException(e);
            }

            // Reached on the picked, cancelled and failed paths, so the busy flag is always released.
            IsLoading = false;
        }

        /// <summary>
        /// Same flow as ChoosePhoto but with the camera, which must be both available and able to
        /// take photos. The shot is taken at medium size into a "Moments" directory and also saved
        /// to the album.
        /// </summary>
        private async void CapturePhoto()
        {
            if (IsLoading)
            {
                return;
            }

            IsLoading = true;

            _crittercism.LeaveBreadcrumb("[MainViewModel] Capture photo...");

            var valid = await ValidGallery();
            if (!valid)
            {
                IsLoading = false;
                return;
            }

            _crittercism.LeaveBreadcrumb("[MainViewModel] All camera components have been initialized.");

            if (!CrossMedia.Current.IsCameraAvailable 
                || !CrossMedia.Current.IsTakePhotoSupported)
            {
                _crittercism.LeaveBreadcrumb("[MainViewModel] Capture photo is not supported...");

                Device.BeginInvokeOnMainThread(async () => 
                    await UserDialogs.Instance.AlertAsync(AppResources.Alert_NoCamera_Message,
                                                          AppResources.Alert_NoCamera_Title,
                                                          AppResources.ButtonOk));
                IsLoading = false;
                return;
            }

            try
            {
                // The file name is built from the current local time with unpadded parts, so month
                // 1 with day 12 and month 11 with day 2 both produce "112".
                var mediaFile = await CrossMedia.Current.TakePhotoAsync(new StoreCameraMediaOptions
                {
                    PhotoSize = PhotoSize.Medium,
                    Directory = "Moments",
                    Name = string.Format("Moment_{0}{1}{2}_{3}{4}{5}{6}.jpg",
                                         DateTime.Now.Year,
                                         DateTime.Now.Month,
                                         DateTime.Now.Day,
                                         DateTime.Now.Hour,
                                         DateTime.Now.Minute,
                                         DateTime.Now.Second,
                                         DateTime.Now.Millisecond),
                    SaveToAlbum = true
                });

                _crittercism.LeaveBreadcrumb("[MainViewModel] Capture photo have finished.");

                if (mediaFile != null)
                {
                    byte[] image;
                    using (var memoryStream = new MemoryStream())
                    using (var stream = mediaFile.GetStream())
                    {
                        stream.CopyTo(memoryStream);
                        mediaFile.Dispose();
                        image = memoryStream.ToArray();
                    }

                    _crittercism.LeaveBreadcrumb("[MainViewModel] Navigating to upload using captured photo.");

                    await _navigator.PushAsync<UploadViewModel>(viewmodel =>
                    {
                        viewmodel.Image = image;
                    });
                }
                else
                {
                    _crittercism.LeaveBreadcrumb("[MainViewModel] Empty file returned from TakePhotoAsync.");
                }

                IsLoading = false;
            }
            catch (Exception e)
            {
                _crittercism.LeaveBreadcrumb(string.Format("[MainViewModel] Capture photo failed: {0}", e.Message));
                _crittercism.LogHandledException(e);
                IsLoading = false;
            }
        }

        /// <summary>
        /// Holds the busy flag until the push completes, so repeated taps cannot stack several
        /// gallery screens.
        /// </summary>
        private async void ChangeGallery()
        {
            if (IsLoading)
            {
                return;
            }

            IsLoading = true;

            _crittercism.LeaveBreadcrumb("[MainViewModel] Navigating to change gallery...");

            await _navigator.PushAsync<ChangeGalleryViewModel>();

            IsLoading = false;
        }

        /// <summary>
        /// Checks the stored "Gallery" entry rather than the Gallery property, whose getter never
        /// returns blank. When the entry is missing or blank, it queues an alert, pushes the
        /// gallery-change screen and returns false; callers then stop and clear IsLoading.
        /// </summary>
        private async Task<bool> ValidGallery()
        {
            if (!Application.Current.Properties.ContainsKey("Gallery")
                || string.IsNullOrWhiteSpace((string)Application.Current.Properties["Gallery"]))
            {
                _crittercism.LeaveBreadcrumb("[MainViewModel] Gallery is not valid...");

                Device.BeginInvokeOnMainThread(async () => 
                    await UserDialogs.Instance.AlertAsync(AppResources.Alert_NoGallery_Message,
                                                          AppResources.Alert_NoGallery_Title,
                                                          AppResources.Alert_NoGallery_ButtonOk));
                await _navigator.PushAsync<ChangeGalleryViewModel>();
                return false;
            }

            return true;
        }
    }
}
