/*
 * Drives the cockpit stage, stage 6, through Play commands and judges it by the text each Run
 * returns. Job builds the whole script: the sponge on two mud patches, the bolt tool and then the
 * screwdriver on five bolts each, eight switch taps, then the lever. The first test plays the
 * script through to the baggage stage. The second grabs tools again as they return or leave. The
 * third taps locked slots too early. Every test starts from a new Play entered at stage 6 through
 * StartStage.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class CockpitTests {
	/// <summary>Sponge on both mud patches, the bolt tool on five bolts, the screwdriver on the
	/// same five, every switch, then the lever.</summary>
	static string[] Job() {
		var commands = new List<string> { "wait 2", "tap SpongeSlot", "wait 1.2", "drag Sponge MudA 8", "wait 1", "drag Sponge MudB 8", "wait 3",
			"tap BoltToolSlot", "wait 1.5" };
		for(int i = 0; i < 5; i++) {
			// Each bolt gets one 1.3 s drag followed by a 1 s pause. Five bolts here match the
			// five BoltWork sounds the first test expects.
			commands.AddRange(new[] { "drag BoltTool Bolt" + i + " 1.3", "wait 1" });
		}
		commands.AddRange(new[] { "wait 2", "tap ScrewdriverSlot", "wait 1.2" });
		for(int i = 0; i < 5; i++) {
			// The screwdriver uses press, move and release, not drag. It rests on each bolt for
			// 1.2 s, with 2.6 s between bolts.
			commands.AddRange(new[] { "press Screwdriver", "move Bolt" + i + " 1.2", "release", "wait 2.6" });
		}
		commands.Add("wait 4.4");
		// Switch0 to Switch7 are tapped one after another with no wait between them.
		for(int i = 0; i < 8; i++) {
			commands.Add("tap Switch" + i);
		}
		commands.AddRange(new[] { "wait 1.5", "tap Lever", "wait 1" });
		return commands.ToArray();
	}

	[Fact]
	public void ToolsSwitchesAndLeverLeadToTheBaggageStage() {
		var play = new Play();
		Assert.Contains("shown Cockpit", play.StartStage(6));
		string cockpit = play.Run(Job());
		Assert.DoesNotContain("exception", cockpit);
		foreach(string slot in new[] { "SpongeSlot", "BoltToolSlot", "ScrewdriverSlot" }) {
			Assert.Contains("shown " + slot + "Done", cockpit);
		}
		// Count counts output lines that contain the part. Five means one bolt-work sound per bolt
		// and no repeats.
		Assert.Equal(5, Play.Count(cockpit, "8_Cadina/2_BoltWork"));
		Assert.Equal(5, Play.Count(cockpit, "8_Cadina/3_Screwdriver"));
		Assert.Contains("8_Cadina/4_Tumbler", cockpit);
		Assert.Contains("1_Other/4_DoneLevel", cockpit);
		// The lever's finish takes time. After the lever, 10 s more is waited before Baggage is
		// expected.
		string next = play.Run("wait 10");
		Assert.Contains("8_Cadina/5_Go", next);
		Assert.Contains("shown Baggage", next);
	}

	/// <summary>The sponge grabbed again as it leaves finishes once. A press while the bolt tool
	/// returns from a missed drop stops the return; the tool follows the drag again and, let go,
	/// goes home.</summary>
	[Fact]
	public void AToolGrabbedAgainAsItGoesBackOrLeavesFinishesOnce() {
		var play = new Play();
		play.StartStage(6);
		// Take(6) ends with the sponge drag on MudB. The sponge is tapped 0.7 s later while it
		// leaves, and the country sound must still play only once.
		string sponge = play.Run(Job().Take(6).Concat(new[] { "wait 0.7", "tap Sponge", "wait 3" }).ToArray());
		Assert.Equal(1, Play.Count(sponge, "au_sound: Saund/2_Registartion/3_Country"));
		// Skip(7).Take(2) runs only the bolt-tool slot tap and its 1.5 s wait. This skips the 3 s
		// pause that the taps above replaced.
		play.Run(Job().Skip(7).Take(2).ToArray());
		Transform tool = Game.Find("BoltTool").transform;
		Vector3 home = tool.localPosition;
		// The first release drops the tool on no named target. The second press comes 0.2 s later,
		// while the tool is on its way back.
		play.Run("press BoltTool", "move - 0.3", "release", "wait 0.2", "press BoltTool", "move - 0.3", "release", "wait 1");
		// The tool is compared with its home position to three decimal places. Home was read
		// before any drag.
		Assert.Equal(home.x, tool.localPosition.x, 3);
		Assert.Equal(home.y, tool.localPosition.y, 3);
	}

	[Fact]
	public void LockedSlotsRefuseATapUntilTheirTurn() {
		var play = new Play();
		play.StartStage(6);
		// Both later slots are tapped before the sponge has been taken.
		string early = play.Run("wait 2", "tap ScrewdriverSlot", "tap BoltToolSlot", "wait 1");
		Assert.DoesNotContain("shown Screwdriver", early);
		Assert.DoesNotContain("shown BoltTool", early);
		Assert.DoesNotContain("5_Korzina2", early);
		// Taking the sponge does not yet unlock the bolt-tool slot.
		string sponge = play.Run("tap SpongeSlot", "wait 1.2", "tap BoltToolSlot");
		Assert.Contains("shown Sponge", sponge);
		Assert.DoesNotContain("shown BoltTool", sponge);
	}
}
