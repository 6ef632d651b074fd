namespace Pellelor.Moments.Clients.Resources {
    using System.Reflection;
    
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class AppResources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal AppResources() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if ((resourceMan == null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Pellelor.Moments.Clients.Resources.AppResources", typeof(AppResources).GetTypeInfo().Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        internal static string ActivityIndicatorLoading {
            get {
                return ResourceManager.GetString("ActivityIndicatorLoading", resourceCulture);
            }
        }
        internal static string ActivityIndicatorUploading {
            get {
                return ResourceManager.GetString("ActivityIndicatorUploading", resourceCulture);
            }
        }
        internal static string ActivityIndicatorVerifying {
            get {
                return ResourceManager.GetString("ActivityIndicatorVerifying", resourceCulture);
            }
        }
        internal static string Alert_ConnectionError_Message {
            get {
                return ResourceManager.GetString("Alert_ConnectionError_Message", resourceCulture);
            }
        }
        internal static string Alert_ConnectionError_Title {
            get {
                return ResourceManager.GetString("Alert_ConnectionError_Title", resourceCulture);
            }
        }
        internal static string Alert_InvalidGallery_ButtonOk {
            get {
                return ResourceManager.GetString("Alert_InvalidGallery_ButtonOk", resourceCulture);
            }
        }
        internal static string Alert_InvalidGallery_Message {
            get {
                return ResourceManager.GetString("Alert_InvalidGallery_Message", resourceCulture);
            }
        }
        internal static string Alert_InvalidGallery_Title {
            get {
                return ResourceManager.GetString("Alert_InvalidGallery_Title", resourceCulture);
            }
        }
        internal static string Alert_NoCamera_Message {
            get {
                return ResourceManager.GetString("Alert_NoCamera_Message", resourceCulture);
            }
        }
        internal static string Alert_NoCamera_Title {
            get {
                return ResourceManager.GetString("Alert_NoCamera_Title", resourceCulture);
            }
        }
        internal static string Alert_NoChoosePhoto_Message {
            get {
                return ResourceManager.GetString("Alert_NoChoosePhoto_Message", resourceCulture);
            }
        }
        internal static string Alert_NoChoosePhoto_Title {
            get {
                return ResourceManager.GetString("Alert_NoChoosePhoto_Title", resourceCulture);
            }
        }
        internal static string Alert_NoGallery_ButtonOk {
            get {
                return ResourceManager.GetString("Alert_NoGallery_ButtonOk", resourceCulture);
            }
        }
        internal static string Alert_NoGallery_Message {
            get {
                return ResourceManager.GetString("Alert_NoGallery_Message", resourceCulture);
            }
        }
        internal static string Alert_NoGallery_Title {
            get {
                return ResourceManager.GetString("Alert_NoGallery_Title", resourceCulture);
            }
        }
        internal static string Alert_UploadFailed_Message {
            get {
                return ResourceManager.GetString("Alert_UploadFailed_Message", resourceCulture);
            }
        }
        internal static string Alert_UploadFailed_Title {
            get {
                return ResourceManager.GetString("Alert_UploadFailed_Title", resourceCulture);
            }
        }
        internal static string Alert_UploadOk_Message {
            get {
                return ResourceManager.GetString("Alert_UploadOk_Message", resourceCulture);
            }
        }
        internal static string Alert_UploadOk_Title {
            get {
                return ResourceManager.GetString("Alert_UploadOk_Title", resourceCulture);
            }
        }
        internal static string Alert_VersionError_Message {
            get {
                return ResourceManager.GetString("Alert_VersionError_Message", resourceCulture);
            }
        }
        internal static string Alert_VersionError_Title {
            get {
                return ResourceManager.GetString("Alert_VersionError_Title", resourceCulture);
            }
        }
        internal static string ButtonCancel {
            get {
                return ResourceManager.GetString("ButtonCancel", resourceCulture);
            }
        }
        internal static string ButtonChangeGallery {
            get {
                return ResourceManager.GetString("ButtonChangeGallery", resourceCulture);
            }
        }
        internal static string ButtonNext {
            get {
                return ResourceManager.GetString("ButtonNext", resourceCulture);
            }
        }
        internal static string ButtonOk {
            get {
                return ResourceManager.GetString("ButtonOk", resourceCulture);
            }
        }
        internal static string ButtonUpload {
            get {
                return ResourceManager.GetString("ButtonUpload", resourceCulture);
            }
        }
        internal static string ChangeGalleryViewDescription {
            get {
                return ResourceManager.GetString("ChangeGalleryViewDescription", resourceCulture);
            }
        }
        internal static string ChangeGalleryViewFirstUseDescription {
            get {
                return ResourceManager.GetString("ChangeGalleryViewFirstUseDescription", resourceCulture);
            }
        }
        internal static string ChangeGalleryViewPlaceholderGallery {
            get {
                return ResourceManager.GetString("ChangeGalleryViewPlaceholderGallery", resourceCulture);
            }
        }
        internal static string ChangeGalleryViewTitle {
            get {
                return ResourceManager.GetString("ChangeGalleryViewTitle", resourceCulture);
            }
        }
        internal static string ChangeGalleryViewTitleChange {
            get {
                return ResourceManager.GetString("ChangeGalleryViewTitleChange", resourceCulture);
            }
        }
        internal static string ChangeGalleryViewTitleNew {
            get {
                return ResourceManager.GetString("ChangeGalleryViewTitleNew", resourceCulture);
            }
        }
        internal static string IntroductionViewTitle {
            get {
                return ResourceManager.GetString("IntroductionViewTitle", resourceCulture);
            }
        }
        internal static string LabelGallery {
            get {
                return ResourceManager.GetString("LabelGallery", resourceCulture);
            }
        }
        internal static string MainViewDisclaimer {
            get {
                return ResourceManager.GetString("MainViewDisclaimer", resourceCulture);
            }
        }
        internal static string MainViewTitle {
            get {
                return ResourceManager.GetString("MainViewTitle", resourceCulture);
            }
        }
        internal static string UploadViewPlaceholderPhotoDescription {
            get {
                return ResourceManager.GetString("UploadViewPlaceholderPhotoDescription", resourceCulture);
            }
        }
        internal static string UploadViewTitle {
            get {
                return ResourceManager.GetString("UploadViewTitle", resourceCulture);
            }
        }
    }
}
