using UnityEngine;

public partial class Scene {
	/// <summary>Stage 2, baggage sorting: three belt segments carry tagged bags; a pusher per colour
	/// pushes the bag at its column into its bin; the bar fills by a tenth per sorted bag.</summary>
	void BuildSorting() {

		// The bag prefab: a suitcase with a colour tag, taken out of the scene so only its clones play.
		GameObject bag = Obj("Bag", null);
		Box(bag);
		C_BaggageSorting bagPrefab = Add<C_BaggageSorting>(bag, "mh_bagageSpriteRenderer", Add<SpriteRenderer>(bag),
			"mh_bagageFonSpriteRenderer", Add<SpriteRenderer>(Obj("BagColour", bag)),
			"ms_bagageSprite", Sprites("Suitcase", 3), "ms_bagageFonSprite", Sprites("SuitcaseBack", 3),
			"ac_sizeScaler", Line(1f, 0.6f), "_color", new[] { new Color(1f, 0f, 0f), new Color(0f, 1f, 0f), new Color(1f, 1f, 0f) });
		Engine.MakePrefab(bag);

		// Belt segments 4.538 apart; each recycles below the one that is lowest at that moment.
		GameObject belts = Obj("Belts", sorting);
		var belt = new GameObject[3];
		var conveyors = new C_Conveyor[3];
		for(int i = 0; i < 3; i++) {
			belt[i] = Obj("Belt" + i, belts, 0f, 4.538f * (1 - i), 0f);
			var slots = new Transform[3];
			for(int s = 0; s < 3; s++) {
				slots[s] = Obj("Slot" + s, belt[i], 0f, 1.5f * (s - 1), -0.2f).transform;
			}
			conveyors[i] = Add<C_Conveyor>(belt[i], "c_bagageSortingPrefabs", bagPrefab, "mh_bagagePoint", slots, "_speed", 0.5f, "_changeBagage", 3);
		}
		for(int i = 0; i < 3; i++) {
			Set(conveyors[i], "mh_point", belt[(i + 2) % 3].transform);
		}

		GameObject bar = Obj("ProgressBar", sorting);
		GameObject barBack = Obj("ProgressBarBack", bar);
		sortingController = Add<C_SortingController>(sorting, "c_gameMananger", gameMananger, "c_particle", particle,
			"c_progresBar", Add<C_BorderAuto>(bar, "_camera", camera, "me_position", TextAnchor.MiddleLeft),
			"mh_progresBarFon", barBack.transform, "mh_progresBar", Obj("ProgressBarFill", barBack).transform,
			"_progressBarPos", Line(-1f, 1f), "_basketAndMehanizmCurve", new[] { Line(2f, 1.2f), Line(-2f, -1.2f) });
		// Per colour: a pusher to tap (upper row), its head with the piston collider, and the bin (lower row).
		string[] colours = { "Red", "Green", "Yellow" };
		var mechanisms = new C_Mechanism[3];
		var columns = new Transform[6];
		for(int i = 0; i < 3; i++) {
			GameObject pusher = Obj("Pusher" + colours[i], sorting);
			Box(pusher);
			GameObject head = Obj("Pusher" + colours[i] + "Head", pusher, -0.03f, 0.4f, 0.05f);
			GameObject piston = Obj("Piston" + colours[i], head);
			BoxCollider pistonCollider = Box(piston);
			mechanisms[i] = Add<C_Mechanism>(pusher, "mh_mechanism", head.transform, "mh_boxCollider", pistonCollider,
				"mh_buttonSpriteRenderer", Add<SpriteRenderer>(pusher), "ms_sprite", Sprites("PusherButton", 2),
				"_move", Line(0.4f, 1.2f), "_moveWrong", Line(0.5f, 0.4f));
			GameObject bin = Obj("Bin" + colours[i], sorting);
			Add<C_Pistons>(piston, "c_sortingController", sortingController, "c_mechanicm", mechanisms[i],
				"mh_parent", bin, "mh_boxCollider", pistonCollider, "id", 3 + i, "name", colours[i]);
			columns[i] = pusher.transform;
			columns[3 + i] = bin.transform;
		}
		Set(sortingController, "c_conveyor", conveyors, "c_mechanism", mechanisms, "mh_basketAndMehanizmTran", columns);
	}
}
