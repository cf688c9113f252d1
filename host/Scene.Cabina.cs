/*
 * Builds the cockpit stage in dependency order. The tools, mud, bolts, switches and lever are
 * created first, each wired to the shared C_CabinaController. Objects that point at each other are
 * linked with later Set calls once both exist: mud to sponge, bolts to both tools, switches to
 * their controller. The controller itself is wired last, with every part at once. The order of
 * slotNames, the tools array and the selection transforms must agree, because the slot index is
 * passed as idInstrument.
 */
using UnityEngine;

public partial class Scene {
	/// <summary>The cockpit: a panel of three tool slots (sponge, bolt tool, screwdriver), two mud
	/// patches, five bolts, eight switches that drop in on a panel, the lever and the road.</summary>
	void BuildCabina() {
		GameObject root = Obj("CockpitController", cabina);
		cabinaController = Add<C_CabinaController>(root, "c_gameMananger", gameMananger);
		var borders = new C_BorderAuto[2];
		for(int i = 0; i < 2; i++) {
			// Index 0 becomes the left border and index 1 the right, with anchors to match.
			borders[i] = Add<C_BorderAuto>(Obj(i == 0 ? "CockpitLeft" : "CockpitRight", cabina));
			borders[i]._camera = camera;
			borders[i].me_position = i == 0 ? TextAnchor.MiddleLeft : TextAnchor.MiddleRight;
		}
		// The left border is the parent of the three tools and their slots.
		GameObject left = borders[0].gameObject;

		// The three tools, each hidden in its slot until the slot is tapped.
		GameObject sponge = Obj("Sponge", left), boltTool = Obj("BoltTool", left), screwdriver = Obj("Screwdriver", left);
		// Slot i has idInstrument i, pairing with the same index in the sponge, boltTool,
		// screwdriver array given to the controller.
		string[] slotNames = { "SpongeSlot", "BoltToolSlot", "ScrewdriverSlot" };
		var slots = new C_InstrumentCabina[3];
		var selection = new Transform[3];
		foreach(GameObject tool in new[] { sponge, boltTool, screwdriver }) {
			// Each tool object is passed to Engine.Watch.
			Engine.Watch(tool);
		}
		for(int i = 0; i < 3; i++) {
			GameObject slot = Obj(slotNames[i], left);
			// Each slot gets Done, Lock and Icon children, named from the slot name, for example
			// SpongeSlotDone.
			GameObject done = Obj(slotNames[i] + "Done", slot);
			Engine.Watch(done);
			slots[i] = Add<C_InstrumentCabina>(slot, "c_cabinaController", cabinaController, "mh_boxCollider", Box(slot),
				"mh_iconsDone", done, "mh_close", Obj(slotNames[i] + "Lock", slot), "mh_instrument", Obj(slotNames[i] + "Icon", slot),
				"idInstrument", i);
			selection[i] = slot.transform;
		}

		GameObject mudParent = Obj("Windshield", cabina, 0f, 1f, 8f);
		var mud = new C_MudCabine[2];
		for(int i = 0; i < 2; i++) {
			// MudA sits at x -0.8 and MudB at x 0.8, both with "Mud" as the last argument.
			GameObject patch = Obj(i == 0 ? "MudA" : "MudB", mudParent, i == 0 ? -0.8f : 0.8f, 0f, 0f, "Mud");
			Box(patch);
			mud[i] = Add<C_MudCabine>(patch, "mh_spriteRenderer", Add<SpriteRenderer>(patch));
		}
		C_RegInstrumentCabina spongeTool = Add<C_RegInstrumentCabina>(sponge, "c_cabinaController", cabinaController,
			"c_mudCabina", mud, "c_arrows", arrows, "c_particle", particle, "mh_mudCabina", new[] { mud[0].gameObject, mud[1].gameObject },
			"ac_xPosStart", Line(0.235f, 1.2f), "ac_scaleStart", Line(0.7f, 1f), "ac_scaleDone", Line(0.7f, 1f),
			"ac_returnX", Line(0f, 1f), "ac_returnY", Line(0f, 1f));
		Box(sponge);
		foreach(C_MudCabine patch in mud) {
			// Each patch gets its link to the sponge only here, after the sponge behaviour exists.
			Set(patch, "c_regInstrumentCabina", spongeTool);
		}

		// Five bolts on the dashboard: the bolt tool sets them, the screwdriver tightens them.
		GameObject dashboard = Obj("Dashboard", cabina, 0f, -0.5f, 8f);
		var bolts = new C_Bolt[5];
		var boltObjects = new GameObject[5];
		for(int i = 0; i < 5; i++) {
			// The bolts sit at x -1, -0.5, 0, 0.5 and 1, each with "Bolt" as the last argument.
			boltObjects[i] = Obj("Bolt" + i, dashboard, -1f + 0.5f * i, 0f, 0f, "Bolt");
			bolts[i] = Add<C_Bolt>(boltObjects[i], "c_particle", particle, "mh_boxCollider", Box(boltObjects[i]),
				"mh_spriteRenderer", Add<SpriteRenderer>(boltObjects[i]), "ms_sprite", new[] { new Sprite { name = "BoltSet" }, new Sprite { name = "BoltTight" } },
				"ac_boltScale", Line(1.3f, 1f));
			boltObjects[i].GetComponent<SpriteRenderer>().sprite = new Sprite { name = "BoltHole" };
		}
		C_BoltInstrument boltInstrument = Add<C_BoltInstrument>(boltTool, "c_cabinaController", cabinaController, "c_bolt", bolts,
			"c_arrows", arrows, "c_particle", particle, "mh_bolt", boltObjects, "ac_move", Line(-1f, 1.2f), "ac_xPosStart", Line(-1f, 1.2f),
			"ac_scaleStart", Line(0.7f, 1f), "ac_returnX", Line(0f, 1f), "ac_returnY", Line(0f, 1f));
		Box(boltTool);
		GameObject tip = Obj("ScrewdriverTip", screwdriver, -0.3f, 0f, 0f);
		// mh_startParent is the left border and mh_workParent is the dashboard, the two places the
		// screwdriver is parented between.
		C_Screwdriver driver = Add<C_Screwdriver>(screwdriver, "c_cabinaController", cabinaController, "c_bolt", bolts,
			"c_arrows", arrows, "c_particle", particle, "mh_bolt", boltObjects, "mh_startParent", left, "mh_workParent", dashboard,
			"mh_luch", tip.transform, "ac_moveStart", Line(0.23f, 1.2f), "ac_startScale", Line(0.7f, 1f), "ac_scaleDone", Line(0.7f, 1f),
			"ac_returnX", Line(0f, 1f), "ac_returnY", Line(0f, 1f), "mh_boxCollider", Box(screwdriver),
			"mh_cverloSpriteRenderer", Add<SpriteRenderer>(screwdriver), "ms_cverloSprite", Sprites("Screwdriver", 3));
		foreach(C_Bolt bolt in bolts) {
			// Every bolt is linked to both tools only after both exist.
			Set(bolt, "c_boltInstrument", boltInstrument, "c_screwdriver", driver);
		}

		// The switch panel drops in after the screwdriver, then the lever starts the road.
		GameObject switchPanel = Obj("SwitchPanel", cabina, 0f, 2f, -6f);
		C_TumblerController tumblerController = Add<C_TumblerController>(switchPanel, "c_cabinaController", cabinaController, "c_particle", particle);
		var switches = new C_Tumbler[8];
		for(int i = 0; i < 8; i++) {
			// The eight switches run from x -1.4 to 1.4 in steps of 0.4.
			GameObject button = Obj("Switch" + i, switchPanel, -1.4f + 0.4f * i, 0f, 0f);
			Box(button);
			switches[i] = Add<C_Tumbler>(button, "c_tumblerController", tumblerController,
				"mh_spriteRenderer", Add<SpriteRenderer>(button), "ms_sprite", new[] { new Sprite { name = "SwitchOff" }, new Sprite { name = "SwitchOn" } });
		}
		Set(tumblerController, "c_tumbler", switches);

		GameObject road = Obj("Road", cabina, 0f, 0f, 10f);
		// The second road piece is placed 10 units above the first.
		var roadParts = new[] { Obj("Road0", road).transform, Obj("Road1", road, 0f, 10f, 0f).transform };
		GameObject rightSide = Obj("RoadRight", road);
		rightSide.transform.localScale = new Vector3(-1f, 1f, 1f); // mirrored, so the right marks run right
		var marksLeft = new Transform[7];
		var marksRight = new Transform[7];
		for(int i = 0; i < 7; i++) {
			// Marks run from x 0.497 down to -1.903. The right-hand set uses the same local x
			// under the mirrored parent, which flips it.
			marksLeft[i] = Obj("MarkLeft" + i, road, 0.497f - 0.4f * i, 0.96f, 0f).transform;
			marksRight[i] = Obj("MarkRight" + i, rightSide, 0.497f - 0.4f * i, 0.96f, 0f).transform;
		}
		C_Road c_road = Add<C_Road>(road, "mh_road", roadParts, "mh_polosaLeft", marksLeft, "mh_polosaRight", marksRight);
		GameObject lever = Obj("Lever", cabina);
		Add<C_Ruchag>(lever, "c_cabinaController", cabinaController, "c_arrows", arrows, "c_particle", particle, "c_road", c_road,
			"mh_boxCollider", Box(lever), "ac_move", Line(0.28f, 0.1f));

		// Three identical selection lines, one per slot, in the same order as the slots.
		Set(cabinaController, "c_borderAuto", borders, "c_instrumentCabina", slots, "c_regInstrument", spongeTool,
			"c_boltInstrument", boltInstrument, "c_screwdriver", driver, "c_tumblerController", tumblerController,
			"c_ruchag", lever.GetComponent<C_Ruchag>(), "mh_instrument", new[] { sponge, boltTool, screwdriver },
			"mh_instrumentSelection", selection, "mh_tumblerTransform", switchPanel.transform,
			"ac_moveSelection", new[] { Line(-2.5f, -1.9f), Line(-2.5f, -1.9f), Line(-2.5f, -1.9f) }, "ac_tumblerMuved", Line(2f, 0f));
	}
}
