/*
 * Declares a platform hook to read the current culture and to apply a chosen locale.
 */
using System.Globalization;

namespace FormsWithCocosSharp
{
	public interface ILocalize
	{
		CultureInfo GetCurrentCultureInfo ();
		void SetLocale (CultureInfo ci);
	}
}
