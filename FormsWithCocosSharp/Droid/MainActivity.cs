/*
 * The launcher activity: Forms.Init must run before LoadApplication hands Forms the shared App,
 * since the pages need platform services set.
 */
using Android.App;
using Android.OS;

namespace FormsWithCocosSharp.Droid
{
	[Activity(Label = "FormsWithCocosSharp", MainLauncher = true)]
	public class MainActivity : global::Xamarin.Forms.Platform.Android.FormsApplicationActivity
	{
		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);
			global::Xamarin.Forms.Forms.Init(this, bundle);
			LoadApplication(new App());
		}
	}
}
