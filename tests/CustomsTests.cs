/*
 * Plays customs, stage 1. In each passenger round the bag is scanned and its three items are
 * dragged into the tray (Korzina), then the pockets are scanned and three more items are dropped.
 * Four rounds must reach Sorting. An item dropped outside the tray must spring back to its start
 * and not be counted.
 */
using UnityEngine;
using Xunit;

public class CustomsTests {
	static readonly string[] Passenger = {
		"tap ScanButton", "wait 4.6", "drag BagItem0 Korzina", "drag BagItem1 Korzina", "drag BagItem2 Korzina", "wait 1.1",
		"tap ScanButton", "wait 7", "drag PocketItem0 Korzina", "drag PocketItem1 Korzina", "drag PocketItem2 Korzina", "wait 11" };

	/// <summary>
	/// The stage text from StartStage goes out through shown. The extra 5.2 s lets the stage settle
	/// before the first scan.
	/// </summary>
	static Play Start(out string shown) {
		var play = new Play();
		shown = play.StartStage(1);
		play.Run("wait 5.2");
		return play;
	}

	[Fact]
	public void FourPassengersGoThroughThenSortingIsShown() {
		Play play = Start(out string shown);
		Assert.Contains("shown Customs", shown);
		string stage = "";
		for(int i = 0; i < 4; i++) {
			stage += play.Run(Passenger);
		}
		// Four passengers with six items each give 24 item-down sounds.
		Assert.Equal(24, Play.Count(stage, "au_sound: Saund/3_Tamogny/6_ItemDown"));
		Assert.Equal(4, Play.Count(stage, "shown BagLightGreen"));
		Assert.Equal(4, Play.Count(stage, "shown PassengerLightGreen"));
		// Twelve red passenger lights over four rounds is three per round.
		Assert.Equal(12, Play.Count(stage, "shown PassengerLightRed"));
		// The Done sound is expected three times, not four. The level finish is checked on its own
		// below.
		Assert.Equal(3, Play.Count(stage, "au_sound: Saund/1_Other/3_Done"));
		Assert.Contains("au_sound: Saund/1_Other/4_DoneLevel", stage);
		Assert.Contains("shown Sorting", stage);
		// Only output printed before Sorting appears is checked for exceptions.
		Assert.DoesNotContain("exception", stage.Substring(0, stage.IndexOf("shown Sorting")));
	}

	[Fact]
	public void AnItemDroppedOutsideTheTraySpringsBackUncounted() {
		Play play = Start(out _);
		// BagItem0 is dropped on the scan button. BagItem1 is released after a move with no
		// target. Both end outside the tray.
		string missed = play.Run("tap ScanButton", "wait 4.6", "drag BagItem0 ScanButton", "press BagItem1", "move - 0.3", "release", "wait 3.4");
		Assert.DoesNotContain("6_ItemDown", missed);
		GameObject item = Game.Find("BagItem0");
		Assert.Equal("Bag", item.transform.parent.name);
		// The positions are compared as strings, so both sides go through Vector3's own
		// formatting.
		Assert.Equal(item.GetComponent<C_Subjects>().startPos.ToString(), item.transform.localPosition.ToString());
		string two = play.Run("drag BagItem0 Korzina", "drag BagItem1 Korzina");
		Assert.Equal(2, Play.Count(two, "6_ItemDown"));
		// Two of the three bag items do not light the bag green. The third does.
		Assert.DoesNotContain("shown BagLightGreen", two);
		Assert.Contains("shown BagLightGreen", play.Run("drag BagItem2 Korzina"));
	}
}
