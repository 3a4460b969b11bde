/*
 * XAML markup extension resolving Text as a resource key, returning the localized string, or the
 * key itself when missing; null Text gives an empty string.
 */
using System;
using System.Globalization;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using FormsWithCocosSharp.Resx;

namespace FormsWithCocosSharp
{
	[ContentProperty ("Text")]
	public class TranslateExtension : IMarkupExtension
	{
		readonly CultureInfo ci;

		public TranslateExtension ()
		{
			// Elsewhere ci stays null, so GetString uses the current UI culture.
			if (Device.RuntimePlatform == "iOS" || Device.RuntimePlatform == "Android") {
				ci = DependencyService.Get<ILocalize>().GetCurrentCultureInfo ();
			} 
		
		
		}


		public string Text { get; set; }

		public object ProvideValue (IServiceProvider serviceProvider)
		{
			if (Text == null) {
				return "";
			}
			var translation = AppResources.ResourceManager.GetString (Text, ci);

			if (translation == null) 
				translation = Text;
			return translation;
		}
	}
}
