/*
 * Plays washing, stage 4: the sponge on the mud spots, the washcloth over the aircraft, the shower
 * over the bubbles, then the drying cloth, before Cleaning. Each step's Done sound, and the icon
 * that list shows at its end, tell whether the next tool has been unlocked. Bubbles counts the
 * bubbles the player can see. The tests run the full wash, check that locked icons and tools let
 * go too early hand nothing on, and check that grabbing a tool again as it returns or leaves
 * finishes it only once.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class WashingTests {
	/// <summary>
	/// The sponge is pressed and moved over four spots for 1.1 s each, and is not released. Callers
	/// add the fifth spot and a release, or just a release.
	/// </summary>
	static readonly string[] Sponge = { "tap SpongeIcon", "wait 1.2", "press Sponge", "move Mud0 1.1", "move Mud1 1.1", "move Mud2 1.1", "move Mud3 1.1" };
	/// <summary>
	/// The shower is held down and passed over the six bubbles for 0.1 s each.
	/// </summary>
	static readonly string[] Shower = { "tap ShowerIcon", "wait 1.2", "press Shower", "move Bubble0 0.1", "move Bubble1 0.1", "move Bubble2 0.1", "move Bubble3 0.1", "move Bubble4 0.1", "move Bubble5 0.1" };
	/// <summary>
	/// The sound of one finished washing step.
	/// </summary>
	const string Done = "au_sound: Saund/1_Other/3_Done";

	static Play Washing() {
		var play = new Play();
		Assert.Contains("shown Washing", play.StartStage(4));
		return play;
	}

	/// <summary>The bubbles a player sees on the aircraft.</summary>
	static int Bubbles() {
		// A bubble counts only when it is active in the hierarchy and its art has a sprite.
		return Enumerable.Range(0, 6).Count(i => Game.Find("Bubble" + i).activeInHierarchy && Game.Find("Bubble" + i + "Art").GetComponent<SpriteRenderer>().sprite != null);
	}

	[Fact]
	public void FourToolsWashTheAircraftAndCabinCleaningShows() {
		var play = Washing();
		// At the start, the five mud spots are followed by the sponge icon only.
		Assert.EndsWith("  Aircraft\n  Mud0 [Water]\n  Mud1 [Water]\n  Mud2 [Water]\n  Mud3 [Water]\n  Mud4 [Water]\n  SpongeIcon\n", play.Run("list").Replace("\r", ""));
		// Mud4 completes all five spots, with one particle sound each.
		string sponge = play.Run(Sponge.Concat(new[] { "move Mud4 1.1", "release", "wait 2.5", "list" }).ToArray());
		Assert.Equal(5, Play.Count(sponge, "au_sound: Saund/1_Other/5_Particle"));
		Assert.Contains(Done, sponge);
		// After the sponge the mud is gone, and the washcloth icon comes next.
		Assert.EndsWith("  Aircraft\n  WashclothIcon\n", sponge.Replace("\r", ""));
		string washcloth = play.Run("tap WashclothIcon", "wait 1.2", "drag Washcloth Aircraft 2.5", "wait 2.5", "list");
		Assert.Contains("au_soundPeriod: Saund/6_WashingAircraft/1_Washcloth", washcloth);
		Assert.Contains(Done, washcloth);
		// The washcloth leaves all six bubbles on the aircraft.
		Assert.Equal(6, Bubbles());
		Assert.EndsWith("  Bubble5\n  ShowerIcon\n", washcloth.Replace("\r", ""));
		// The shower is held for another 3.5 s before release.
		string shower = play.Run(Shower.Concat(new[] { "move - 3.5", "release", "wait 2.5", "list" }).ToArray());
		Assert.Contains("au_soundPeriod: Saund/6_WashingAircraft/2_Shower", shower);
		Assert.Contains(Done, shower);
		Assert.Equal(0, Bubbles());
		Assert.EndsWith("  Aircraft\n  DryingClothIcon\n", shower.Replace("\r", ""));
		string dry = play.Run("tap DryingClothIcon", "wait 1.2", "drag DryingCloth Aircraft 4", "wait 1");
		Assert.Contains("au_soundPeriod: Saund/6_WashingAircraft/3_Reg", dry);
		Assert.Contains(Done, dry);
		// Drying turns the Drops object off.
		Assert.False(Game.Find("Drops").activeSelf);
		string end = play.Run("wait 7");
		Assert.Contains("au_sound: Saund/1_Other/4_DoneLevel", end);
		Assert.Contains("shown Cleaning", end);
		// The output is cut at the first "shown Cleaning", and only what comes before it is
		// checked.
		Assert.DoesNotContain("exception", (sponge + washcloth + shower + dry + end).Split("shown Cleaning")[0]);
	}

	[Fact]
	public void LockedIconsStayShutAndAToolLetGoBeforeItsWorkIsDoneHandsNothingOn() {
		var play = Washing();
		// Taps on the three locked icons play no sound at all.
		Assert.DoesNotContain("au_sound", play.Run("tap WashclothIcon", "tap ShowerIcon", "tap DryingClothIcon", "wait 1"));
		// Releasing after four of the five spots gives no Done. Mud4 and the sponge stay in the
		// list.
		string sponge = play.Run(Sponge.Concat(new[] { "release", "wait 2.5", "list" }).ToArray());
		Assert.DoesNotContain(Done, sponge);
		Assert.EndsWith("  Mud4 [Water]\n  Sponge\n  SpongeIcon\n", sponge.Replace("\r", ""));
		// The last spot then finishes the sponge.
		Assert.Contains(Done, play.Run("drag Sponge Mud4 1.1", "wait 2.5"));
		// A 1 s wipe gives no Done.
		Assert.DoesNotContain(Done, play.Run("tap WashclothIcon", "wait 1.2", "drag Washcloth Aircraft 1", "wait 2.5"));
		// A further 2 s wipe finishes the washcloth.
		Assert.Contains(Done, play.Run("drag Washcloth Aircraft 2", "wait 2.5"));
		// Releasing the shower right after the bubbles gives no Done, even though no bubbles are
		// left.
		Assert.DoesNotContain(Done, play.Run(Shower.Concat(new[] { "release", "wait 4" }).ToArray()));
		Assert.Equal(0, Bubbles());
		// Tapping the shower then finishes it.
		Assert.Contains(Done, play.Run("tap Shower", "wait 2.5"));
		Assert.DoesNotContain(Done, play.Run("tap DryingClothIcon", "wait 1.2", "drag DryingCloth Aircraft 2", "wait 1"));
		// After 2 s of drying, the drops are still there.
		Assert.True(Game.Find("Drops").activeSelf);
		Assert.Contains(Done, play.Run("drag DryingCloth Aircraft 2.5", "wait 1"));
	}

	[Fact]
	public void AToolGrabbedAgainAsItGoesBackOrLeavesFinishesOnce() {
		var play = Washing();
		// The sponge is grabbed again as it slides back after the fifth spot, then as it shrinks away.
		string sponge = play.Run(Sponge.Concat(new[] { "move Mud4 1.1", "release", "wait 0.2", "tap Sponge", "wait 0.7", "tap Sponge", "wait 2.5", "list" }).ToArray());
		// One Done despite the two extra grabs.
		Assert.Equal(1, Play.Count(sponge, Done));
		Assert.EndsWith("  Aircraft\n  WashclothIcon\n", sponge.Replace("\r", ""));
		// So are the washcloth and the shower.
		string washcloth = play.Run("tap WashclothIcon", "wait 1.2", "drag Washcloth Aircraft 2.5", "wait 0.2", "tap Washcloth", "wait 0.7", "tap Washcloth", "wait 2.5");
		string shower = play.Run(Shower.Concat(new[] { "move - 3.5", "release", "wait 0.2", "tap Shower", "wait 0.7", "tap Shower", "wait 2.5" }).ToArray());
		// One Done each for the washcloth and the shower.
		Assert.Equal(2, Play.Count(washcloth + shower, Done));
		// The drying cloth is grabbed again as it shrinks away.
		string dry = play.Run("tap DryingClothIcon", "wait 1.2", "drag DryingCloth Aircraft 4", "wait 0.7", "tap DryingCloth", "wait 1");
		// The drying cloth also finishes once.
		Assert.Equal(1, Play.Count(dry, Done));
	}
}
