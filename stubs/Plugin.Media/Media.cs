// Stand-in for the Xam.Plugin.Media package, which NuGet does not serve here: only the members the
// app calls. The host (stubs/Phone) sets CrossMedia.Current to its photo library and camera.
using System;
using System.IO;
using System.Threading.Tasks;
using Plugin.Media.Abstractions;

namespace Plugin.Media
{
    public static class CrossMedia
    {
        public static IMedia Current { get; set; }
    }
}

namespace Plugin.Media.Abstractions
{
    public interface IMedia
    {
        Task<bool> Initialize();
        bool IsPickPhotoSupported { get; }
        bool IsCameraAvailable { get; }
        bool IsTakePhotoSupported { get; }
        Task<MediaFile> PickPhotoAsync();
        Task<MediaFile> TakePhotoAsync(StoreCameraMediaOptions options);
    }

    public enum PhotoSize
    {
        Small,
        Medium,
        Large,
        Full
    }

    public class StoreCameraMediaOptions
    {
        public PhotoSize PhotoSize { get; set; }
        public string Directory { get; set; }
        public string Name { get; set; }
        public bool SaveToAlbum { get; set; }
    }

    /// <summary>
    /// A photo on the device; each GetStream opens it anew.
    /// </summary>
    public class MediaFile : IDisposable
    {
        readonly Func<Stream> _streamGetter;

        public MediaFile(Func<Stream> streamGetter)
        {
            _streamGetter = streamGetter;
        }

        public Stream GetStream()
        {
            return _streamGetter();
        }

        public void Dispose()
        {
        }
    }
}
