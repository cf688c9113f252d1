/*
 * Plays aircraft repair, stage 3. Stage waits until the four aircraft tiles are set, and Tiles
 * reads which ones are open from their Lock objects. Tools scripts the scanner, welder, pump and
 * fuel jobs in that order. The tests check that the full repair leads to Washing, and that a
 * locked tile opens through a rewarded video or, with no ad, shows a toast. They also check that a
 * tool pressed while returning neither freezes nor finishes twice, and that the welder finishes
 * when its sprite index reaches the array length exactly.
 */
using System.Collections.Generic;
using System.Linq;
using GoogleMobileAds.Api;
using UnityEngine;
using Xunit;

public class RepairTests {
	/// <summary>
	/// Three cracks are welded in turn, each with a 0.7 s drag and then a wait for the weld.
	/// </summary>
	static readonly string[] Welder = { "tap WelderIcon", "wait 1.5", "drag Welder Crack0 0.7", "wait 5", "drag Welder Crack1 0.7", "wait 5", "drag Welder Crack2 0.7", "wait 7" };

	/// <summary>Stage 3 shown, its tiles set (one open at random, three locked).</summary>
	static Play Stage() {
		var play = new Play();
		play.StartStage(3);
		play.Run("wait 2.2");
		return play;
	}

	static int[] Tiles(bool open) {
		// A tile counts as open when its Lock object is inactive. open=false returns the locked
		// ones.
		return Enumerable.Range(0, 4).Where(i => Game.Find("Lock" + i).activeSelf != open).ToArray();
	}

	static string[] Tools() {
		var commands = new List<string> { "tap ScannerIcon", "wait 1.5" };
		for(int scan = 0; scan < 3; scan++) {
			// Each of the three scans is followed by three wire drags, which gives the nine wire
			// sounds expected later.
			commands.AddRange(new[] { "drag Scanner Red 0.5", "wait 3", "drag Wire0L Wire0R 0.3", "drag Wire1R Wire1L 0.3", "drag Wire2L Wire2R 0.3", "wait 4" });
		}
		commands.AddRange(Welder);
		commands.AddRange(new[] { "tap PumpIcon", "wait 1.5", "press Pump", "move Wheel 6.5", "release", "wait 4" });
		// The fuel instrument is pressed, moved to the trigger, then held over the instrument for
		// 7.64 s before release.
		commands.AddRange(new[] { "tap FuelIcon", "wait 1.5", "press FuelInstrument", "move TriggerFuel 1.8", "move FuelInstrument 7.64", "release", "wait 8" });
		return commands.ToArray();
	}

	[Fact]
	public void TheOpenAircraftGetsItsFourToolsAndWashingFollows() {
		var play = Stage();
		// Exactly one tile starts open.
		Assert.Single(Tiles(true));
		string output = play.Run("tap AircraftTile" + Tiles(true)[0], "wait 3") + play.Run(Tools());
		Assert.Contains("au_sound: Saund/7_AircraftCleaning/6_DorOpen", output);
		Assert.Equal(3, Play.Count(output, "au_sound: Saund/5_RepairAircraft/2_ScanerWork"));
		Assert.Equal(9, Play.Count(output, "au_soundPeriod: Saund/5_RepairAircraft/3_Wire"));
		Assert.Equal(3, Play.Count(output, "au_sound: Saund/1_Other/0_Button"));
		Assert.Contains("au_soundPeriod: Saund/5_RepairAircraft/5_PumpWork", output);
		Assert.Contains("au_soundPeriod: Saund/5_RepairAircraft/6_FuelWork", output);
		// Four country sounds, one per finished tool, as the welder and pump counts in the press
		// test also show.
		Assert.Equal(4, Play.Count(output, "au_sound: Saund/2_Registartion/3_Country"));
		int washing = output.IndexOf("shown Washing");
		Assert.True(washing > output.IndexOf("au_sound: Saund/1_Other/4_DoneLevel"), output);
		// Only output before Washing is shown is checked for exceptions.
		Assert.DoesNotContain("exception", output.Substring(0, washing));
	}

