/*
 * Runs the app against GameServer on the fixture's port. The app reaches the server through the
 * default proxy that PhoneFixture gives HttpClient, so its posts to the score host end up there.
 * Register gives each phone a fresh XDG_DATA_HOME before starting it, so each phone has its own
 * saved settings, and Settings reads the most recent folder. Boards posts a score request directly
 * to read what the server has stored.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using FormsWithCocosSharp;
using FormsWithCocosSharp.Helpers;
using FormsWithCocosSharp.Resx;
using GameServerStandIn;
using PhoneStandIn;
using Xunit;

public class ServerTests : PhoneFixture
{
	// Registers NAME from a phone with a settings folder of its own, and leaves that phone on the menu.
	Phone Register(string name)
	{
		// The new folder replaces the fixture's DataFolder, so this phone starts with no nickname
		// and opens the nickname page. Settings read in the test afterwards come from this phone's
		// folder.
		Environment.SetEnvironmentVariable("XDG_DATA_HOME", Directory.CreateTempSubdirectory().FullName);
		var phone = Start(out _);
		phone.Run("type " + name);
		phone.Run("tap OK");
		return phone;
	}

	// The server's boards, as it answers a score request from no player.
	string Boards()
	{
		// The request is encoded with key 5, like the app's own requests. Its name fields are
		// empty, so it counts as coming from no player.
		var request = new Dictionary<string, string> { ["p"] = utils.XorText("score:0:0:0::", 5) };
		using var client = new HttpClient();
		return client.PostAsync("http://www.scoreserver.example/game_android/score_update.php", new FormUrlEncodedContent(request)).Result.Content.ReadAsStringAsync().Result;
	}

	[Fact]
	public void RegisteringAFirstNicknameSavesItAndWelcomesThePlayer()
	{
		// The using statement stops the server when the test ends. Registering "ann" first makes
		// "bob" the second player, which is why the saved id is "2".
		using var server = GameServer.Start(Port);
		Register("ann");
		var phone = Register("bob");
		Assert.StartsWith("== MainPage", phone.Screen());
		Assert.Contains(AppResources.welcomeLabel + "bob", phone.Screen());
		Assert.Equal("bob", Settings.pseudoSettings);
		Assert.Equal("2", Settings.idSettings);
		Assert.NotEmpty(Settings.secureSettings);

		// A third phone that asks for the name "ann", already taken, stays on the Register page
		// and shows ppris.
		phone = Register("ann");
		Assert.StartsWith("== Register", phone.Screen());
		Assert.Contains(AppResources.ppris, phone.Screen());
	}

	[Fact]
	public void WithNoServerTheNicknamePageSaysSo()
	{
		// No server is started, so the request through the proxy gets no answer. The page shows
		// noNetworkLabel and no nickname is saved.
		var phone = Register("ann");
		Assert.Contains(AppResources.noNetworkLabel, phone.Screen());
		Assert.Equal("", Settings.pseudoSettings);
	}

	[Fact]
	public void ChangingTheNicknameRenamesThePlayer()
	{
		using var server = GameServer.Start(Port);
		Register("ann");
		var phone = Register("bob");
		// Tapping the welcome text opens the nickname page filled with the current name. A name
		// already taken is refused, and an unused one replaces "bob" on the server.
		Assert.Contains("[entry PseudoTxt] bob\n", phone.Run("tap welcomeTxt"));
		phone.Run("type ann");
		Assert.Contains(AppResources.ppris, phone.Run("tap OK"));
		phone.Run("ok");
		phone.Run("type robert");
		Assert.Contains(AppResources.welcomeLabel + "robert", phone.Run("tap OK"));
		Assert.Equal("robert", Settings.pseudoSettings);
		Assert.Contains("pseudo=\"robert\"", Boards());
		Assert.DoesNotContain("pseudo=\"bob\"", Boards());
	}

	[Fact]
	public void TheMenuSendsTheBestScoresAndTheScoresPageShowsTheBoards()
	{
		using var server = GameServer.Start(Port);
		Register("ann");
		var phone = Register("bob");
		// The best scores are written only after registering. Boards therefore lacks them until
		// the app is started again on the menu, which sends them.
		Settings.easySettings = 12;
		Settings.mediumSettings = 3;
		Settings.hardSettings = 7;
		Assert.DoesNotContain("score=\"12\"", Boards());
		phone = Start(out _);
		Assert.Contains("pseudo=\"bob\" score=\"12\"", Boards());

		var screen = phone.Run("tap " + AppResources.scoreLabel);
		Assert.Contains(AppResources.myScoreLabel + " 12\n" + AppResources.myScoreLabel + " 3\n" + AppResources.myScoreLabel + " 7\n", screen);
		// The first board lists bob's 12 in Orange above ann's 0 in DarkBlue, and the second board
		// lists bob's 3 first.
		Assert.Contains("[list]\n  1. bob 12 (Orange)\n  2. ann 0 (DarkBlue)\n[list]\n  1. bob 3 (Orange)\n", screen);
	}
}
