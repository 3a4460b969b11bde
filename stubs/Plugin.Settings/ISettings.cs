// Replacement for Xam.Plugins.Settings' ISettings: the typed reads and writes that the app calls.
namespace Plugin.Settings.Abstractions
{
	public interface ISettings
	{
		string GetValueOrDefault(string key, string defaultValue, string fileName = null);
		int GetValueOrDefault(string key, int defaultValue, string fileName = null);
		bool GetValueOrDefault(string key, bool defaultValue, string fileName = null);
		bool AddOrUpdateValue(string key, string value, string fileName = null);
		bool AddOrUpdateValue(string key, int value, string fileName = null);
		bool AddOrUpdateValue(string key, bool value, string fileName = null);
	}
}
