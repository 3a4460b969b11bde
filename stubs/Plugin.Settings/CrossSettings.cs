// Replacement for Xam.Plugins.Settings (not served by the package registry): CrossSettings.Current
// stores each value as a line "key=value" in a file in the app's data folder
// ($XDG_DATA_HOME/FormsWithCocosSharp/settings), so a saved value survives a restart.
using System;
using System.Collections.Generic;
using System.IO;
using Plugin.Settings.Abstractions;

namespace Plugin.Settings
{
	public static class CrossSettings
	{
		public static ISettings Current { get; } = new FileSettings();
	}

	class FileSettings : ISettings
	{
		static string FilePath => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "FormsWithCocosSharp", "settings");

		static Dictionary<string, string> Read()
		{
			var values = new Dictionary<string, string>();
			if (File.Exists(FilePath))
				foreach (var line in File.ReadAllLines(FilePath))
				{
					int eq = line.IndexOf('=');
					if (eq > 0)
						values[line.Substring(0, eq)] = line.Substring(eq + 1);
				}
			return values;
		}

		T Get<T>(string key, T defaultValue)
		{
			return Read().TryGetValue(key, out var text) ? (T)Convert.ChangeType(text, typeof(T)) : defaultValue;
		}

		bool Put(string key, object value)
		{
			var values = Read();
			// A newline in a value is saved as a space, unlike Xam.Plugins.Settings, which stores
			// the string as given.
			values[key] = Convert.ToString(value).Replace("\n", " ");
			Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
			var lines = new List<string>();
			foreach (var pair in values)
				lines.Add(pair.Key + "=" + pair.Value);
			File.WriteAllLines(FilePath, lines);
			return true;
		}

		/// <summary>
		/// Every overload ignores fileName, so all values share one file. In Xam.Plugins.Settings,
		/// fileName selects a separate preferences file.
		/// </summary>
		public string GetValueOrDefault(string key, string defaultValue, string fileName = null) => Get(key, defaultValue);
		public int GetValueOrDefault(string key, int defaultValue, string fileName = null) => Get(key, defaultValue);
		public bool GetValueOrDefault(string key, bool defaultValue, string fileName = null) => Get(key, defaultValue);
		public bool AddOrUpdateValue(string key, string value, string fileName = null) => Put(key, value);
		public bool AddOrUpdateValue(string key, int value, string fileName = null) => Put(key, value);
		public bool AddOrUpdateValue(string key, bool value, string fileName = null) => Put(key, value);
	}
}
