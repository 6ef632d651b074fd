using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using SkiaSharp;
using Xunit;
using static Moments.Tests.Helpers;

namespace Moments.Tests
{
    /// <summary>
    /// The app's tasks as a user does them, through App, the Bootstrapper, the server proxy and Rest
    /// to the gallery server stand-in.
    /// </summary>
    public class AppTests
    {
        /// <summary>
        /// Shared by the join theory's unknown-code and blank-code cases.
        /// </summary>
        const string InvalidGallery = "Alert: Invalid gallery";

        [Fact]
        public void FirstStart_ShowsIntroduction_NextOpensGalleryPageInFirstUseForm()
        {
            // With no saved properties the app opens on the introduction and never reaches the
            // server, so Server.Down is enough.
            var output = RunPhone(Folder(), Server.Down, "tap Next");

            Assert.StartsWith("=== Welcome to Moments ===\n[Next]\n", output);
            // The first-use form has an explanatory text, an empty code entry and only an OK
            // button, unlike the change-gallery form, which shows Cancel.
            Assert.Equal("=== Join a gallery ===\n"
                + "To get started, enter the gallery code you received from the host of the event.\n"
                + "Gallery\nEntry (Gallery code): \n[OK]\n\n", Last(output));
        }

        [Fact]
        public void Join_KnownGallery_SavesItAndShowsMainAsRoot()
        {
            // The server's only gallery folder is the lowercase code, while the user types it with
            // a capital first letter; the join succeeds here only if a code differing in case is
            // accepted.
            using (var server = new Server("1.1", "abcdefghijklmnopqrstuvwxyz"))
            {
                var phone = Folder();
                // "back" on the main page must not lead back to the introduction, which shows that
                // main replaced the earlier pages as root.
                var output = RunPhone(phone, server.Address, "tap Next", "type Abcdefghijklmnopqrstuvwxyz", "tap OK", "back", "tap Change gallery");

                var main = output.Substring(output.IndexOf("=== Moments ===", System.StringComparison.Ordinal));
                // The main page shows the code upper-cased and cut to 20 characters, so the
                // 26-letter code becomes ABCDEFGHIJKLMNOPQRST.
                Assert.StartsWith("=== Moments ===\nGallery:\nABCDEFGHIJKLMNOPQRST\n", main);
                Assert.DoesNotContain("Welcome", main);
                Assert.StartsWith("=== Change gallery ===", Last(output));
                // The saved property keeps the code exactly as typed, neither upper-cased nor
                // shortened.
                Assert.Equal("Abcdefghijklmnopqrstuvwxyz", Properties(phone)["Gallery"]);
                // A second run on the same folder starts straight on main because the saved code
                // is read back.
                Assert.StartsWith("=== Moments ===", RunPhone(phone, server.Address));
            }
        }

        /// <summary>
        /// The cases are a code with no folder on the server, a blank code, a well-formed code with
        /// the server unreachable, and a server answering with API version 2.0. The blank code
        /// gives "Invalid gallery" even with the server down, so it is refused before any request.
        /// </summary>
        [Theory]
        [InlineData("1.1", "xyz", InvalidGallery)]
        [InlineData(null, " ", InvalidGallery)]
        [InlineData(null, "abc", "Alert: Connection error")]
        [InlineData("2.0", "abc", "Alert: Update needed")]
        public void Join_Refused_ShowsAlertAndStays(string apiVersion, string code, string alert)
        {
            // A server is started even for the null cases, but the phone is pointed at
            // Server.Down, so that server is never contacted.
            using (var server = new Server(apiVersion ?? "1.1", "abc"))
            {
                var output = RunPhone(Folder(), apiVersion == null ? Server.Down : server.Address, "tap Next", "type " + code, "tap OK");

                Assert.StartsWith("=== Join a gallery ===", Last(output));
                Assert.Contains(alert, Last(output));
            }
        }

