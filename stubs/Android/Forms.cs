// Stand-in for Xamarin.Forms' Android platform (Xamarin.Forms.Platform.Android), which needs the
// Android workload: Forms.Init and the application activity that MainActivity derives from. It shows
// no native views; it does what the platform's renderers do for the pages: marks them platform-enabled,
// sends Appearing and Disappearing as they are pushed and popped, and keeps the alert a page opens.
using System;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms
{
	public static class Forms
	{
		public static void Init(global::Android.Content.Context activity, global::Android.OS.Bundle bundle)
		{
			Device.PlatformServices = new Platform.Android.PlatformServices();
			DependencyService.Register<ISystemResourcesProvider, Platform.Android.SystemResourcesProvider>();
		}
	}
}

namespace Xamarin.Forms.Platform.Android
{
	public class FormsApplicationActivity : global::Android.App.Activity
	{
		Application application;

		// The alert that a page has open, until it is answered.
		public AlertArguments Alert { get; set; }

		public Page CurrentPage => (application.MainPage as NavigationPage)?.CurrentPage ?? application.MainPage;

		protected void LoadApplication(Application application)
		{
			this.application = application;
			MessagingCenter.Subscribe<Page, AlertArguments>(this, Page.AlertSignalName, (page, alert) => Alert = alert);
			if (application.MainPage is NavigationPage navigation)
			{
				navigation.Pushed += (s, e) =>
				{
					var stack = navigation.Navigation.NavigationStack;
					stack[stack.Count - 2].SendDisappearing();
					Show(e.Page);
				};
				navigation.Popped += (s, e) =>
				{
					e.Page.SendDisappearing();
					Show(navigation.CurrentPage);
				};
				navigation.IsPlatformEnabled = true;
				navigation.CurrentPage.IsPlatformEnabled = true;
			}
			application.SendStart();
			Show(application.MainPage);
		}

		static void Show(Page page)
		{
			page.IsPlatformEnabled = true;
			page.SendAppearing();
		}

		protected override void OnPause() => application.SendSleep();
		protected override void OnResume() => application.SendResume();

		public override void OnBackPressed()
		{
			if (!application.MainPage.SendBackButtonPressed())
				base.OnBackPressed();
		}
	}

	class SystemResourcesProvider : ISystemResourcesProvider
	{
		public IResourceDictionary GetSystemResources() => new ResourceDictionary();
	}

	class PlatformServices : IPlatformServices
	{
		// The thread that called Forms.Init is the main (UI) thread; work for it goes to its context.
		readonly Thread mainThread = Thread.CurrentThread;
		readonly SynchronizationContext mainContext = SynchronizationContext.Current;

		public bool IsInvokeRequired => Thread.CurrentThread != mainThread;
		public OSAppTheme RequestedTheme => OSAppTheme.Light;
		public string RuntimePlatform => Device.Android;

		public void BeginInvokeOnMainThread(Action action)
		{
			if (mainContext == null)
				action();
			else
				mainContext.Post(_ => action(), null);
		}

		public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();
		public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) => size == NamedSize.Medium ? 18 : 14;
		public Color GetNamedColor(string name) => Color.Default;
		public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => new SizeRequest();
		public string GetHash(string input) => input.GetHashCode().ToString();
		public string GetMD5Hash(string input) => GetHash(input);
		public Ticker CreateTicker() => throw new NotSupportedException();
		public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => throw new NotSupportedException();
		public IIsolatedStorageFile GetUserStoreForApplication() => throw new NotSupportedException();
		public void OpenUriAction(Uri uri) => throw new NotSupportedException();
		public void StartTimer(TimeSpan interval, Func<bool> callback) => throw new NotSupportedException();
		public void QuitApplication() => throw new NotSupportedException();
	}
}
