/*
 * Plays baggage sorting, stage 2. Bags reads the bags on the belts and their colour tags from
 * list. Push taps a colour's pusher and touches its piston with a bag. Bar reads the progress
 * bar's x scale. The tests sort ten bags to fill the bar and reach Repair, push a bag with the
 * wrong pusher, and sort two bags half a second apart.
 */
using System.Linq;
using Xunit;

public class SortingTests {
	static Play Start() {
		var play = new Play();
		Assert.Contains("shown Sorting", play.StartStage(2));
		play.Run("wait 4");
		return play;
	}

	/// <summary>The bags on the belts, as list shows them: path and colour tag.</summary>
	static (string path, string tag)[] Bags(Play play) {
		// For example, a line "  Belt/Bag(Clone) [Red]" gives Belt/Bag(Clone) as the path and Red
		// as the tag.
		return play.Run("list").Split('\n').Where(line => line.Contains("Bag(Clone) ["))
			.Select(line => (line.Trim().Split(' ')[0], line.Split('[', ']')[1])).ToArray();
	}

	static string Push(Play play, string colour, string bag, float wait) {
		// The pusher tap and the piston touch share one Run, before the wait.
		return play.Run("tap Pusher" + colour, "touch Piston" + colour + " " + bag, "wait " + wait);
	}

	static float Bar(Play play) {
		return Game.Find("ProgressBarFill").transform.localScale.x;
	}

	[Fact]
	public void TenBagsInTheirBinsFillTheBarAndOpenTheRepairStage() {
		Play play = Start();
		string sorted = "";
		var busy = new System.Collections.Generic.List<string> { "", "" };
		// The loop stops after ten sorted bags, or after 60 turns if bags stop coming, so the
		// assertions fail instead of the loop running on.
		for(int bags = 0, turns = 0; bags < 10 && turns < 60; turns++) {
			// Pushes 0.7 s apart, so bars overlap; a pusher is free again three pushes later.
			(string path, string tag) bag = Bags(play).FirstOrDefault(b => !busy.Contains(b.tag));
			sorted += bag.path == null ? play.Run("wait 0.7") : Push(play, bag.tag, bag.path, 0.7f);
			bags += bag.path == null ? 0 : 1;
			// busy always holds the tags of the last two turns. A bag whose colour is in it is
			// skipped. A wait turn adds an empty tag so the window still moves on.
			busy.RemoveAt(0);
			busy.Add(bag.tag ?? "");
		}
		sorted += play.Run("wait 7");
		Assert.Equal(10, Play.Count(sorted, "au_sound: Saund/7_AircraftCleaning/6_DorOpen"));
		// Ten bags fill the bar to 1, at 0.1 per bag, as the next test also checks.
		Assert.Equal(1f, Bar(play), 3);
		Assert.Contains("shown Repair", sorted);
		Assert.DoesNotContain("exception", sorted);
	}

	[Fact]
	public void ABagOfAnotherColourMakesThePusherRecoilAndIsNotCounted() {
		Play play = Start();
		(string path, string tag) bag = Bags(play)[0];
		// The bag is pushed with the other colour's pusher.
		string other = bag.tag == "Red" ? "Green" : "Red";
		string wrong = Push(play, other, bag.path, 1.5f);
		Assert.Contains("au_sound: Saund/4_Sorting/2_Mehanizm", wrong);
		// The mechanism sound plays, but not its return, and no bin door opens.
		Assert.DoesNotContain("3_MehanizmReturn", wrong);
		Assert.DoesNotContain("6_DorOpen", wrong);
		// The same bag, with the same path and tag, is still on the belt.
		Assert.Contains(bag, Bags(play));
		Assert.Equal(0f, Bar(play));
		string right = Push(play, bag.tag, bag.path, 2.1f);
		Assert.Contains("6_DorOpen", right);
		Assert.Equal(0.1f, Bar(play), 3);
	}

	[Fact]
	public void TwoBagsSortedHalfASecondApartEachSparkleAtTheirOwnBin() {
		Play play = Start();
		(string path, string tag) first = Bags(play)[0];
		(string path, string tag) second = Bags(play).First(b => b.tag != first.tag);
		Push(play, first.tag, first.path, 0.5f);
		Push(play, second.tag, second.path, 0.6f);
		// The burst sits at the first bag's bin while the second bag is still on its way, then
		// moves to the second bin 0.5 s later.
		Assert.Equal(Game.Find("Bin" + first.tag).transform.position.x, Game.Find("ParticleBurst").transform.position.x, 3);
		play.Run("wait 0.5");
		Assert.Equal(Game.Find("Bin" + second.tag).transform.position.x, Game.Find("ParticleBurst").transform.position.x, 3);
		// Two sorted bags at 0.1 each.
		Assert.Equal(0.2f, Bar(play), 3);
	}
}
