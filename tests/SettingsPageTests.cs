/*
 * Changes the settings page's background, music and sound choices. Each choice must be saved to
 * Settings at once and obeyed. Picking c7s.jpg sets background c7.jpg and backSettings to "7", and
 * the menu and "how" pages use it afterwards. Turning mSwitch off stops the intro music, and
 * turning it back on restarts it.
 */
using FormsWithCocosSharp.Helpers;
using FormsWithCocosSharp.Resx;
using Xunit;

public class SettingsPageTests : PhoneFixture
{
	[Fact]
	public void BackgroundMusicAndSoundChoicesAreSavedAndObeyed()
	{
		var phone = StartOnMenu(out _);
		phone.Run("tap " + AppResources.paramLabel);
		Assert.StartsWith("== param (background c7.jpg)", phone.Run("tap c7s.jpg"));
		Assert.Equal("7", Settings.backSettings);

		var screen = phone.Run("toggle mSwitch");
		Assert.Contains("[switch mSwitch] off", screen);
		Assert.DoesNotContain("music:", screen);
		Assert.False(Settings.isMusicSettings);
		Assert.Contains("music: Content/Music/intro.mp3", phone.Run("toggle mSwitch"));
		Assert.True(Settings.isMusicSettings);

		phone.Run("toggle nSwitch");
		Assert.False(Settings.isSoundSettings);

		Assert.StartsWith("== MainPage (background c7.jpg)", phone.Run("back"));
		Assert.StartsWith("== how (background c7.jpg)", phone.Run("tap " + AppResources.howLabel));
	}
}
