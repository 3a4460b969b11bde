// Helpers/Settings.cs
using System.Net.Http;


using Plugin.Settings;
using Plugin.Settings.Abstractions;

namespace FormsWithCocosSharp.Helpers
{
  /// <summary>
  /// This is the Settings static class that can be used in your Core solution or in any
  /// of your client applications. All settings are laid out the same exact way with getters
  /// and setters. 
  /// </summary>
  public static class Settings
  {
    #region Setting Constants
	/// <summary>
	/// Each key names one entry in the plugin's settings store, and each default is what a getter
	/// returns while that key has never been written. Renaming a key leaves earlier saved values
	/// unread.
	/// </summary>
	private const string pseudoKey = "pseudo_key";
    private static readonly string pseudoDefault = "";
    private const string idKey = "id_key";
    private static readonly string idDefault = "";
    private const string secureKey = "secure_key";
    private static readonly string secureDefault = "";
	
	/// <summary>
	/// The three difficulty entries are stored as integers and read as zero until first set.
	/// </summary>
	private const string easyKey = "easy_key";
	private static readonly int easyDefault = 0;
	private const string mediumKey = "medium_key";
	private static readonly int mediumDefault = 0;
	private const string hardKey = "hard_key";
	private static readonly int hardDefault = 0;
	private const string backKey = "back_key";
	/// <summary>
	/// This value is kept as text rather than a number, so callers must parse or compare it as a
	/// string.
	/// </summary>
	private static readonly string backDefault = "1";
	
	private const string isMusicKey = "isMusic_key";
	/// <summary>
	/// Music and sound both read as enabled until a value is stored.
	/// </summary>
	private static readonly bool isMusicDefault = true;
	private const string isSoundKey = "isSound_key";
	private static readonly bool isSoundDefault = true;
	
    #endregion
	
    /// <summary>
    /// Resolves CrossSettings.Current on every access instead of caching it, so all properties go
    /// through the same shared plugin instance.
    /// </summary>
    private static ISettings AppSettings
    {
      get
      {
        return CrossSettings.Current;
      }
    }

    /// <summary>
    /// Every property here follows one pattern: the getter reads its key with the typed default,
    /// and the setter writes straight away through AddOrUpdateValue, with no separate save step.
    /// </summary>
    public static string secureSettings
    {
      get
      {
        return AppSettings.GetValueOrDefault(secureKey, secureDefault);
      }
      set
      {
        AppSettings.AddOrUpdateValue(secureKey, value);
      }
    }
    public static string idSettings
    {
      get
      {
        return AppSettings.GetValueOrDefault(idKey, idDefault);
      }
      set
      {
        AppSettings.AddOrUpdateValue(idKey, value);
      }
    }
    public static string pseudoSettings
    {
      get
      {
        return AppSettings.GetValueOrDefault(pseudoKey, pseudoDefault);
      }
      set
      {
        AppSettings.AddOrUpdateValue(pseudoKey, value);
      }
    }
	
	/// <summary>
	/// Its getter and setter use string overloads, so the stored value stays text.
	/// </summary>
	public static string backSettings
    {
      get
      {
        return AppSettings.GetValueOrDefault(backKey, backDefault);
      }
      set
      {
        AppSettings.AddOrUpdateValue(backKey, value);
      }
    }
	
	/// <summary>
	/// Uses the bool overloads, so reads never need parsing.
	/// </summary>
	public static bool isSoundSettings
    {
      get
      {
        return AppSettings.GetValueOrDefault(isSoundKey, isSoundDefault);
      }
      set
      {
        AppSettings.AddOrUpdateValue(isSoundKey, value);
      }
    }
	public static bool isMusicSettings
    {
      get
      {
        return AppSettings.GetValueOrDefault(isMusicKey, isMusicDefault);
      }
      set
      {
        AppSettings.AddOrUpdateValue(isMusicKey, value);
      }
    }
	
	/// <summary>
	/// The setter replaces the stored number outright, so any comparison, such as keeping only a
	/// better result, must be done by the caller first.
	/// </summary>
	public static int easySettings
    {
      get
      {
        return AppSettings.GetValueOrDefault(easyKey, easyDefault);
      }
      set
      {
        AppSettings.AddOrUpdateValue(easyKey, value);
      }
    }
	public static int mediumSettings
    {
      get
      {
        return AppSettings.GetValueOrDefault(mediumKey, mediumDefault);
      }
      set
      {
        AppSettings.AddOrUpdateValue(mediumKey, value);
      }
    }
	public static int hardSettings
    {
      get
      {
        return AppSettings.GetValueOrDefault(hardKey, hardDefault);
      }
      set
      {
        AppSettings.AddOrUpdateValue(hardKey, value);
      }
    }
	
  }
}
