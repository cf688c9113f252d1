using UnityEngine;

public partial class Scene {
	/// <summary>Customs X-ray: the belt, the scanner button, the tray "Korzina", the bag with three
	/// items, the arch with the sweeping scanner, its four lights and three items found on the
	/// passenger, the radar.</summary>
	void BuildTamogny() {
		tamognyController = Add<C_TamognyController>(tamogny);
		SpriteRenderer belt = Add<SpriteRenderer>(Obj("Belt", tamogny, 1.5f, -0.8f, -4f));
		GameObject korzina = Obj("Korzina", tamogny, 0f, -1.5f, -6.5f);
		Box(korzina);
		Add<C_Radar>(Obj("Radar", tamogny, 4f, 3f, -1f));

		GameObject button = Obj("ScanButton", tamogny, 3.5f, -6f, -7f);
		Box(button);
		C_ButtonMove buttonMove = Add<C_ButtonMove>(button, "e_enum", E_Enums.scaner, "c_uiController", uiController,
			"_activX", Line(3.5f, 3.5f), "_activY", Line(-6f, -3.5f), "_diactivX", Line(3.5f, 3.5f), "_diactivY", Line(-3.5f, -6f));

		GameObject arch = Obj("Arch", tamogny, -3f, 0f, -1f);
		GameObject scanner = Obj("Scanner", arch);
		var lights = new GameObject[4];
		string[] lightNames = { "BagLightRed", "BagLightGreen", "PassengerLightRed", "PassengerLightGreen" };
		for(int i = 0; i < 4; i++) {
			lights[i] = Obj(lightNames[i], arch, -0.6f + 0.4f * i, 2.2f, -0.7f);
			Engine.Watch(lights[i]);
		}
		C_Scaner scaner = Add<C_Scaner>(scanner, "c_tamognyController", tamognyController,
			"mh_scanerSpriteRenderer", Add<SpriteRenderer>(scanner), "mh_light", lights, "_scanerCurve", Line(-0.6f, 1.6f));

		GameObject bag = Obj("Bag", tamogny, 2f, 0f, -4.5f);
		var bagParts = new[] { Obj("BagBack", bag), Obj("BagFront", bag) };
		var subjects = new C_Subjects[6];
		for(int i = 0; i < 6; i++) {
			GameObject item = Obj(i < 3 ? "BagItem" + i : "PocketItem" + (i - 3), i < 3 ? bag : arch);
			subjects[i] = Add<C_Subjects>(item, "c_tamognyController", tamognyController, "mh_spriteRenderer", Add<SpriteRenderer>(item),
				"mb_boxCollider", Add<BoxCollider2D>(item), "mh_parent", new[] { i < 3 ? bag : arch, korzina },
				"ac_yPosDone", Line(0f, 0.1f), "ac_zPosDone", Line(-0.5f, 0f),
				"startPos", new Vector3(-0.4f + 0.4f * (i % 3), i < 3 ? 0.1f : 1f, -0.1f), "startScale", new Vector3(0.5f, 0.5f, 1f));
		}
		var bagSprites = new[] { Add<SpriteRenderer>(bagParts[0]), Add<SpriteRenderer>(bagParts[1]) };
		C_Baggage baggage = Add<C_Baggage>(bag, "c_subjects", subjects, "c_tamognyController", tamognyController, "c_scaner", scaner,
			"mh_baggageSpriteRenderer", bagSprites, "mh_baggageChildren", new[] { bagParts[0].transform, bagParts[1].transform },
			"ms_baggageSprite_0", Sprites("BagBack", 4), "ms_baggageSprite_1", Sprites("BagFront", 4),
			"ms_subjectSprite", new[] { new Sprite { name = "Scissors" }, new Sprite { name = "Bottle" }, new Sprite { name = "Phone" },
				new Sprite { name = "Keys" }, new Sprite { name = "Camera" }, new Sprite { name = "Umbrella" }, new Sprite { name = "Toy" } },
			"_xMoveCurve", Line(7f, 1.5f), "_yMoveCurve", Line(0f, 0.2f), "_scaleCurve_0", Line(0.7f, 1f), "_scaleCurve_1", Line(1f, 0.7f),
			"_colors", new[] { new Color(1f, 0f, 0f, 1f), new Color(0f, 0.5f, 1f, 1f), new Color(1f, 0.8f, 0f, 1f) });

		Set(tamognyController, "c_gameMananger", gameMananger, "c_player", player, "c_buttonMuve", buttonMove, "c_baggage", baggage,
			"c_scaner", scaner, "c_particle", particle, "mh_buttonSpriteRenderer", Add<SpriteRenderer>(button), "mh_lentaSpriteRenderer", belt,
			"ms_buttnoSprite", Sprites("ScanButton", 2), "ms_lentaSprite", Sprites("Belt", 3), "mh_korzina", korzina.transform,
			"ac_korzinaUp", Line(-1.5f, -0.65f), "ac_korzinaRight", Line(0f, 1.5f), "ac_korzinaLeft", Line(1.5f, -1.5f), "ac_korzinaStop", Line(-1.5f, 0f));
		// The passenger walks up to the arch, into it, then out to the right.
		Set(player, "_xPosStartTamogny", Line(-7f, -3f), "_scaleTamogny", Line(1f, 0.8f), "_yPosTamogny_0", Line(0f, 0.4f),
			"_yPosTamognyChild_0", Line(0f, 0.3f), "_scaleTamognyDone", Line(0.8f, 1f), "_yPosTamogny_1", Line(0.4f, 0f),
			"_yPosTamognyChild_1", Line(0.3f, 0f), "_xPosDoneTamogny", Line(-3f, 7f));
	}
}