        [Fact]
        public void ChangeGallery_NewCodeShowsOnMain_CancelLeavesIt()
        {
            using (var server = new Server("1.1", "abc", "def"))
            {
                // A saved gallery makes the app start on main rather than the introduction.
                var phone = Saved(new Dictionary<string, object> { ["Gallery"] = "abc" });
                // The final "tap Change gallery" reopens the page to check its form when a gallery
                // is already set: different text and a Cancel button.
                var output = RunPhone(phone, server.Address, "tap Change gallery", "type def", "tap OK", "tap Change gallery");

                Assert.Contains("=== Moments ===\nGallery:\nDEF\n", output);
                Assert.StartsWith("=== Change gallery ===\nEnter the code", Last(output));
                Assert.Contains("[Cancel]", Last(output));

                // The second run types abc and then cancels, so def must remain both on screen and
                // in the properties.
                output = RunPhone(phone, server.Address, "tap Change gallery", "type abc", "tap Cancel");
                Assert.Contains("Gallery:\nDEF\n", Last(output));
                Assert.Equal("def", Properties(phone)["Gallery"]);
            }
        }

        [Fact]
        public void ChoosePhoto_Upload_StoresResizedPhotoWithDescription()
        {
            using (var server = new Server("1.1", "abc"))
            {
                var phone = Saved(new Dictionary<string, object> { ["Gallery"] = "abc" });
                // The path line answers the photo library prompt that "tap ChoosePhoto" raises.
                var output = RunPhone(phone, server.Address, "tap ChoosePhoto", JpegFile(1600, 1000), "type Cake", "tap Upload");

                Assert.Contains("=== Upload photo ===\nGallery:\nABC\nImage: shown\nEditor (Describe your photo): Cake\n", output);
                Assert.StartsWith("=== Moments ===", Last(output));
                Assert.Contains("Toast: Your photo was uploaded.", Last(output));
                // The server keeps each photo as a .jpg with its description in a .txt of the same
                // name; 1600×1000 arrives halved to 800×500, with its aspect ratio kept.
                var photo = Directory.GetFiles(server.Gallery("abc"), "*.jpg").Single();
                Assert.Equal("Cake", File.ReadAllText(Path.ChangeExtension(photo, ".txt")));
                using (var image = SKBitmap.Decode(photo))
                    Assert.Equal((800, 500), (image.Width, image.Height));
                // After a successful upload the pending photo property holds null; it is not
                // removed.
                Assert.Null(Properties(phone)["Photo"]);
            }
        }

        [Fact]
        public void ChoosePhoto_Cancelled_StaysOnMain()
        {
            var phone = Saved(new Dictionary<string, object> { ["Gallery"] = "abc" });

            // The empty line cancels the photo library prompt.
            var output = RunPhone(phone, Server.Down, "tap ChoosePhoto", "");

            Assert.StartsWith("=== Moments ===", Last(output));
            // A cancelled pick writes no Photo key at all.
            Assert.False(Properties(phone).ContainsKey("Photo"));
        }

        /// <summary>
        /// Phone input on which the photo library fails at the line "denied", as it does when the
        /// storage permission is refused.
        /// </summary>
        class DeniedInput : StringReader
        {
            public DeniedInput(params string[] lines) : base(string.Join("\n", lines)) { }

            public override string ReadLine()
            {
                var line = base.ReadLine();
                // Throws from the read the photo library makes for its path, so the picker itself
                // fails.
                if (line == "denied") throw new UnauthorizedAccessException("Storage permission denied");
                return line;
            }
        }

        [Fact]
        public void ChoosePhoto_PickerFails_StaysOnMainAndChoosesAgain()
        {
            var output = new StringWriter();
            // The first choice fails at "denied"; the second gets a real file.
            var input = new DeniedInput("tap ChoosePhoto", "denied", "tap ChoosePhoto", JpegFile(100, 100));

            // PhoneHost is built directly instead of through RunPhone so that the throwing reader
            // can be passed in.
            new Phone.PhoneHost(Saved(new Dictionary<string, object> { ["Gallery"] = "abc" }), input, output).Run();

            // The prompt is followed directly by the main heading, so the failure returned to main
            // with nothing printed in between.
            Assert.Contains("Photo library: path of the photo to choose (empty line cancels)\n=== Moments ===", output.ToString());
            Assert.StartsWith("=== Upload photo ===", Last(output.ToString()));
        }

