using System;
using SkiaSharp;
using Xamarin.Forms;

namespace Pellelor.Moments.Clients.Services
{
    /// <summary>
    /// IPhotoService with SkiaSharp: each call decodes the bytes, draws the wanted part at the
    /// wanted size and encodes the result as JPEG.
    /// </summary>
    public class PhotoService : IPhotoService
    {
        /// <summary>
        /// The centred square of the image, scaled to outputSize x outputSize.
        /// </summary>
        public byte[] Squarify(byte[] imageData, double outputSize)
        {
            using (var image = SKImage.FromEncodedData(imageData))
            {
                var side = Math.Min(image.Width, image.Height);
                var left = (image.Width - side) / 2;
                var top = (image.Height - side) / 2;
                return Draw(image, new SKRect(left, top, left + side, top + side), outputSize, outputSize);
            }
        }

        /// <summary>
        /// Fits the image inside maxWidth x maxHeight, keeping its aspect; a smaller image keeps its size.
        /// </summary>
        public byte[] Resize(byte[] imageData, int maxWidth, int maxHeight)
        {
            using (var image = SKImage.FromEncodedData(imageData))
            {
                var scale = Math.Min(1, Math.Min((double) maxWidth / image.Width, (double) maxHeight / image.Height));
                return Draw(image, new SKRect(0, 0, image.Width, image.Height), image.Width * scale, image.Height * scale);
            }
        }

        /// <summary>
        /// The given rectangle of the image, in its pixels, scaled to outputWidth x outputHeight.
        /// </summary>
        public byte[] Crop(byte[] imageData, Rectangle rectangleToCrop, double outputWidth, double outputHeight)
        {
            using (var image = SKImage.FromEncodedData(imageData))
            {
                var source = new SKRect((float) rectangleToCrop.Left, (float) rectangleToCrop.Top,
                                        (float) rectangleToCrop.Right, (float) rectangleToCrop.Bottom);
                return Draw(image, source, outputWidth, outputHeight);
            }
        }

        private static byte[] Draw(SKImage image, SKRect source, double width, double height)
        {
            var info = new SKImageInfo(Math.Max(1, (int) Math.Round(width)), Math.Max(1, (int) Math.Round(height)));
            using (var surface = SKSurface.Create(info))
            {
                surface.Canvas.DrawImage(image, source, new SKRect(0, 0, info.Width, info.Height),
                                         new SKSamplingOptions(SKFilterMode.Linear, SKMipmapMode.Linear));
                using (var result = surface.Snapshot())
                using (var data = result.Encode(SKEncodedImageFormat.Jpeg, 90))
                {
                    return data.ToArray();
                }
            }
        }
    }
}
