// Stand-ins for the phone's dialogs (behind the Acr.UserDialogs stand-in) and its photo library and
// camera (behind the Plugin.Media stand-in). Alerts and toasts are shown under the page; the photo
// library and the camera ask for a file path on the next input line.
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Acr.UserDialogs;
using Plugin.Media.Abstractions;

namespace Phone
{
    public class Dialogs : IUserDialogs
    {
        readonly List<string> _notices;

        public Dialogs(List<string> notices)
        {
            _notices = notices;
        }

        public Task AlertAsync(string message, string title, string okText)
        {
            _notices.Add(string.Format("Alert: {0}: {1} [{2}]", title, message, okText));
            return Task.CompletedTask;
        }

        public void Toast(ToastConfig config)
        {
            _notices.Add("Toast: " + config.Message);
        }
    }

    public class Media : IMedia
    {
        readonly string _folder;
        readonly TextReader _input;
        readonly TextWriter _output;

        public Media(string folder, TextReader input, TextWriter output)
        {
            _folder = folder;
            _input = input;
            _output = output;
        }

        public bool IsPickPhotoSupported => true;
        public bool IsCameraAvailable => true;
        public bool IsTakePhotoSupported => true;

        public Task<bool> Initialize() => Task.FromResult(true);

        public Task<MediaFile> PickPhotoAsync()
        {
            var path = Ask("Photo library: path of the photo to choose (empty line cancels)");
            return Task.FromResult(path == null ? null : new MediaFile(() => File.OpenRead(path)));
        }

        /// <summary>
        /// Stores the picture as Directory/Name of the options in the phone's folder.
        /// </summary>
        public Task<MediaFile> TakePhotoAsync(StoreCameraMediaOptions options)
        {
            var path = Ask("Camera: path of the picture to take (empty line cancels)");
            if (path == null) return Task.FromResult<MediaFile>(null);
            var stored = Path.Combine(_folder, options.Directory, options.Name);
            Directory.CreateDirectory(Path.GetDirectoryName(stored));
            File.Copy(path, stored, true);
            _output.WriteLine("Camera: stored " + stored);
            return Task.FromResult(new MediaFile(() => File.OpenRead(stored)));
        }

        string Ask(string prompt)
        {
            _output.WriteLine(prompt);
            var path = _input.ReadLine()?.Trim();
            if (string.IsNullOrEmpty(path)) return null;
            if (File.Exists(path)) return path;
            _output.WriteLine("No such file: " + path);
            return null;
        }
    }
}
