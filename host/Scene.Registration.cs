/*
 * Builds the ticket desk around a C_KassaController. The country list fixes the order shared by
 * the map cities, the E_Enums values given to their buttons, and the visa and stamp sprites, so
 * all of these change together. The till gets sixteen notes, four per value. The stamps are linked
 * to the passport and the passport to them, and the controller is wired last with every part.
 */
using UnityEngine;

public partial class Scene {
	/// <summary>
	/// Index i must match E_Enums.USA + i and the Visa/Stamp sprite names built from the same
	/// entries.
	/// </summary>
	static readonly string[] countries = { "USA", "Brazil", "England", "France", "Russia", "Egypt", "OAE", "Tanzania", "China", "India", "Japan", "Australia" };

	/// <summary>The ticket desk: the map and its twelve cities, the till with its notes and slots,
	/// the ticket, the printer, the passport with its "Stamp" target, and three stamps.</summary>
	void BuildRegistration() {
		GameObject desk = Obj("Desk", registration);
		kassaController = Add<C_KassaController>(desk, "c_gameMananger", gameMananger, "c_player", player,
			"c_arrows", arrows, "c_particle", particle, "mh_camera", camera, "_speed", 1f);

		GameObject mapButton = Obj("MapButton", registration, -3f, -2f, -1f);
		Add<C_Button>(mapButton, "e_enum", E_Enums.mapButton, "c_uiController", uiController);
		GameObject mask = Obj("MapMask", registration, 0f, 0f, -3f);
		// The mask is given a collider but starts inactive.
		Box(mask);
		mask.SetActive(false);
		GameObject map = Obj("Map", registration);
		var cities = new GameObject[12];
		for(int i = 0; i < 12; i++) {
			// A four-by-three grid: x is -4, -1.33, 1.33 or 4 and y is 1.5, 0 or -1.5. Egypt
			// (index 5) sits at (-1.33, 0).
			cities[i] = Obj(countries[i], map, -4f + 8f * (i % 4) / 3f, 1.5f - 1.5f * (i / 4), -0.1f);
			Box(cities[i]);
			// Each city button's enum value is offset from E_Enums.USA by its index in countries.
			Add<C_Button>(cities[i], "e_enum", E_Enums.USA + i, "c_uiController", uiController);
		}

		GameObject tillButton = Obj("TillButton", registration, 2f, -1.5f, -1f);
		Add<C_Button>(tillButton, "e_enum", E_Enums.kassaButton, "c_uiController", uiController);
		GameObject till = Obj("Till", registration, 0f, -2f, -2f);
		GameObject top = Obj("TillTop", till, -0.4f, 0f, -0.1f);
		GameObject drawer = Obj("TillDrawer", till, 0f, -1f, 0.05f);
		C_Kassa kassa = Add<C_Kassa>(till, "c_kassaController", kassaController, "mh_fonSpriteRenderer", Add<SpriteRenderer>(Obj("TillShade", till)),
			"mh_kassaTop", top.transform, "mh_kassaDesk", drawer.transform, "_kassaMove", Line(0f, 0.6f), "_deskMove", Line(-1f, 0f), "_speed", 1f);
		string[] values = { "1", "5", "10", "20" };
		var slots = new Transform[4];
		for(int v = 0; v < 4; v++) {
			// The slots sit at x -1.2, -0.4, 0.4 and 1.2 on the drawer.
			GameObject slot = Obj("Slot" + values[v], drawer, -1.2f + 0.8f * v, 0f, 0f);
			Box(slot);
			slots[v] = slot.transform;
			var notes = new C_Banknotes[4];
			for(int n = 0; n < 4; n++) {
				GameObject note = Obj("Note" + values[v] + "_" + n, top);
				// Each note starts under the till top and carries its slot's name, for example
				// "Slot5", as nameBanknotes.
				notes[n] = Add<C_Banknotes>(note, "c_kassa", kassa, "mh_parent", top, "mb_boxCollider", Box(note), "mh_usedParent", slot,
					"nameBanknotes", slot.name, "ac_startMove", Line(2.5f, 0.3f), "ac_sizeScaler", Curve(0f, 1.2f, 1f, 0.7f));
			}
			// The field name is built from the value, giving c_banknotes_1, c_banknotes_5,
			// c_banknotes_10 and c_banknotes_20.
			Set(kassa, "c_banknotes_" + values[v], notes);
		}
		Set(kassa, "mh_banknotesUsed", slots);

		GameObject ticket = Obj("Ticket", registration);
		Box(ticket);
		C_Ticket cTicket = Add<C_Ticket>(ticket, "c_kassaController", kassaController, "c_particle", particle, "_yPos", Line(-1f, 0.5f),
			"_size", Line(1f, 0.5f), "_rotate", Curve(0f, 0f, 0.25f, 0.1f, 0.75f, -0.1f, 1f, 0f), "_speed", 1f);

		GameObject printer = Obj("Printer", registration, 3f, 1f, -1f);
		Add<C_Button>(printer, "e_enum", E_Enums.printingButton, "c_uiController", uiController);
		GameObject printout = Obj("Printout", registration);

		GameObject passport = Obj("Passport", registration);
		// Find("Stamp") reaches only this target, because the stamps are named Stamp1 to Stamp3
		// and a match must end with "/Stamp".
		GameObject target = Obj("Stamp", passport, 0.5f, -0.2f, -0.1f);
		Box(target);
		var visas = new Sprite[12];
		var prints = new Sprite[12];
		for(int i = 0; i < 12; i++) {
			// The sprite names come from countries, for example VisaUSA and StampUSA.
			visas[i] = new Sprite { name = "Visa" + countries[i] };
			prints[i] = new Sprite { name = "Stamp" + countries[i] };
		}
		C_Pasport cPasport = Add<C_Pasport>(passport, "mh_pasportSpriteRenderer", Add<SpriteRenderer>(passport),
			"mh_plyerSpriteRenderer", Add<SpriteRenderer>(Obj("PassportPhoto", passport)), "ms_playerSprite_0", Sprites("Hippo", 4),
			"ms_playerSprite_1", Sprites("Crocodile", 4), "ms_playerSprite_2", Sprites("Elephant", 4),
			"mh_stampSpriteRenderer", Add<SpriteRenderer>(target), "ms_stampSprite", visas, "ms_printingSprite", prints,
			"mh_textName", Add<TextMesh>(Obj("PassportName", passport)), "mh_textCountry", Add<TextMesh>(Obj("PassportCountry", passport)),
			"pasportColor", new[] { new Color(0.6f, 0.8f, 1f), new Color(1f, 0.8f, 0.6f) });

		GameObject stampPark = Obj("Stamps", registration, 2f, -1.5f, -5f);
		var stamps = new C_Stamp[3];
		for(int i = 0; i < 3; i++) {
			GameObject stamp = Obj("Stamp" + (i + 1), stampPark, 0.8f * i, 0f, 0f);
			Box(stamp);
			stamps[i] = Add<C_Stamp>(stamp, "mh_spriteRenderer", Add<SpriteRenderer>(stamp), "c_kassaController", kassaController,
				"c_pasport", cPasport, "c_particle", particle, "_scale", Curve(0f, 1f, 0.4f, 0.8f, 1f, 1f),
				"_rotate", Curve(0f, 0f, 0.25f, 0.1f, 0.75f, -0.1f, 1f, 0f), "ac_xPos", Line(0f, -1.5f), "ac_yPos", Line(0f, 1.85f), "_speed", 1f);
			// Read after Obj has placed the stamp, so each start is (0.8 * i, 0, 0) within Stamps.
			stamps[i]._startPos = stamp.transform.localPosition;
		}
		// The passport receives the stamps only after they exist, since each stamp already holds
		// the passport.
		Set(cPasport, "c_stamp", stamps);

		Set(kassaController, "c_kassa", kassa, "c_pasport", cPasport, "c_ticket", cTicket,
			"mh_maskaCollider", mask, "mh_mapButton", mapButton, "mh_sitiButton", cities, "mh_kassaParent", tillButton, "mh_printingParent", printer,
			"mh_textKassa", Add<TextMesh>(Obj("TillSum", tillButton)), "mh_textTicket", Add<TextMesh>(Obj("TicketNumber", ticket)),
			"mh_mapCollider", Box(mapButton), "mh_kassaCollider", Box(tillButton), "mh_printingCollider", Box(printer),
			"mh_map", map.transform, "mh_pasport", passport.transform, "mh_printing", printout.transform,
			"mh_mapButtonAnim", mapButton.transform, "mh_kassaButtonAnim", tillButton.transform, "mh_printingButtonAnim", printer.transform,
			"_yMapPosStart", Line(3f, 0f), "_cameraSize", Line(5f, 4f), "_cameraSizeClik", Curve(0f, 4f, 0.4f, 2f, 1f, 5f),
			"_cameraPosX", Curve(0f, 0f, 0.35f, 0f, 0.45f, 0f, 1f, 0f), "_cameraPosY", Curve(0f, 0f, 0.35f, 0f, 0.45f, 0f, 1f, 0f),
			"_textSize", Curve(0f, 0f, 0.6f, 60f, 1f, 50f), "_pasportMove", Line(-3f, 0f), "_printingMove", Line(3f, 1.5f),
			"ac_mapButtonScale", Line(1f, 1.2f), "ac_printingButtonPosY", Curve(0f, 1f, 0.5f, 0.9f, 1f, 1f),
			"ac_kassaButtonScale", Curve(0f, 1f, 0.5f, 1.2f, 1f, 1f), "ac_kassaButtonScale_0", Curve(0f, 1f, 0.5f, 1.2f, 1f, 1f));
		// The player's start movement lines are set here.
		Set(player, "_xPosStart", Line(0f, 1.2f), "_xScaleStart", Line(0.7f, 1f), "_yPosStart", Line(0.28f, 0f));
	}
}
