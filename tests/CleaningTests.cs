/*
 * Plays stage 5 through Play with scripted drags, taps and waits, and checks the printed log and
 * the progress bar. In the full run, nine pieces of litter go into their bins and four tools clear
 * their targets in turn. Four passengers are then seated by tapping the seat named on each ticket,
 * which leads to the cockpit. The other tests drop litter into the wrong bin and tap a wrong seat,
 * or grab each tool again while it is moving and check that each tool still finishes once. The bar
 * is read by reflection as the x scale of a private transform.
 */
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class CleaningTests {
	static readonly string[] Litter = { "Paper1 BinPaper", "Bottle1 BinPlastic", "Paper2 BinPaper", "Bottle2 BinPlastic",
		"Paper3 BinPaper", "Bottle3 BinPlastic", "Paper4 BinPaper", "Bottle4 BinPlastic", "Paper5 BinPaper" };

	/// <summary>The progress bar's fill, as the player sees it.</summary>
	static float Bar(Play play) {
		C_AircraftCleaningProgress progress = play.game.scene.aircraftCleaning.mc_progress;
		// Reads the private mh_transValue field by reflection; renaming that field breaks every
		// test that calls Bar.
		var value = (Transform)typeof(C_AircraftCleaningProgress).GetField("mh_transValue", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(progress);
		return value.localScale.x;
	}

	/// <summary>Uses a tool on each of its targets, each drag long enough to clear one, then lets it leave.</summary>
	static string Tool(Play play, string tool, string target, int count, float seconds) {
		string text = play.Run("tap " + tool + "Icon", "wait 1.2");
		for(int i = 1; i <= count; i++) {
			text += play.Run("drag " + tool + " " + target + i + " " + seconds, "wait 0.6");
		}
		// Checked once per tool, so each tool's own targets must bring the bar to 1, to three
		// decimal places.
		Assert.Equal(1f, Bar(play), 3);
		return text + play.Run("wait 2.4");
	}

	static string TicketSeat(string text) {
		// Takes the digit from the last ticket text seen so far, so the newest ticket wins; Last
		// throws if no ticket was shown.
		return "Seat" + Regex.Matches(text, "text Ticket: \"(\\d)\"").Last().Groups[1].Value;
	}

	[Fact]
	public void LitterToolsAndFourSeatedPassengersLeadToTheCockpit() {
		var play = new Play();
		Assert.Contains("shown Cleaning", play.StartStage(5));
		string litter = play.Run("drag " + Litter[0], "wait 1");
		// One of nine pieces binned: the bar reads 1/9, about 0.111, to three places.
		Assert.Equal(1f / 9f, Bar(play), 3);
		litter += play.Run(Litter.Skip(1).Select(drag => "drag " + drag).Append("wait 4").ToArray());
		Assert.Equal(9, Play.Count(litter, "au_sound: Saund/7_AircraftCleaning/1_ToyDrop"));
		Assert.Contains("au_sound: Saund/3_Tamogny/4_Korzina", litter);
		string tools = Tool(play, "Vacuum", "Web", 4, 2f) + Tool(play, "Foam", "Puddle", 3, 4.5f)
			+ Tool(play, "Mop", "Puddle", 3, 4.5f) + Tool(play, "Brush", "Dust", 4, 4.5f);
		Assert.Equal(4, Play.Count(tools, "au_sound: Saund/2_Registartion/3_Country"));
		// 14 matches the 4 webs, 3 foam puddles, 3 mop puddles and 4 dust targets cleared.
		Assert.Equal(14, Play.Count(tools, "au_sound: Saund/5_RepairAircraft/1_Scaner"));
		string seats = play.Run("wait 7");
		for(int i = 0; i < 4; i++) {
			seats += play.Run("tap " + TicketSeat(seats), "wait 9");
		}
		// Four distinct ticket digits from 1 to 4, so each seat is asked for once.
		Assert.Equal(4, Regex.Matches(seats, "text Ticket: \"[1-4]\"").Select(m => m.Value).Distinct().Count());
		Assert.Equal(4, Play.Count(seats, "au_sound: Saund/7_AircraftCleaning/8_Sidayn"));
		Assert.Contains("au_sound: Saund/1_Other/4_DoneLevel", seats);
		Assert.Contains("shown Cockpit", seats);
		// Output after the cockpit appears is left out of the exception check.
		Assert.DoesNotContain("exception", litter + tools + seats.Split("shown Cockpit")[0]);
	}

	[Fact]
	public void WrongBinTiltsAndSendsTheLitterBackAndAWrongSeatDoesNothing() {
		var play = new Play();
		play.StartStage(5);
		string wrong = play.Run("drag Paper1 BinPlastic", "wait 2");
		Assert.Contains("au_sound: Saund/7_AircraftCleaning/2_WrongBox", wrong);
		Assert.DoesNotContain("1_ToyDrop", wrong);
		// The refused paper must be back at (-1.6, 0, 0) exactly, as Equals on Vector3 compares
		// fields without tolerance.
		Assert.Equal(new Vector3(-1.6f, 0f, 0f), Game.Find("Paper1").transform.localPosition);
		Assert.Equal(0f, Bar(play));
		// The seating, as the cleaning starts it once the tools are done (played in the test above).
		string ticket = play.Run("send Passengers ActivGame", "wait 6");
		// Seat2 when the ticket names Seat1, otherwise Seat1, so this tap always misses.
		string seat = TicketSeat(ticket), other = seat == "Seat1" ? "Seat2" : "Seat1";
		string missed = play.Run("tap " + other, "wait 3");
		Assert.DoesNotContain("5_Particle", missed);
		Assert.DoesNotContain("11_TicketMove", missed);
		Assert.Contains("au_sound: Saund/7_AircraftCleaning/8_Sidayn", play.Run("tap " + seat, "wait 3"));
	}

	[Fact]
	public void AToolGrabbedAgainAsItGoesBackOrLeavesFinishesOnce() {
		var play = new Play();
		play.StartStage(5);
		play.Run(Litter.Select(drag => "drag " + drag).Append("wait 4").ToArray());
		string tools = "";
		// Each tool is grabbed again as it slides back after its last target, then as it leaves.
		foreach(var (tool, target, count) in new[] { ("Vacuum", "Web", 4), ("Foam", "Puddle", 3), ("Mop", "Puddle", 3), ("Brush", "Dust", 4) }) {
			tools += play.Run("tap " + tool + "Icon", "wait 1.2");
			for(int i = 1; i <= count; i++) {
				// The last drag waits only 0.2 s, so the tap below lands while the tool is still
				// sliding back.
				tools += play.Run("drag " + tool + " " + target + i + " 4.5", i < count ? "wait 0.6" : "wait 0.2");
			}
			tools += play.Run("tap " + tool, "wait 0.7", "tap " + tool, "wait 2.4");
		}
		// One Country sound per tool despite the extra grabs shows that no tool finished twice.
		Assert.Equal(4, Play.Count(tools, "au_sound: Saund/2_Registartion/3_Country"));
		Assert.Equal(2, Play.Count(tools, "au_sound: Saund/1_Other/3_Done"));
	}
}
