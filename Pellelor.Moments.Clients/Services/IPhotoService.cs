/*
 * Image operations on byte arrays; MomentsModule registers PhotoService as the single shared
 * implementation.
 */
using Xamarin.Forms;

namespace Pellelor.Moments.Clients.Services
{
    public interface IPhotoService
    {
        byte [] Squarify (byte[] imageData, double outputSize);
        byte[] Resize(byte[] imageData, int maxWidth, int maxHeight);
        byte[] Crop(byte[] imageData, Rectangle rectangleToCrop, double outputWidth, double outputHeight);
    }
}
