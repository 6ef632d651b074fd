// Stand-in for the Acr.UserDialogs package, which NuGet does not serve here: only the members the
// app calls. The host (stubs/Phone) sets Instance to the dialogs it shows.
using System;
using System.Drawing;
using System.Threading.Tasks;

namespace Acr.UserDialogs
{
    public interface IUserDialogs
    {
        Task AlertAsync(string message, string title, string okText);
        void Toast(ToastConfig config);
    }

    public static class UserDialogs
    {
        public static IUserDialogs Instance { get; set; }
    }

    public class ToastConfig
    {
        public ToastConfig(string message)
        {
            Message = message;
        }

        public string Message { get; }
        public Color BackgroundColor { get; set; }
        public TimeSpan Duration { get; set; }
    }
}
