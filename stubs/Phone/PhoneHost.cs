// Stand-in for the phone that hosts the app: it does the platform's part, starts the app, sends the
// pages' appearing as a renderer would, shows the current page as text and reads commands, one a
// line: tap <button text or AutomationId>, type <text>, back, quit.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Acr.UserDialogs;
using Pellelor.Moments.Clients;
using Pellelor.Moments.Clients.Services;
using Pellelor.XamarinTools.Core.Services;
using Plugin.Media;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Phone
{
    public class PhoneHost
    {
        readonly string _folder;
        readonly TextReader _input;
        readonly TextWriter _output;
        readonly List<string> _notices = new List<string>();
        MainLoop _loop;
        Page _shown;

        public PhoneHost(string folder, TextReader input, TextWriter output)
        {
            _folder = folder;
            _input = input;
            _output = output;
        }

        /// <summary>
        /// Installs the platform's services; the calling thread becomes the main thread.
        /// </summary>
        public void InstallPlatform()
        {
            Directory.CreateDirectory(_folder);
            _loop = new MainLoop();
            Device.PlatformServices = new PlatformServices(_loop);
            DependencyService.RegisterSingleton<ISystemResourcesProvider>(new SystemResources());
            DependencyService.RegisterSingleton<IDeserializer>(new PropertiesFile(Path.Combine(_folder, "properties.xml")));
            DependencyService.RegisterSingleton<ILocalize>(new Localize());
            DependencyService.RegisterSingleton<ICrittercism>(new Crittercism());
            UserDialogs.Instance = new Dialogs(_notices);
            CrossMedia.Current = new Media(_folder, _input, _output);
        }

        /// <summary>
        /// Starts the app and takes commands until quit or the end of the input; then the app is
        /// sent to sleep, which saves its properties.
        /// </summary>
        public void Run()
        {
            var previous = SynchronizationContext.Current;
            InstallPlatform();
            SynchronizationContext.SetSynchronizationContext(_loop);
            try
            {
                var app = new App();
                app.SendStart();
                Show(app);
                string line;
                while ((line = _input.ReadLine()) != null && line.Trim() != "quit")
                {
                    Do(app, line.Trim());
                    Show(app);
                }
                app.SendSleep();
                _loop.RunUntilIdle();
            }
            finally
            {
                SynchronizationContext.SetSynchronizationContext(previous);
            }
        }

        void Do(Application app, string line)
        {
            var space = line.IndexOf(' ');
            var verb = space < 0 ? line : line.Substring(0, space);
            var argument = space < 0 ? "" : line.Substring(space + 1);
            var views = Views(((ContentPage) _shown).Content).ToList();
            switch (verb)
            {
                case "tap":
                    var button = views.FirstOrDefault(view => view is IButtonController
                        && ((view as Button)?.Text == argument || view.AutomationId == argument));
                    if (button == null) _output.WriteLine("No button: " + argument);
                    else ((IButtonController) button).SendClicked();
                    break;
                case "type":
                    var input = views.OfType<InputView>().FirstOrDefault();
                    if (input == null) _output.WriteLine("Nothing to type into");
                    else input.Text = argument;
                    break;
                case "back":
                    app.MainPage.SendBackButtonPressed();
                    break;
                default:
                    _output.WriteLine("Commands: tap <button>, type <text>, back, quit");
                    break;
            }
        }

        /// <summary>
        /// Waits until the app is idle, sends appearing to a newly shown page, then prints it with
        /// the alerts and toasts that came up.
        /// </summary>
        void Show(Application app)
        {
            _loop.RunUntilIdle();
            Page page;
            while ((page = app.MainPage.Navigation.ModalStack.LastOrDefault() ?? ((NavigationPage) app.MainPage).CurrentPage) != _shown)
            {
                _shown?.SendDisappearing();
                _shown = page;
                page.SendAppearing();
                _loop.RunUntilIdle();
            }
            _output.WriteLine("=== " + page.Title + " ===");
            foreach (var view in Views(((ContentPage) page).Content))
            {
                var text = Describe(view);
                if (text != null) _output.WriteLine(text);
            }
            _notices.ForEach(_output.WriteLine);
            _notices.Clear();
            _output.WriteLine();
        }

        static IEnumerable<View> Views(View view)
        {
            if (!view.IsVisible) return Enumerable.Empty<View>();
            var layout = view as Layout<View>;
            return layout == null ? new[] { view } : layout.Children.SelectMany(Views);
        }

        static string Describe(View view)
        {
            if (view is Label label) return label.Text;
            if (view is Entry entry) return string.Format("Entry ({0}): {1}", entry.Placeholder, entry.Text);
            if (view is Editor editor) return string.Format("Editor ({0}): {1}", editor.Placeholder, editor.Text);
            if (view is Button button) return "[" + button.Text + "]";
            if (view is ImageButton imageButton) return "[" + imageButton.AutomationId + "]";
            if (view is Image image) return image.Source == null ? "Image: none" : "Image: shown";
            return null;
        }
    }
}
