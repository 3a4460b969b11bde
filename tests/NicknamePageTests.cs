/*
 * Checks the nickname page without a server. The entry keeps only the first eleven letters typed.
 * A name with a space or a "!" raises an alert containing nickLabel4, and a later "b" raises
 * nickLabel2; after that, ok leaves the page with its OK button showing.
 */
using FormsWithCocosSharp.Resx;
using Xunit;

public class NicknamePageTests : PhoneFixture
{
	[Fact]
	public void NameChecksThatNeedNoServer()
	{
		var phone = Start(out _);
		Assert.Contains("[entry PseudoTxt] abcdefghijk\n", phone.Run("type abcdefghijklmno"));

		phone.Run("type bo b");
		Assert.Contains("alert: " + AppResources.z1Label + ": " + AppResources.nickLabel4, phone.Run("tap OK"));
		phone.Run("ok");
		phone.Run("type b!");
		Assert.Contains(AppResources.nickLabel4, phone.Run("tap OK"));
		phone.Run("ok");

		phone.Run("type b");
		Assert.Contains(AppResources.nickLabel2, phone.Run("tap OK"));
		Assert.Contains("[button okButton] OK\n", phone.Run("ok"));
	}
}