	/// <summary>The video's reload fails, and C_Reward retries only 5.5 s later: a tap at once finds no
	/// ad, starts a load and shows the toast.</summary>
	[Fact]
	public void ALockedTileOpensThroughTheVideoAndWithoutAnAdTheTapShowsTheToast() {
		var play = Stage();
		int[] locked = Tiles(false);
		Assert.Equal(3, locked.Length);
		// The next ad load is set to fail, so the reload that follows the first video fails.
		RewardBasedVideoAd.FailNextLoad = true;
		string first = play.Run("tap AircraftTile" + locked[0]);
		Assert.Contains("ad: rewarded video shown", first);
		Assert.Contains("ad: rewarded video failed to load", first);
		// After the video, the first locked tile is no longer locked.
		Assert.DoesNotContain(locked[0], Tiles(false));
		string noAd = play.Run("tap AircraftTile" + locked[1]);
		// A tap right away finds no ad. The toast is shown and a new load starts, but no video
		// plays and the tile stays locked.
		Assert.Contains("java: toast.ToastY.fToastShow(currentActivity, \"Try it in a few seconds, there is no video advertising at the moment.\", 1)", noAd);
		Assert.Contains("ad: rewarded video loaded", noAd);
		Assert.DoesNotContain("ad: rewarded video shown", noAd);
		Assert.Contains(locked[1], Tiles(false));
		string video = play.Run("tap AircraftTile" + locked[1]);
		Assert.Contains("ad: rewarded video shown", video);
		Assert.DoesNotContain(locked[1], Tiles(false));
		// An unlocked tile then opens like the first one, with the door sound.
		Assert.Contains("au_sound: Saund/7_AircraftCleaning/6_DorOpen", play.Run("tap AircraftTile" + locked[1]));
	}

	/// <summary>A press and release while the torch returns from a weld, or while the pump returns
	/// after pumping, neither freezes the tool nor finishes it twice.</summary>
	[Fact]
	public void APressWhileAToolReturnsFromItsJobNeitherFreezesNorRepeatsIt() {
		var play = Stage();
		var welder = new List<string>(Welder);
		// Inserted after the first crack's drag, the press comes 4.3 s into that weld's wait,
		// while the torch returns.
		welder.InsertRange(3, new[] { "wait 4.3", "press Welder", "wait 0.1", "release" });
		string weld = play.Run("tap AircraftTile" + Tiles(true)[0], "wait 3") + play.Run(welder.ToArray());
		Assert.Equal(3, Play.Count(weld, "au_sound: Saund/1_Other/0_Button"));
		Assert.Equal(1, Play.Count(weld, "au_sound: Saund/2_Registartion/3_Country"));
		// The pump is pressed again 0.1 s after its release, while it returns. A single country
		// sound means it finished once.
		string pump = play.Run("tap PumpIcon", "wait 1.5", "press Pump", "move Wheel 6.5", "release", "wait 0.1", "press Pump", "wait 0.1", "release", "wait 4");
		Assert.Equal(1, Play.Count(pump, "au_sound: Saund/2_Registartion/3_Country"));
	}

	/// <summary>At a frame step of 1/32 s the torch's sprite index lands exactly on the arrays' length.</summary>
	[Fact]
	public void TheWelderFinishesWhenTheSpriteIndexReachesTheLength() {
		// FrameStep is static. It is set back to 0.02 in finally, and tests run one at a time, so
		// no other test sees this step.
		Engine.FrameStep = 1f / 32f;
		try {
			var play = Stage();
			string output = play.Run("tap AircraftTile" + Tiles(true)[0], "wait 3") + play.Run(Welder);
			Assert.DoesNotContain("exception", output);
			Assert.Equal(3, Play.Count(output, "au_sound: Saund/1_Other/0_Button"));
			Assert.Contains("au_sound: Saund/2_Registartion/3_Country", output);
		} finally {
			Engine.FrameStep = 0.02f;
		}
	}
}
