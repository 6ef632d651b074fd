/*
 * A XAML markup extension that looks up the string named by Text in the AppResources resources. It
 * uses the culture that ILocalize reported when the extension was created. A null Text gives an
 * empty string, and an unknown key gives the key itself.
 */
using System;
using System.Globalization;
using System.Reflection;
using System.Resources;
using Pellelor.Moments.Clients.Resources;
using Pellelor.Moments.Clients.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Pellelor.Moments.Clients.Extensions
{
	[ContentProperty("Text")]
	public class LanguageExtension : IMarkupExtension
	{
		private readonly CultureInfo _ci;
		private const string ResourceId = "Pellelor.Moments.Clients.Resources.AppResources";
		public LanguageExtension()
		{
			_ci = DependencyService.Get<ILocalize>().GetCurrentCultureInfo();
		}

		public string Text { get; set; }

		public object ProvideValue(IServiceProvider serviceProvider)
		{
			if (Text == null) return "";
			
			// A new ResourceManager is built on each call, reading this assembly's embedded
			// AppResources.
			var resmgr = new ResourceManager(ResourceId,
				typeof (LanguageExtension).GetTypeInfo().Assembly);

			var translation = resmgr.GetString(Text, _ci);
			if (translation == null)
			{
				translation = Text; // returns the key, which GETS DISPLAYED TO THE USER
			}
			return translation;
		}
	}
}
