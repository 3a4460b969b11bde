/*
 * Checks how the app starts and moves between pages. With no saved nickname it opens the Register
 * page with the intro music. Saved settings set the menu's background, welcome text and profile.
 * Back leaves a page, and on the menu it ends the app. Home and open pause and resume the intro,
 * and a missing string key is shown as itself.
 */
using System.Diagnostics;
using System.IO;
using System.Text.RegularExpressions;
using FormsWithCocosSharp;
using FormsWithCocosSharp.Helpers;
using FormsWithCocosSharp.Resx;
using Xunit;

public class StartTests : PhoneFixture
{
	[Fact]
	public void WithoutNicknameTheNicknamePageOpensOverTheMenu()
	{
		Start(out var screen);
		Assert.StartsWith("== Register", screen);
		Assert.Contains("music: Content/Music/intro.mp3", screen);
	}

	[Fact]
	public void MenuLoadsSavedSettingsAndWelcomesThePlayer()
	{
		// These are written before Start because the menu is expected to load them as it opens.
		Settings.pseudoSettings = "bob";
		Settings.backSettings = "4";
		Settings.isSoundSettings = false;
		Settings.isMusicSettings = false;
		Start(out var screen);
		Assert.StartsWith("== MainPage (background c4.jpg)", screen);
		Assert.Contains("[button welcomeTxt] " + AppResources.welcomeLabel + "bob", screen);
		foreach (var label in new[] { AppResources.easyLabel, AppResources.mediumLabel, AppResources.hardLabel, AppResources.scoreLabel, AppResources.howLabel, AppResources.paramLabel })
			Assert.Contains("[button] " + label + "\n", screen);
		Assert.DoesNotContain("music:", screen);
		Assert.False(profile.isSound);
		Assert.Equal("bob", profile.pseudo);
	}

	[Fact]
	public void BackOnAnotherPageReturnsAndOnTheMenuEndsTheApp()
	{
		var phone = StartOnMenu(out _);
		phone.Run("tap " + AppResources.howLabel);
		Assert.StartsWith("== MainPage", phone.Run("back"));

		// Runs Device.dll as a separate process with the same data folder, so it opens on the
		// saved menu. Back there must end the process: the missing "> tap" shows the second
		// command was never read.
		var device = Process.Start(new ProcessStartInfo("dotnet", "Device.dll") { RedirectStandardInput = true, RedirectStandardOutput = true, Environment = { ["XDG_DATA_HOME"] = DataFolder } });
		device.StandardInput.WriteLine("back");
		device.StandardInput.WriteLine("tap " + AppResources.howLabel);
		var output = device.StandardOutput.ReadToEnd();
		device.WaitForExit();
		Assert.Contains("> back", output);
		Assert.DoesNotContain("> tap", output);
	}

	[Fact]
	public void HomePausesTheIntroMusicAndOpenResumesIt()
	{
		var phone = StartOnMenu(out var screen);
		Assert.Contains("music: Content/Music/intro.mp3", screen);
		Assert.DoesNotContain("music:", phone.Run("home"));
		Assert.Contains("music: Content/Music/intro.mp3", phone.Run("open"));
		// A menu made again, as when Android re-creates the activity, still plays the intro once.
		new FormsWithCocosSharp.Pages.MainPage();
		Assert.Single(Regex.Matches(phone.Screen(), "music: Content/Music/intro.mp3"));
	}

	[Fact]
	public void HowToPlayShowsTheRules()
	{
		var phone = StartOnMenu(out _);
		Assert.Contains(AppResources.ruleLabel, phone.Run("tap " + AppResources.howLabel));
	}

	[Fact]
	public void AKeyTheStringsLackShowsTheKeyItself()
	{
		Start(out _);
		// A TranslateExtension whose Text is not a known key returns the key itself, here
		// "noSuchLabel". ProvideValue is passed null as its service provider.
		Assert.Equal("noSuchLabel", new TranslateExtension { Text = "noSuchLabel" }.ProvideValue(null));
	}
}
