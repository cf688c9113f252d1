/*
 * Builds stage 7: a C_BagageController with a speech bubble and belt, plus three identical bags,
 * each wired back to the controller. The controller is given the bag array only after the bags
 * exist, because each bag also takes the controller as an argument; the player gets its own belt
 * lines last.
 */
using UnityEngine;

public partial class Scene {
	/// <summary>Stage 7: the belt, three bags that ride in on it and the bubble that asks for one;
	/// each member in turn walks up, takes the bag and leaves.</summary>
	void BuildBagage() {
		bagageController = Add<C_BagageController>(bagage);
		GameObject speech = Obj("Speech", bagage, -1f, 0.8f, -1f);
		GameObject speechBag = Obj("SpeechBag", speech);
		// The picture object inside the bubble is registered with Engine.WatchPictures.
		Engine.WatchPictures(speechBag);
		Set(bagageController, "c_gameMananger", gameMananger, "c_player", player, "c_particle", particle, "mh_speech", speech,
			"mh_tapeSpriteRenderer", Add<SpriteRenderer>(Obj("Belt", bagage, 0f, -1.6f, 1f)),
			"mh_speechBagage", Add<SpriteRenderer>(speechBag),
			"mh_speechFonBagage", Add<SpriteRenderer>(Obj("SpeechBagColour", speech)),
			"ms_tapeSprite", Sprites("Belt", 3), "ms_speechBagage", Sprites("Suitcase", 3), "ms_speechFonBagage", Sprites("SpeechBagColour", 3));
		var bags = new C_BagageDone[3];
		for(int i = 0; i < 3; i++) {
			// All three bags start at the same point, (1.3, -1.5).
			GameObject bag = Obj("Bag" + i, bagage, 1.3f, -1.5f, 0f);
			Box(bag);
			bags[i] = Add<C_BagageDone>(bag, "c_bagageController", bagageController, "c_particle", particle,
				"mh_bagageSpriteRenderer", Add<SpriteRenderer>(bag), "mh_fonBagageSpriteRenderer", Add<SpriteRenderer>(Obj("Bag" + i + "Colour", bag)),
				"ms_bagageSprite", Sprites("Suitcase", 3), "ms_fonBagageSprite", Sprites("BagColour", 3),
				"ac_moveStart", new[] { Line(1.3f, -0.7f + 0.7f * i), Line(-1.5f, -1.1f) },
				"ac_moveWork", new[] { Line(-1.1f, 1.2f) }, "ac_moveDone", Line(0f, -4f),
				"_color", new[] { new Color(0.9f, 0.2f, 0.2f), new Color(0.2f, 0.5f, 0.9f), new Color(0.2f, 0.8f, 0.3f) });
		}
		Set(bagageController, "c_bagageDone", bags);
		Set(player, "ac_bagageOn", Line(-4f, -1.6f), "ac_bagageOff", Line(-1.6f, -4.5f));
	}
}
