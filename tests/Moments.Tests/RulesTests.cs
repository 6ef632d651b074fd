using System;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Pellelor.Moments.Clients.Extensions;
using Pellelor.Moments.Clients.Models;
using Pellelor.Moments.Clients.Services;
using Pellelor.Moments.Clients.Validators;
using Pellelor.Moments.Server.Contracts.Data;
using Pellelor.Moments.Server.Contracts.Messages.GalleryService;
using Pellelor.XamarinTools.Core.Services;
using Phone;
using SkiaSharp;
using Xamarin.Forms;
using Xunit;

namespace Moments.Tests
{
    /// <summary>
    /// The rules the app's tasks rest on: texts, the validator, the server proxy, the contracts and the
    /// photo service.
    /// </summary>
    public class RulesTests
    {
        [Fact]
        public void LanguageExtension_ReadsResources_MissingKeyShowsKey()
        {
            // Installs the Forms platform first, as the navigator test does.
            new PhoneHost(Helpers.Folder(), null, null).InstallPlatform();

            Assert.Equal("Next", new LanguageExtension { Text = "ButtonNext" }.ProvideValue(null));
            // A key with no resource gives the key itself, not an empty text or an exception.
            Assert.Equal("NoSuchKey", new LanguageExtension { Text = "NoSuchKey" }.ProvideValue(null));
        }

        [Theory]
        [InlineData("first.last+tag@mail.example.com", true)]
        [InlineData(" ", false)]
        [InlineData("first.last@example", false)]
        public void EmailValidator_IsValid(string email, bool valid)
        {
            Assert.Equal(valid, EmailValidator.IsValid(email));
        }

        [Theory]
        [InlineData("1.1", "w.ho?", Status.Ok)]
        [InlineData("1.2", "who?", Status.VersionError)]
        [InlineData("2.0", "who?", Status.VersionError)]
        public async Task ServerProxy_VerifyGallery_DropsDotsEncodesAndChecksVersion(string apiVersion, string code, Status status)
        {
            // The server's only gallery is named "who?".
            using (var server = new Server(apiVersion, "who?"))
            {
                var proxy = new ServerProxy(new Rest(server.Address, null), new Crittercism());

                // "w.ho?" verifies against "who?" only if dots are dropped and the "?" travels as
                // part of the path rather than starting a query. Version 1.2 is refused too, so
                // any version other than 1.1 gives VersionError.
                Assert.Equal(status, await proxy.VerifyGallery(code));
            }
        }

        [Fact]
        public void Contracts_GalleryResponses_TravelAsJson()
        {
            var get = new GetResponse { Title = "ABC", Photos = new[] { new Photo { Identifier = Guid.NewGuid(), Description = "Cake" } }, ApiVersion = new Version(1, 1) };
            var post = new PostResponse { ApiVersion = new Version(1, 1, 5) };

            var getRead = JsonConvert.DeserializeObject<GetResponse>(JsonConvert.SerializeObject(get));
            var postRead = JsonConvert.DeserializeObject<PostResponse>(JsonConvert.SerializeObject(post));

            // Identifier, description and ApiVersion must survive the round trip through
            // Newtonsoft.
            Assert.Equal((get.Title, get.Photos[0].Identifier, "Cake", get.ApiVersion), (getRead.Title, getRead.Photos[0].Identifier, getRead.Photos[0].Description, getRead.ApiVersion));
            Assert.Equal(post.ApiVersion, postRead.ApiVersion);
        }

        /// <summary>
        /// The size of an image and the colours at two points of its middle row.
        /// </summary>
        static (int, int, string, string) Read(byte[] jpeg, int left, int right)
        {
            // Sampling the middle row keeps both points inside the vertical bands Jpeg draws.
            using (var image = SKBitmap.Decode(jpeg))
                return (image.Width, image.Height, Colour(image.GetPixel(left, image.Height / 2)), Colour(image.GetPixel(right, image.Height / 2)));
        }

        /// <summary>
        /// A channel above 150 names the band; otherwise the raw colour text shows in the failure
        /// message.
        /// </summary>
        static string Colour(SKColor colour) =>
            colour.Red > 150 ? "red" : colour.Green > 150 ? "green" : colour.Blue > 150 ? "blue" : colour.ToString();

        [Fact]
        public void PhotoService_ResizeSquarifyCrop()
        {
            var service = new PhotoService();

            // 1600×400 fits an 800×800 box by halving to 800×200, and the red and blue outer bands
            // survive.
            Assert.Equal((800, 200, "red", "blue"), Read(service.Resize(Helpers.Jpeg(1600, 400), 800, 800), 10, 790));
            // 90×200 already fits and comes back unchanged.
            Assert.Equal((90, 200, "red", "blue"), Read(service.Resize(Helpers.Jpeg(90, 200), 800, 800), 5, 85));
            // The centred 100×100 square of a 300×100 image is the green middle band, scaled to
            // 50×50.
            Assert.Equal((50, 50, "green", "green"), Read(service.Squarify(Helpers.Jpeg(300, 100), 50), 3, 47));
            // The rectangle from x 200 to 300 is the blue band, scaled to 40×20.
            Assert.Equal((40, 20, "blue", "blue"), Read(service.Crop(Helpers.Jpeg(300, 100), new Rectangle(200, 0, 100, 100), 40, 20), 3, 37));
        }
    }
}
