// Stand-in for the Android device's API (Mono.Android), which needs the Android workload these
// machines lack: only the members that the app calls. Nothing is played or drawn; state is kept so
// that the host (stubs/Device) can show it.
using System;
using System.Collections.Generic;
using System.IO;

namespace Android.OS
{
	public static class Process
	{
		public static int MyPid() => Environment.ProcessId;

		// Ends this process, as Android does for the app's own pid.
		public static void KillProcess(int pid)
		{
			if (pid == MyPid())
				Environment.Exit(0);
		}
	}

	public class Bundle { }
}

namespace Android.Content
{
	public class Context
	{
		public Res.AssetManager Assets { get; } = new Res.AssetManager();
	}
}

namespace Android.Content.Res
{
	public class AssetManager
	{
		// The app's Assets folder, which the build copies beside the app; a missing file throws.
		public AssetFileDescriptor OpenFd(string fileName)
		{
			var file = new FileInfo(Path.Combine(AppContext.BaseDirectory, "Assets", fileName));
			return new AssetFileDescriptor { FileDescriptor = new Java.IO.FileDescriptor(fileName), Length = file.Length };
		}
	}

	public class AssetFileDescriptor
	{
		public Java.IO.FileDescriptor FileDescriptor { get; set; }
		public long StartOffset { get; set; }
		public long Length { get; set; }
		// The stand-in holds no open file, so there is nothing to close.
		public void Close() { }
	}
}

namespace Java.IO
{
	public class FileDescriptor
	{
		public FileDescriptor(string path) { Path = path; }
		public string Path { get; }
	}
}

namespace Android.App
{
	public class Application : Content.Context
	{
		public static Content.Context Context { get; } = new Application();
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class ActivityAttribute : Attribute
	{
		public string Label { get; set; }
		public bool MainLauncher { get; set; }
	}

	public class Activity : Content.Context
	{
		protected virtual void OnCreate(OS.Bundle savedInstanceState) { }
		protected virtual void OnPause() { }
		protected virtual void OnResume() { }
		public virtual void OnBackPressed() { }

		// What the system calls as the activity is created, sent to the background and brought back.
		public void PerformCreate(OS.Bundle bundle) => OnCreate(bundle);
		public void PerformPause() => OnPause();
		public void PerformResume() => OnResume();
	}
}

namespace Android.Media
{
	public class MediaPlayer
	{
		// Every player made, so that the host can show what plays.
		public static readonly List<MediaPlayer> Players = new List<MediaPlayer>();

		public MediaPlayer() { Players.Add(this); }

		public bool Looping { get; set; }
		public bool IsPlaying { get; private set; }
		public string DataSource { get; private set; }
		public event EventHandler Prepared;

		public void SetDataSource(Java.IO.FileDescriptor fd, long offset, long length) { DataSource = fd.Path; }
		public void Prepare() { Prepared?.Invoke(this, EventArgs.Empty); }
		public void Start() { IsPlaying = true; }
		public void Stop() { IsPlaying = false; }
		public void Release() { IsPlaying = false; }
	}
}

namespace Android.Runtime
{
	public static class ResourceIdManager
	{
		public static void UpdateIdValues() { }
	}
}
