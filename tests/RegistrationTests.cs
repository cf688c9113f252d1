/*
 * Plays the ticket desk. OpenTill gets to the first passenger's open till. Pay drags notes into
 * their slots, then taps the ticket and the printer. Stamp picks a stamp by the sprite list
 * reports for it. Four paid and stamped rounds must reach Customs. A note in the wrong slot, or a
 * wrong stamp, must be sent back and hold the round.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class RegistrationTests {
	// Up to three notes of each value are dealt; a note left in the drawer does not move.
	static readonly string[] Notes = new[] { "1", "5", "10", "20" }
		.SelectMany(v => Enumerable.Range(0, 3).Select(i => "drag Note" + v + "_" + i + " Slot" + v)).ToArray();

	/// <summary>Launch, Play, the map, France, and the first passenger's till opened.</summary>
	static Play OpenTill() {
		var play = new Play();
		play.Run("wait 2", "tap Play", "wait 9", "tap MapButton", "wait 3.5", "tap France", "wait 4", "tap TillButton", "wait 6");
		return play;
	}

	static string Pay(Play play, params string[] notes) {
		// After the notes, 6 s lets the till register them before the ticket is tapped and
		// printed.
		return play.Run(notes.Concat(new[] { "wait 6", "tap Ticket", "wait 2.5", "tap Printer", "wait 2" }).ToArray());
	}

	/// <summary>A stamp with (or without) the France sprite, as list shows them.</summary>
	static string Stamp(Play play, bool right) {
		// A line such as "Stamp2 sprite=StampFrance" gives Stamp2 in group 1 and France in group
		// 2. First throws if no stamp matches.
		return Regex.Matches(play.Run("list"), @"(Stamp\d) sprite=Stamp(\w+)").First(m => (m.Groups[2].Value == "France") == right).Groups[1].Value;
	}

	[Fact]
	public void FourPassengersPayGetPassportsStampedAndCustomsShows() {
		var play = OpenTill();
		string rounds = "";
		for(int n = 1; n <= 4; n++) {
			if(n > 1) {
				// Every round after the first opens the till again.
				rounds += play.Run("tap TillButton", "wait 6");
				// The ones are dealt from the drawer's start again, as every other value is.
				Assert.Equal(0.85f, Game.Find("Note1_0").transform.localPosition.x, 3);
			}
			string round = Pay(play, Notes);
			Assert.Contains("text TicketNumber: \"" + n + "\"", round);
			// The right stamp is dropped on the passport's stamp spot, and its output is added to
			// the round's.
			rounds += round + play.Run("drag " + Stamp(play, true) + " Stamp", "wait 4");
			play.Run("wait 6.5");
		}
		string output = play.Output;
		// The first TillSum printed is taken, and that same sum must appear four times: one
		// payment per passenger.
		Assert.Equal(4, Regex.Matches(output, "text TillSum: \"" + Regex.Match(output, "text TillSum: \"(\\d+)\"").Groups[1].Value + "\"").Count);
		Assert.Contains("text PassportCountry: \"France\"", output);
		string[][] families = { new[] { "mr.Hippo", "ms.Hippo", "Jon", "Smanda" },
			new[] { "mr.Crocodile", "ms.Crocodile", "Tomme", "Laura" }, new[] { "mr.Elephant", "ms.Elephant", "Nik", "Peppa" } };
		// At least one of the three families must have all four of its names printed.
		Assert.Contains(families, names => names.All(name => output.Contains("text PassportName: \"" + name + "\"")));
		// Four successful printings, one per round.
		Assert.Equal(4, Play.Count(output, "14_PrittingOk"));
		Assert.Contains("shown Customs", output);
		Assert.DoesNotContain("exception", rounds);
	}

	[Fact]
	public void AWrongNoteGoesBackAndIsNotCounted() {
		var play = OpenTill();
		// A one-note dropped in the five slot plays the notes-back sound.
		Assert.Contains("9_BancnotesBack", play.Run("drag Note1_0 Slot5", "wait 1"));
		// Without Note1_0 the payment is short, so no ticket number appears even after 6 s.
		Assert.DoesNotContain("text TicketNumber", play.Run(Notes.Skip(1).Append("wait 6").ToArray()));
		// Once Note1_0 reaches its own slot, the payment completes.
		Assert.Contains("text TicketNumber: \"1\"", play.Run("drag Note1_0 Slot1", "wait 6"));
	}

	[Fact]
	public void AWrongStampWobblesBackAndTheRoundWaitsForTheRightOne() {
		var play = OpenTill();
		Pay(play, Notes);
		// Picks a stamp whose sprite is not France.
		string wrong = play.Run("drag " + Stamp(play, false) + " Stamp", "wait 5");
		Assert.Contains("15_PrittingNot", wrong);
		Assert.DoesNotContain("14_PrittingOk", wrong);
		// No ticket movement, so the round does not move on after a wrong stamp.
		Assert.DoesNotContain("11_TicketMove", wrong);
		Assert.Contains("14_PrittingOk", play.Run("drag " + Stamp(play, true) + " Stamp", "wait 3"));
	}
}
