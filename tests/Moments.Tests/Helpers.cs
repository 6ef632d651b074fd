using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.AspNetCore.Builder;
using Phone;
using SkiaSharp;
using Xunit;

// The app, Xamarin.Forms and the phone keep static state: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Moments.Tests
{
    /// <summary>
    /// The gallery server stand-in on a free loopback port, with its own data folder.
    /// </summary>
    public sealed class Server : IDisposable
    {
        readonly WebApplication _app;

        public Server(string apiVersion, params string[] galleries)
        {
            foreach (var gallery in galleries) Directory.CreateDirectory(Gallery(gallery));
            _app = GalleryServer.Program.Build(new[] { "--urls", "http://127.0.0.1:0", "--Data", Data,
                "--ApiVersion", apiVersion, "--Logging:LogLevel:Default", "Warning" });
            _app.StartAsync().GetAwaiter().GetResult();
            Address = _app.Urls.First();
        }

        public const string Down = "http://127.0.0.1:1";
        public string Data { get; } = Helpers.Folder();
        public string Address { get; }

        public string Gallery(string code) => Path.Combine(Data, code);

        public void Dispose() => _app.StopAsync().GetAwaiter().GetResult();
    }

    public static class Helpers
    {
        public static string Folder() => Directory.CreateTempSubdirectory("moments").FullName;

        /// <summary>
        /// Runs the app on the phone stand-in with these input lines; returns all it printed.
        /// </summary>
        public static string RunPhone(string phone, string server, params string[] lines)
        {
            Environment.SetEnvironmentVariable("MOMENTS_SERVER", server);
            var output = new StringWriter();
            new PhoneHost(phone, new StringReader(string.Join("\n", lines)), output).Run();
            return output.ToString();
        }

        /// <summary>
        /// The last page the phone showed, with its alerts and toasts.
        /// </summary>
        public static string Last(string output) => output.Substring(output.LastIndexOf("=== ", StringComparison.Ordinal));

        /// <summary>
        /// A phone whose app saved these properties before it was closed.
        /// </summary>
        public static string Saved(IDictionary<string, object> properties)
        {
            var phone = Folder();
            PropertiesFile(phone).SerializePropertiesAsync(properties).Wait();
            return phone;
        }

        public static IDictionary<string, object> Properties(string phone) => PropertiesFile(phone).DeserializePropertiesAsync().Result;

        static PropertiesFile PropertiesFile(string phone) => new PropertiesFile(Path.Combine(phone, "properties.xml"));

        /// <summary>
        /// A JPEG in three upright bands: red, green, blue.
        /// </summary>
        public static byte[] Jpeg(int width, int height)
        {
            using (var bitmap = new SKBitmap(width, height))
            using (var canvas = new SKCanvas(bitmap))
            {
                canvas.Clear(SKColors.Red);
                canvas.DrawRect(width / 3f, 0, width, height, new SKPaint { Color = SKColors.Lime });
                canvas.DrawRect(width * 2 / 3f, 0, width, height, new SKPaint { Color = SKColors.Blue });
                return bitmap.Encode(SKEncodedImageFormat.Jpeg, 95).ToArray();
            }
        }

        public static string JpegFile(int width, int height)
        {
            var path = Path.Combine(Folder(), "photo.jpg");
            File.WriteAllBytes(path, Jpeg(width, height));
            return path;
        }
    }
}
