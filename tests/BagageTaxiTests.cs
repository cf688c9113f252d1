/*
 * Drives stage 7 through a Play session of scripted taps and waits, then checks the printed log.
 * The first test finds the wanted bag by reading each bag's C_BagageDone._used flag, makes four
 * correct picks, then waits through the taxi, the level end and a reload to the menu. The second
 * test taps an unwanted bag, checks that it is refused, and then checks that a correct tap is
 * still accepted.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class BagageTaxiTests {
	/// <summary>The bag that the bubble asks for: the one whose pick counts.</summary>
	static string Wanted(bool wanted = true) {
		// Only the three named bags are searched; First throws if none matches, which fails the
		// test instead of tapping nothing.
		return new[] { "Bag0", "Bag1", "Bag2" }.First(name => Game.Find(name).GetComponent<C_BagageDone>()._used == wanted);
	}

	[Fact]
	public void FourBagsThenTheTaxiThenTheMenuAfterTheReload() {
		var play = new Play();
		Assert.Contains("shown Baggage", play.StartStage(7));
		string bags = play.Run("wait 8.5");
		for(int round = 0; round < 4; round++) {
			bags += play.Run("tap " + Wanted(), "wait 12.3");
		}
		Assert.Equal(4, Play.Count(bags, "au_sound: Saund/4_Sorting/4_BaggageOK"));
		Assert.Equal(0, Play.Count(bags, "15_PrittingNot"));
		GameObject manager = Game.Find("ManagerDradetec");
		string taxi = play.Run("wait 45");
		Assert.Contains("shown Taxi", play.Output);
		Assert.Equal(4, Play.Count(taxi, "au_sound: Saund/10_Taxi/3_CarDorClose"));
		Assert.Equal(2, Play.Count(taxi, "au_soundPeriod: Saund/10_Taxi/1_Car"));
		Assert.Contains("au_sound: Saund/1_Other/4_DoneLevel", taxi);
		string again = play.Run("wait 12", "list", "tap Play", "wait 4");
		Assert.Contains("load level 0", again);
		Assert.Contains("  Play\n", again.Replace("\r", ""));
		// The manager found before the reload must be the single one after it, so it survived the
		// load and no second copy was made.
		Assert.Same(manager, Engine.Objects.Single(go => go.name == "ManagerDradetec"));
		// Exactly one login event over the whole run, reload included.
		Assert.Equal(1, Play.Count(play.Output, "analytics: login"));
		Assert.Contains("shown Registration", again);
		Assert.Contains("au_music: Saund/0_Bg/2_Registration", again);
		Assert.DoesNotContain("exception", play.Output);
	}

	[Fact]
	public void AnotherBagIsRefusedAndTheRoundWaits() {
		var play = new Play();
		play.StartStage(7);
		play.Run("wait 8.5");
		string wrong = play.Run("tap " + Wanted(false), "wait 10");
		Assert.Contains("au_sound: Saund/2_Registartion/15_PrittingNot", wrong);
		Assert.DoesNotContain("BaggageOK", wrong);
		Assert.DoesNotContain("WalkBagage", wrong);
		Assert.Contains("au_sound: Saund/4_Sorting/4_BaggageOK", play.Run("tap " + Wanted()));
	}
}
