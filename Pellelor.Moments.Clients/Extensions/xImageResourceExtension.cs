/*
 * XAML markup extension with Source as its content property, so markup can pass that string as
 * element content; ProvideValue returns null.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Pellelor.Moments.Clients.Extensions
{
    [ContentProperty("Source")]
    [Obsolete("This class does not work in iOS (Xamarin.Forms version error).")]
    public class xImageResourceExtension : IMarkupExtension
    {
        public string Source { get; set; }

        public object ProvideValue(IServiceProvider serviceProvider)
        {
            return null;
        }
    }
}
