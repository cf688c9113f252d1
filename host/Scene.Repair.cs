using UnityEngine;
using UnityEngine.UI;

/// <summary>Stage 3, aircraft repair: the panel of four aircraft tiles (one open at random, the others
/// behind a rewarded video), the aircraft with its cracks, wheel, fuel trigger and tank, the four tool
/// icons and the tools: scanner with its red light and wire ends, welder, pump and fuel nozzle.</summary>
public partial class Scene {
	void BuildRepair() {
		repairAircraftController = Add<C_RepairAircraftController>(Obj("RepairController", null));
		var rc = repairAircraftController;

		// The aircraft and what sits on it.
		GameObject aircraft = Obj("RepairAircraft", repair, 0f, 0f, 8f);
		var cracks = new GameObject[3];
		var crackScripts = new C_Crack[3];
		for(int i = 0; i < 3; i++) {
			cracks[i] = Obj("Crack" + i, aircraft, 0f, 0f, -0.1f, "Crack");
			Box(cracks[i]);
			crackScripts[i] = Add<C_Crack>(cracks[i], "_pos", new[] { new Vector3(-2f + 1.5f * i, 0.4f, -0.1f), new Vector3(-1.5f + 1.5f * i, 0.1f, -0.1f) },
				"mh_spriteRenderer", Add<SpriteRenderer>(cracks[i]), "ms_sprite", Sprites("Crack", 2));
		}
		GameObject wheel = Obj("Wheel", aircraft, 0.8f, -1.2f, -0.1f, "Aircraft");
		Box(wheel);
		GameObject triggerFuel = Obj("TriggerFuel", aircraft);
		BoxCollider trigger = Box(triggerFuel);
		GameObject tank = Obj("FuelTank", aircraft);
		var spots = new Vector3[4];
		var tankSpots = new Vector3[4];
		for(int i = 0; i < 4; i++) {
			spots[i] = new Vector3(1.2f + 0.1f * i, 0.3f, -0.2f);
			tankSpots[i] = new Vector3(1.2f + 0.1f * i, 0.1f, -0.1f);
		}

		// The panel of tiles.
		GameObject panel = Obj("AircraftPanel", repair, 0f, 3f, -7f);
		var tiles = new C_SelectionAircraft[4];
		for(int i = 0; i < 4; i++) {
			GameObject tile = Obj("AircraftTile" + i, panel, -3f + 2f * i, 0f);
			tiles[i] = Add<C_SelectionAircraft>(tile, "c_aircraftController", rc, "c_particle", particle, "mh_lock", Obj("Lock" + i, tile),
				"mh_boxCollider", Box(tile), "idAircraft", i, "namaAircraft", "Aircraft_" + i);
		}

		// The tool icons, sliding in from the left border.
		GameObject iconPanel = Obj("RepairIcons", repair, 0f, 0f, -4f);
		C_BorderAuto border = Add<C_BorderAuto>(iconPanel);
		border._camera = camera;
		border.me_position = TextAnchor.MiddleLeft;
		string[] toolNames = { "Scanner", "Welder", "Pump", "Fuel" };
		var icons = new C_Instrument[4];
		var iconTransforms = new Transform[4];
		var iconStart = new Vector3[4];
		for(int i = 0; i < 4; i++) {
			GameObject icon = Obj(toolNames[i] + "Icon", iconPanel, -2f, 2f - 1.3f * i);
			iconTransforms[i] = icon.transform;
			iconStart[i] = icon.transform.localPosition;
			icons[i] = Add<C_Instrument>(icon, "c_repairAircraftController", rc, "mh_boxCollider", Box(icon),
				"mh_iconsDone", Obj(toolNames[i] + "IconDone", icon), "mh_instrument", Obj(toolNames[i] + "IconArt", icon), "idInstrument", i);
		}
		C_IconMoved iconMoved = Add<C_IconMoved>(iconPanel, "c_borderAuto", border, "mh_icon", iconTransforms,
			"ac_icon", new[] { Line(-2f, 0.8f), Line(-2f, 0.8f), Line(-2f, 0.8f), Line(-2f, 0.8f) }, "_speed", 1f, "startPos", iconStart);

		// Scanner: the aircraft seen through it with the red light, and the big view with the wires.
		GameObject scanner = Obj("Scanner", repair);
		GameObject view = Obj("ScanView", scanner);
		GameObject red = Obj("Red", view, 0f, 0f, -0.1f, "Red");
		Box(red);
		GameObject glow = Obj("RedGlow", view);
		GameObject small = Obj("ScannerSmall", scanner);
		GameObject big = Obj("ScannerBig", scanner);
		var lines = new GameObject[3];
		var rows = new Transform[3];
		var wires = new C_WireButton[6];
		GameObject spark = Obj("WireSpark", big);
		C_ScanerInstrument scan = Add<C_ScanerInstrument>(scanner);
		for(int k = 0; k < 3; k++) {
			lines[k] = Obj("Line" + k, big);
			rows[k] = Obj("WireRow" + k, big).transform;
			GameObject left = Obj("Wire" + k + "L", rows[k].gameObject, -1f);
			GameObject right = Obj("Wire" + k + "R", big, 1f, 0.6f - 0.6f * k);
			wires[2 * k] = Wire(left, scan, k, right.name, spark);
			wires[2 * k + 1] = Wire(right, scan, k, left.name, spark);
		}
		Set(scan, "c_repairAircraftController", rc, "c_wileButton", wires, "c_particle", particle,
			"mh_scanerBig", big, "mh_scanerSaml", small, "mh_line", lines, "mh_aircraftTransform", view.transform,
			"mh_light", new[] { red.transform, glow.transform }, "mh_wireParent", rows, "mh_boxCollider", Box(scanner), "mh_boxColliderChek", Box(scanner),
			"mh_aircraftImage", Add<Image>(view), "mh_lightImage", new[] { Add<Image>(red), Add<Image>(glow) }, "ms_aircraftScan", Sprites("AircraftScan", 4),
			"ac_rotateScan", Curve(0f, 0f, 0.5f, 0.3f, 1f, 0f),
			"lightPos", new[] { new Vector3(-1f, 0.2f, -0.1f), new Vector3(0.3f, -0.2f, -0.1f), new Vector3(1.2f, 0.3f, -0.1f) },
			"_posYWire", new[] { 0.6f, 0f, -0.6f });

		// Welder.
		GameObject welder = Obj("Welder", repair);
		Box(welder);
		GameObject fire = Obj("WelderFire", welder);
		C_WeldingInstrument weld = Add<C_WeldingInstrument>(welder, "c_repairAircraftController", rc, "c_arrows", arrows, "c_particle", particle,
			"mh_fire", fire, "mh_arrowParent", cracks, "mh_ray", Obj("WelderTip", welder).transform,
			"mh_fairSpriteRenderer", Add<SpriteRenderer>(fire), "mh_iscraSpriteRenderer", Add<SpriteRenderer>(Obj("WelderSparks", welder)),
			"ms_fairSprite", Sprites("Fire", 4), "ms_iscraSprite", Sprites("Sparks", 4));

		// Pump.
		GameObject pumpHome = Obj("PumpHome", repair);
		GameObject pump = Obj("Pump", pumpHome);
		Box(pump);
		C_PumpInstrument pumpTool = Add<C_PumpInstrument>(pump, "c_repairAircraftController", rc, "c_arrows", arrows, "c_particle", particle,
			"mh_whell", wheel, "mh_parent", pumpHome, "mh_arrow", Obj("PumpGauge", pump).transform,
			"mh_wheelSpriteRenderer", Add<SpriteRenderer>(wheel), "ms_wheelSprite", Sprites("Wheel", 3));

		// Fuel nozzle.
		GameObject fuelHome = Obj("FuelHome", repair);
		GameObject nozzle = Obj("FuelInstrument", fuelHome);
		GameObject flow = Obj("FuelFlow", nozzle);
		C_FouelInstrument fuel = Add<C_FouelInstrument>(nozzle, "c_repairAircraftController", rc, "c_arrows", arrows, "c_particle", particle,
			"mh_fuel", flow, "mh_bak", tank, "mh_triggerFuel", triggerFuel, "mh_triggerStart", fuelHome, "mh_arrow", Obj("FuelGauge", nozzle).transform,
			"mh_boxCollider", Box(nozzle), "mh_trigger", trigger, "mh_fuelSpriteRenderer", Add<SpriteRenderer>(flow), "ms_fuelSprite", Sprites("Fuel", 3));

		Set(rc, "c_gameMananger", gameMananger, "c_selectionAircraft", tiles, "c_instrument", icons,
			"c_scanerInstrument", scan, "c_weldingInstrument", weld, "c_pumpInstrument", pumpTool, "c_fouelInstrument", fuel,
			"c_borderAuto", border, "c_crack", crackScripts, "c_iconMoved", iconMoved, "c_particle", particle,
			"mh_instrument", new[] { scanner, welder, pump, nozzle }, "mh_aircraft", aircraft, "mh_crack", cracks,
			"mh_choeseAircraft", panel.transform, "mh_triggerFuel", triggerFuel.transform,
			"mh_aircraftSpriteRenderer", Add<SpriteRenderer>(aircraft), "ms_aircraftSprite", Sprites("Aircraft", 4),
			"_choeseAircraftCurve", Line(3f, 0f), "mh_bakTransform", tank, "triggerPos", spots, "bakPos", tankSpots);
	}

	C_WireButton Wire(GameObject end, C_ScanerInstrument scan, int id, string partner, GameObject spark) {
		return Add<C_WireButton>(end, "c_scanerInstrument", scan, "mh_spriteRenderer", Add<SpriteRenderer>(end), "ms_sprite", Sprites("Wire", 3),
			"mh_boxCollider", Box(end), "mh_particle", spark, "id", id, "name", partner);
	}
}
