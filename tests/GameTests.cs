/*
 * Drives the game scenes through a Phone from PhoneFixture and checks each step by parsing the
 * text screen it returns. Nodes reads each indented "Color WxH at X,Y" line into a record, and the
 * other helpers pick blocks (180 high) and lasers (3 high) out of it by height, or read the score.
 * StartGame gives IntroLayer.numGen a fixed seed before the app starts, so the random sequence it
 * yields is the same on every run of a test. PlayWell then keeps touching blocks until a condition
 * on the screen holds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using FormsWithCocosSharp;
using FormsWithCocosSharp.Helpers;
using FormsWithCocosSharp.Resx;
using PhoneStandIn;
using Xunit;

public class GameTests : PhoneFixture
{
	record Node(string Color, int Width, int Height, int X, int Y);

	/// <summary>
	/// Only lines that begin with spaces match, and X and Y may be negative. For example, "  Red
	/// 95x180 at 40,250" gives Node("Red", 95, 180, 40, 250).
	/// </summary>
	static List<Node> Nodes(string screen) =>
		Regex.Matches(screen, @"^ +(\w+) (\d+)x(\d+) at (-?\d+),(-?\d+)", RegexOptions.Multiline)
			.Select(m => new Node(m.Groups[1].Value, int.Parse(m.Groups[2].Value), int.Parse(m.Groups[3].Value), int.Parse(m.Groups[4].Value), int.Parse(m.Groups[5].Value))).ToList();

	static List<Node> Blocks(string screen) => Nodes(screen).Where(n => n.Height == 180).ToList();
	static List<Node> Lasers(string screen) => Nodes(screen).Where(n => n.Height == 3).ToList();
	/// <summary>
	/// Finds the laser whose span from X up to X+Width contains the block's left edge. For example,
	/// a laser at X=0 that is 480 wide covers a block at X=200. Single throws if no laser covers
	/// the block or more than one does, which fails the test.
	/// </summary>
	static Node LaserOver(string screen, Node block) => Lasers(screen).Single(l => l.X <= block.X && block.X < l.X + l.Width);
	static int Count(string screen, int height) => Nodes(screen).Count(n => n.Height == height);
	/// <summary>
	/// If the screen has no "SCORE: n" text, the group is empty and int.Parse throws.
	/// </summary>
	static int Score(string screen) => int.Parse(Regex.Match(screen, "SCORE: (\\d+)").Groups[1].Value);

	Phone StartGame(string level, int seed)
	{
		// The seed is set before StartOnMenu, so that the game draws from this generator from the
		// start.
		IntroLayer.numGen = new Random(seed);
		var phone = StartOnMenu(out _);
		phone.Run("tap " + level);
		return phone;
	}

	// Touches each block near the line whose colour its lane's laser would not let through, until done.
	static string PlayWell(Phone phone, Func<string, bool> done)
	{
		var screen = phone.Screen();
		while (!done(screen))
		{
			// Only blocks with Y between 60 and 300 are touched. The touch lands 40 right and 90
			// up from the block's corner, inside the 95x180 block, so a block at 200,150 gets
			// "touch 240 240". The screen is read again only after each 0.25-second wait, and done
			// is checked once per pass.
			foreach (var block in Blocks(screen).Where(b => b.Y > 60 && b.Y < 300 && b.Color != LaserOver(screen, b).Color))
				phone.Run($"touch {block.X + 40} {block.Y + 90}");
			screen = phone.Run("wait 0.25");
		}
		return screen;
	}

	[Fact]
	public void EachLevelShowsItsLasersAndDropsItsBlocks()
	{
		var phone = StartGame(AppResources.easyLabel, 1);
		foreach (var (level, lasers) in new[] { (AppResources.easyLabel, 1), (AppResources.mediumLabel, 2), (AppResources.hardLabel, 4) })
		{
			var screen = phone.Run("tap " + level);
			Assert.Equal(lasers, Lasers(screen).Count);
			Assert.Equal(6, Blocks(screen).Count);
			var lowest = Blocks(screen).Min(b => b.Y);
			// The lowest block's Y must shrink by 119 to 121 during one second, so blocks fall
			// about 120 units per second. The range allows for rounding.
			Assert.InRange(lowest - Blocks(phone.Run("wait 1")).Min(b => b.Y), 119, 121);
			// Back returns to the menu, so the next level can be tapped from there.
			phone.Run("back");
		}
	}

	[Fact]
	public void AMatchingBlockScoresAndAnotherBurstsUnderTheCreature()
	{
		var phone = StartGame(AppResources.easyLabel, 3);
		var screen = phone.Screen();
		// Waits in 0.1-second steps until the first node 135 high appears, then checks the sound,
		// the two 90-high nodes and the sprites shown at that moment.
		while (Count(screen, 135) == 0)
			screen = phone.Run("wait 0.1");
		Assert.Contains("effects: Sound/passepas.wav", screen);
		Assert.Equal(2, Count(screen, 90));
		Assert.Contains("sprite axolotl_angry.png at", screen);
		screen = phone.Run("wait 1");
		Assert.Matches(@"sprite axolotl_walk\d.png \(animated\)", screen);

		while (Score(screen) == 0)
			screen = phone.Run("wait 0.1");
		Assert.Matches("effects: Sound/passe[1-4].wav", screen);
		// Waits until four nodes 135 high are on screen, and then expects the second music track.
		while (Count(screen, 135) < 4)
			screen = phone.Run("wait 0.1");
		Assert.Contains("game music: Music/Panicthemefinal.mp3", screen);
	}

	[Fact]
	public void ATouchPaintsABlockItsLanesLaserColourAndASecondGreysIt()
	{
		var phone = StartGame(AppResources.hardLabel, 1);
		var screen = phone.Screen();
		// Picks a block whose colour differs from its lane's laser, so the first touch visibly
		// changes the block's colour.
		var block = Blocks(screen).First(b => b.Color != LaserOver(screen, b).Color);
		var laser = LaserOver(screen, block).Color;
		var touch = $"touch {block.X + 40} {block.Y + 90}";
		Assert.Contains($"{laser} 95x180 at {block.X},{block.Y}", phone.Run(touch));
		screen = phone.Run(touch);
		Assert.Contains($"Gray 95x180 at {block.X},{block.Y}", screen);

		while (Count(screen, 135) == 0)
			screen = phone.Run("wait 0.1");
		Assert.Equal(2, Nodes(screen).Count(n => n.Color == "Gray" && n.Height == 90));
	}

	[Fact]
	public void EveryFifthPointChangesTheLasersAndBurstsTheThreeOldestBlocks()
	{
		var phone = StartGame(AppResources.easyLabel, 1);
		// The screen at score 4 is kept, so the laser colour can be compared with the one shown
		// after the fifth point.
		var before = PlayWell(phone, s => Score(s) == 4);
		var screen = PlayWell(phone, s => Score(s) == 5);
		Assert.Contains("Sound/colorchangealt.wav", screen);
		Assert.NotEqual(Lasers(before)[0].Color, Lasers(screen)[0].Color);
		Assert.Equal(6, Blocks(screen).Count);
		Assert.All(Blocks(screen), b => Assert.True(b.Y > 300));
		Assert.True(Count(screen, 90) >= 4);
		Assert.Equal(0, Count(screen, 135));

		var lowest = Blocks(screen).Min(b => b.Y);
		// Right after the fifth point, blocks fall 139 to 141 units per second, faster than the
		// 120 at the start of the game.
		Assert.InRange(lowest - Blocks(phone.Run("wait 1")).Min(b => b.Y), 139, 141);
		Assert.Equal(5, Score(phone.Screen()));
	}

	[Fact]
	public void FiveStackedBlocksEndTheGameAndKeepTheBestScoreWithSoundOff()
	{
		// Sound is turned off and the medium best is set before the app starts. The test can then
		// check that no sound plays, and that playing medium without touching leaves the best of
		// 1000 as it was.
		Settings.isSoundSettings = false;
		Settings.mediumSettings = 1000;
		var phone = StartGame(AppResources.easyLabel, 1);
		PlayWell(phone, s => Score(s) == 2);
		// A minute with no touches lets the blocks pile up until the game ends. The easy best
		// saved in Settings must then equal the final score.
		var screen = phone.Run("wait 60");
		Assert.Contains("sprite axolotl_dead.png at", screen);
		Assert.Contains("sprite Images/censored.png", screen);
		Assert.Equal(5, Count(screen, 135));
		Assert.DoesNotContain("game music:", screen);
		Assert.DoesNotContain("effects:", screen);
		Assert.Equal(Score(screen), Settings.easySettings);

		phone.Run("back");
		Assert.Contains(AppResources.myScoreLabel + " " + Score(screen) + "\n", phone.Run("tap " + AppResources.scoreLabel));

		phone.Run("back");
		phone.Run("tap " + AppResources.mediumLabel);
		phone.Run("wait 60");
		Assert.Equal(1000, Settings.mediumSettings);
	}
}
