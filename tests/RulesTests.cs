/*
 * Tests two rules without a phone. XorText with key 5 changes the request, and applying it twice
 * gives the request back. scoreViewModel prints lines as "rank. name score" and colours Orange the
 * line whose name is profile.pseudo, while "Bob" against "bob" stays DarkBlue.
 */
using FormsWithCocosSharp;
using Xamarin.Forms;
using Xunit;

public class RulesTests
{
	[Fact]
	public void XorTextTwiceGivesBackTheText()
	{
		var request = "score:12:3:0:42:secret";
		Assert.NotEqual(request, utils.XorText(request, 5));
		Assert.Equal(request, utils.XorText(utils.XorText(request, 5), 5));
	}

	[Fact]
	public void ScoreLinesReadRankNameScoreWithTheOwnNameOrange()
	{
		profile.pseudo = "bob";
		var board = new scoreViewModel();
		board.addEasy("1", "bob", "30");
		board.addMedium("2", "ann", "7");
		board.addHard("3", "Bob", "5");
		Assert.Equal("1. bob 30", board.scoreE[0].toPrint);
		Assert.Equal(Color.Orange, board.scoreE[0].TextColor);
		Assert.Equal("2. ann 7", board.scoreM[0].toPrint);
		Assert.Equal(Color.DarkBlue, board.scoreM[0].TextColor);
		Assert.Equal(Color.DarkBlue, board.scoreH[0].TextColor);
	}
}