        [Fact]
        public void ChoosePhoto_WithoutGallery_AlertsAndOpensGalleryPage()
        {
            // An empty string counts as no gallery.
            var output = RunPhone(Saved(new Dictionary<string, object> { ["Gallery"] = "" }), Server.Down, "tap ChoosePhoto");

            Assert.StartsWith("=== Change gallery ===", Last(output));
            Assert.Contains("Alert: No gallery", Last(output));
        }

        [Fact]
        public void TakePhoto_StoresPictureAndOpensUpload()
        {
            var phone = Saved(new Dictionary<string, object> { ["Gallery"] = "abc" });

            // The camera reads its picture from the path line.
            var output = RunPhone(phone, Server.Down, "tap CapturePhoto", JpegFile(400, 300));

            // The copy is stored under Moments in the phone folder, named Moment_ followed by two
            // digit groups.
            Assert.Matches(@"Camera: stored .*/Moments/Moment_\d+_\d+\.jpg", output);
            Assert.Single(Directory.GetFiles(Path.Combine(phone, "Moments"), "Moment_*.jpg"));
            Assert.StartsWith("=== Upload photo ===\nGallery:\nABC\nImage: shown", Last(output));
        }

        [Theory]
        [InlineData("1.1", "Alert: Upload failed")]
        [InlineData(null, "Alert: Connection error")]
        [InlineData("2.0", "Alert: Update needed")]
        public void Upload_Refused_ShowsAlertAndStays(string apiVersion, string alert)
        {
            // The server's only gallery is "other", so with version 1.1 an upload to "abc" fails.
            using (var server = new Server(apiVersion ?? "1.1", "other"))
            {
                // A saved photo makes the app resume on the upload page, so no choosing is needed.
                var phone = Saved(new Dictionary<string, object> { ["Gallery"] = "abc", ["Photo"] = Jpeg(100, 100) });
                // For 2.0 the gallery exists, so the refusal can only come from the version.
                if (apiVersion == "2.0") Directory.CreateDirectory(server.Gallery("abc"));

                var output = RunPhone(phone, apiVersion == null ? Server.Down : server.Address, "type Cake", "tap Upload");

                Assert.StartsWith("=== Upload photo ===", Last(output));
                Assert.Contains(alert, Last(output));
            }
        }

        [Fact]
        public void Upload_CancelClearsAndGoesToMain_BackClearsAndStays()
        {
            var phone = Saved(new Dictionary<string, object> { ["Gallery"] = "abc" });

            // "back" on the upload page clears the photo and description but leaves the page
            // shown.
            var output = RunPhone(phone, Server.Down, "tap ChoosePhoto", JpegFile(100, 100), "type Cake", "back");

            Assert.StartsWith("=== Upload photo ===", Last(output));
            Assert.Null(Properties(phone)["Photo"]);
            Assert.Null(Properties(phone)["PhotoDescription"]);

            // Cancel also clears the photo, and it returns to main.
            output = RunPhone(phone, Server.Down, "tap ChoosePhoto", JpegFile(100, 100), "type Cake", "tap Cancel");

            Assert.StartsWith("=== Moments ===", Last(output));
            Assert.Null(Properties(phone)["Photo"]);
        }

        [Fact]
        public void Resume_ReopensUploadAsRootWithPhotoAndDescription()
        {
            var phone = Saved(new Dictionary<string, object> { ["Gallery"] = "abc" });
            // The description is 120 characters long, 20 more than the upload page gives back.
            var description = new string('d', 120);
            // "quit" ends the run with the photo and description still saved.
            RunPhone(phone, Server.Down, "tap ChoosePhoto", JpegFile(100, 100), "type " + description, "quit");

            // Cancel on the resumed page, then "back" on main.
            var output = RunPhone(phone, Server.Down, "tap Cancel", "back");

            // On restart the upload page is the first page printed, with the photo and only the
            // first 100 characters of the description.
            Assert.StartsWith("=== Upload photo ===\nGallery:\nABC\nImage: shown\nEditor (Describe your photo): " + description.Substring(0, 100) + "\n", output);
            // Main stays last after "back", so Cancel on the resumed root left main as the only
            // page.
            Assert.StartsWith("=== Moments ===", Last(output));
        }
    }
}
