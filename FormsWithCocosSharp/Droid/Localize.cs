/*
 * Gives DependencyService an ILocalize for Android: reads the UI culture, and sets both formatting
 * and UI culture, on the calling thread only.
 */
using System.Globalization;
using System.Threading;

[assembly: Xamarin.Forms.Dependency(typeof(FormsWithCocosSharp.Droid.Localize))]

namespace FormsWithCocosSharp.Droid
{
	public class Localize : ILocalize
	{
		public CultureInfo GetCurrentCultureInfo()
		{
			return CultureInfo.CurrentUICulture;
		}

		public void SetLocale(CultureInfo ci)
		{
			Thread.CurrentThread.CurrentCulture = ci;
			Thread.CurrentThread.CurrentUICulture = ci;
		}
	}
}
