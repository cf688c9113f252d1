/*
 * Checks launch and the main menu. Launch must print the analytics login, the plugin init call and
 * a loaded rewarded video. The menu's four buttons are read from list. Play, or a menu figure,
 * leads to the ticket desk.
 */
using Xunit;

public class MenuTests {
	[Fact]
	public void LaunchShowsTheMenuAndPlayOpensTheTicketDesk() {
		var play = new Play();
		string launch = play.Output;
		Assert.Contains("analytics: login", launch);
		Assert.Contains("java: com.yovostudio.plugin.DradetecSDKUnity.fInit", launch);
		Assert.Contains("ad: rewarded video loaded", launch);
		Assert.DoesNotContain("exception", launch);
		string menu = play.Run("wait 3", "list");
		Assert.Contains("au_music: Saund/0_Bg/1_Start", menu);
		foreach(string button in new[] { "Play", "Quit", "Site", "Rate" }) {
			// list prints each object on its own line, indented by two spaces. Carriage returns
			// are removed so the match also holds on CRLF output.
			Assert.Contains("  " + button + "\n", menu.Replace("\r", ""));
		}
		// The 8 s wait covers the button sound, the stage change and the registration music.
		string game = play.Run("tap Play", "wait 8");
		Assert.Contains("au_sound: Saund/1_Other/0_Button", game);
		Assert.Contains("shown Registration", game);
		Assert.Contains("au_music: Saund/0_Bg/2_Registration", game);
		Assert.DoesNotContain("exception", game);
	}

	[Fact]
	public void AMenuFigureStartsTheGameWithItsAnimal() {
		// Seed 3's Play picks the crocodiles; the figure picks the elephants.
		string game = new Play(3).Run("wait 3", "tap MenuFigure4", "wait 9", "tap MapButton", "wait 4");
		Assert.Contains("shown Registration", game);
		Assert.Contains("au_soundAnimal: Saund/11_Sound_Player/Elephant/Elefant_Father_0", game);
		// No crocodile asset may appear, so the figure's animal replaces the one seed 3 would
		// pick.
		Assert.DoesNotContain("Crocodil", game);
	}
}
