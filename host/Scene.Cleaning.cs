/*
 * Builds stage 5, the cabin cleaning. A C_AircraftCleaning is created first so that every part can
 * reference it; the parts are built in this order: borders, bins, nine litter pieces, four tool
 * icons and tools, the webs, dust and puddles those tools act on, then the passenger door, ticket
 * and seats. Each target gets its back-link to its tool only after that tool exists. The closing
 * Set then hands the controller all the pieces, including the progress bar. The tools array order
 * is shared by the icons, idInstrument and mh_instrument.
 */
using UnityEngine;

public partial class Scene {
	/// <summary>Stage 5, the cabin: nine pieces of litter for two bins, four tools (vacuum, foam, mop,
	/// brush) with their webs, puddles and dust, then the door, the ticket and four seats (Seat1 is id 0).</summary>
	void BuildCleaning() {
		aircraftCleaning = Add<C_AircraftCleaning>(Obj("CleaningController", cleaning));
		// A short alias for the field, used in every later wiring call.
		C_AircraftCleaning ac = aircraftCleaning;
		var borders = new C_BorderAuto[3];
		// Border 0 is anchored left, border 1 right and border 2 at the bottom; the progress bar
		// hangs from border 2 and the tool icons from border 1.
		TextAnchor[] anchors = { TextAnchor.MiddleLeft, TextAnchor.MiddleRight, TextAnchor.LowerCenter };
		for(int i = 0; i < 3; i++) {
			borders[i] = Add<C_BorderAuto>(Obj("CabinBorder" + i, cleaning), "_camera", camera, "me_position", anchors[i]);
		}
		GameObject bar = Obj("ProgressBar", borders[2].gameObject, 0f, 0.3f, -2f);

		string[] kinds = { "Paper", "Plastic" };
		var bins = new GameObject[2];
		for(int b = 0; b < 2; b++) {
			// Each bin is given its kind as the last argument.
			bins[b] = Obj("Bin" + kinds[b], cleaning, 0f, -0.7f, -2f, kinds[b]);
			Box(bins[b]);
		}
		GameObject litter = Obj("Litter", cleaning);
		var garbage = new C_Garbage[9];
		for(int i = 0; i < 9; i++) {
			// Even pieces are paper and odd pieces are bottles, giving Paper1, Bottle1, Paper2 …
			// Paper5: five papers and four bottles.
			int b = i % 2;
			GameObject piece = Obj((b == 0 ? "Paper" : "Bottle") + (i / 2 + 1), litter);
			garbage[i] = Add<C_Garbage>(piece, "c_aircraftCleaning", ac, "c_particle", particle, "c_arrows", arrows,
				"mh_boxCollider", Box(piece), "mh_arrowParent", bins[b], "ac_size", Curve(0f, 1f, 0.5f, 1.1f, 1f, 1f),
				"ac_doneMove", Line(0f, 0.6f), "ac_doneMove_0", Line(0.6f, 0f), "ac_doneMove_x", Line(0f, 0f),
				"ac_wrong", Curve(0f, 0f, 0.25f, 0.2f, 0.5f, -0.2f, 0.75f, 0.2f, 1f, 0f),
				"name", kinds[b], "nameWrong", kinds[1 - b], "startPos", new Vector3(-1.6f + 0.4f * i, 0.2f * (i % 3), 0f));
		}

		string[] tools = { "Vacuum", "Foam", "Mop", "Brush" };
		var icons = new C_InstruentSelection_1[4];
		var iconPlaces = new Transform[4];
		var starts = new Vector3[4];
		var tool = new GameObject[4];
		for(int i = 0; i < 4; i++) {
			GameObject icon = Obj(tools[i] + "Icon", borders[1].gameObject);
			iconPlaces[i] = icon.transform;
			// The icon start heights are 1.2, 0.4, -0.4 and -1.2 from top to bottom.
			starts[i] = new Vector3(1f, 1.2f - 0.8f * i, 0f);
			// idInstrument i indexes the tools array: 0 Vacuum, 1 Foam, 2 Mop, 3 Brush.
			icons[i] = Add<C_InstruentSelection_1>(icon, "c_aircraftCleaning", ac, "mh_boxCollider", Box(icon), "idInstrument", i,
				"mh_iconsDone", Obj(tools[i] + "Done", icon), "mh_close", Obj(tools[i] + "Lock", icon), "mh_instrument", Obj(tools[i] + "Picture", icon));
			tool[i] = Obj(tools[i], cleaning);
			Box(tool[i]);
		}
		var iconMoved = Add<C_IconMoved>(Obj("ToolIcons", cleaning), "c_borderAuto", borders[1], "mh_icon", iconPlaces,
			"ac_icon", new[] { Line(1f, -0.4f), Line(1f, -0.4f), Line(1f, -0.4f), Line(1f, -0.4f) }, "startPos", starts);

		var webs = new C_Spiderweb[4];
		var webObjects = new GameObject[4];
		var dust = new C_Dust[4];
		var dustObjects = new GameObject[4];
		var dustColliders = new BoxCollider[4];
		for(int i = 0; i < 4; i++) {
			// Webs and dust share x positions -1.5, -0.5, 0.5 and 1.5; webs sit at y 1.2 and dust
			// at y -1.
			webObjects[i] = Obj("Web" + (i + 1), cleaning, -1.5f + i, 1.2f, 0f, "Spiderweb");
			Box(webObjects[i]);
			webs[i] = Add<C_Spiderweb>(webObjects[i], "c_particle", particle, "mh_spiderweb", Obj("Web" + (i + 1) + "Net", webObjects[i]).transform);
			dustObjects[i] = Obj("Dust" + (i + 1), cleaning, -1.5f + i, -1f, 0f, "Dust");
			dustColliders[i] = Box(dustObjects[i]);
			dust[i] = Add<C_Dust>(dustObjects[i], "c_particle", particle, "mh_spriteRenderer", Add<SpriteRenderer>(dustObjects[i]));
		}
		var puddles = new C_Puddle[3];
		var puddleObjects = new GameObject[3];
		var puddleColliders = new BoxCollider[3];
		for(int i = 0; i < 3; i++) {
			// Puddles sit at x -1, 0 and 1 with the last argument spelled "Pubble".
			puddleObjects[i] = Obj("Puddle" + (i + 1), cleaning, -1f + i, -0.3f, 0f, "Pubble");
			puddleColliders[i] = Box(puddleObjects[i]);
			GameObject foam = Obj("Puddle" + (i + 1) + "Foam", puddleObjects[i]);
			puddles[i] = Add<C_Puddle>(puddleObjects[i], "c_particle", particle, "mh_buble", foam,
				"mh_spriteRendererPatno", Add<SpriteRenderer>(puddleObjects[i]), "mh_spriteRendererBuble", Add<SpriteRenderer>(foam));
		}
		GameObject air = Obj("VacuumAir", tool[0]);
		// The Vacuum works on the webs, the Foam and Mop both work on the puddles, and the Brush
		// works on the dust.
		var vacuum = Add<C_PulecocInstrument>(tool[0], "c_aircraftCleaning", ac, "c_arrow", arrows, "c_particle", particle,
			"c_spiderweb", webs, "mh_spiderweb", webObjects, "mh_air", air, "mh_ray", Obj("VacuumNozzle", tool[0]).transform,
			"mh_airSpriteRenderer", Add<SpriteRenderer>(air), "ms_airSprite", Sprites("Air", 3));
		var washer = Add<C_WashingInstrument>(tool[1], "c_aircraftCleaning", ac, "c_puple", puddles, "c_arrows", arrows, "c_particle", particle,
			"mh_puple", puddleObjects, "mh_ray", Obj("FoamNozzle", tool[1]).transform,
			"mh_bubleParticle", Add<ParticleSystem>(Obj("FoamBubbles", tool[1])), "mh_pupleCollider", puddleColliders);
		var mop = Add<C_Reg>(tool[2], "c_aircraftCleaning", ac, "c_puple", puddles, "c_arrows", arrows, "c_particle", particle, "mh_arrowParent", puddleObjects);
		var brush = Add<C_BrushInstrument>(tool[3], "c_aircraftCleaning", ac, "c_dust", dust, "c_arrows", arrows, "c_particle", particle,
			"mh_dust", dustObjects, "mh_dustCollider", dustColliders, "mh_dustParticle", Add<ParticleSystem>(Obj("BrushDust", tool[3])));
		foreach(C_Spiderweb web in webs) {
			Set(web, "c_pulecocInstrument", vacuum);
		}
		foreach(C_Puddle puddle in puddles) {
			// Each puddle is linked to both the foam tool and the mop.
			Set(puddle, "c_washingInstrument", washer, "c_regInstrument", mop);
		}
		foreach(C_Dust patch in dust) {
			Set(patch, "c_brushInstrument", brush);
		}

		var activ = Add<C_ActivPlayer>(Obj("Passengers", cleaning));
		GameObject ticket = Obj("Ticket", cleaning, 0f, -2f, -6f);
		var rows = new SpriteRenderer[2];
		var seats = new C_Armchair[4];
		var seatObjects = new GameObject[4];
		var seatPlaces = new Transform[4];
		for(int i = 0; i < 4; i++) {
			// A row is created on each even index, so the odd seat that follows can use it: seats
			// 1 and 2 are in row 1 at y 0.4, seats 3 and 4 in row 2 at y -0.4.
			if(i % 2 == 0) {
				rows[i / 2] = Add<SpriteRenderer>(Obj("SeatRow" + (i / 2 + 1), cleaning, 0f, 0.4f - 0.8f * (i / 2), 1f));
			}
			// Within a row, seats sit at x -0.8 and 0.8.
			seatObjects[i] = Obj("Seat" + (i + 1), rows[i / 2].gameObject, i % 2 == 0 ? -0.8f : 0.8f);
			seatPlaces[i] = seatObjects[i].transform;
			seats[i] = Add<C_Armchair>(seatObjects[i], "c_activPlayer", activ, "mh_boxCollider", Box(seatObjects[i]), "id", i);
		}
		Box(ticket);
		// The seats are created with activ before it is wired, then handed to it here; the
		// ticket's C_TicketSalon receives the seat transforms.
		Set(activ, "c_aircraftCleaning", ac, "c_player", player, "c_armchair", seats, "c_arrows", arrows, "c_particle", particle,
			"c_ticketSalon", Add<C_TicketSalon>(ticket, "c_activPlayer", activ, "mh_armchair", seatPlaces),
			"mh_ticket", ticket.transform, "mh_door", Obj("Door", cleaning).transform, "mh_armchair", seatObjects,
			"mh_text", Add<TextMesh>(ticket), "ac_ticket", Line(-2f, -0.8f), "ac_door", Line(0f, 0.6f));

		Set(ac, "c_gameMananger", gameMananger, "c_garbage", garbage, "c_instrumentSelection", icons,
			"c_pulecocInstrument", vacuum, "c_washingInstrument", washer, "c_regInstrument", mop, "c_brushInstrument", brush,
			"c_iconMoved", iconMoved, "c_borderAuto", borders, "c_activPlayer", activ, "c_particle", particle,
			"mmh_spiders", webs, "mmh_bubles", puddles, "mmh_dust", dust, "mh_garbageParent", litter, "mh_instrument", tool,
			"mh_bucket", new[] { bins[0].transform, bins[1].transform }, "ac_bucketMuve", new[] { Line(-3f, -0.5f), Line(3f, 0.5f) },
			"mh_fonSpriteRenderer", Add<SpriteRenderer>(cleaning), "mh_armchairSpriteRenderer", rows,
			"ms_fonSprite", Sprites("Cabin", 2), "ms_armchairSprite", Sprites("Armchair", 2),
			"mc_progress", Add<C_AircraftCleaningProgress>(bar, "mh_transValue", Obj("ProgressValue", bar).transform));
	}
}
