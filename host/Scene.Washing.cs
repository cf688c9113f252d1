using UnityEngine;

public partial class Scene {
	/// <summary>Aircraft washing: the aircraft with five mud spots and the drops, the tray of four
	/// icons, the four tools (sponge, washcloth, shower, drying cloth) and the pool of foam bubbles.</summary>
	void BuildWashing() {
		washingAircraft = Add<C_WashingAircraft>(washing);
		GameObject aircraft = Obj("Aircraft", washing, 0f, 0f, 5f);
		BoxCollider aircraftCollider = Box(aircraft);
		var mud = new GameObject[5];
		for(int i = 0; i < mud.Length; i++) {
			mud[i] = Obj("Mud" + i, aircraft, -2f + i, 0.3f * (i % 2), -0.1f, "Water");
			Box(mud[i]);
			Add<C_Spots>(mud[i], "mh_spriteRenderer", Add<SpriteRenderer>(mud[i]));
		}
		GameObject drops = Obj("Drops", aircraft);
		var drop = new SpriteRenderer[3];
		for(int i = 0; i < drop.Length; i++) {
			drop[i] = Add<SpriteRenderer>(Obj("WaterDrop" + i, drops, -1.5f + 1.5f * i, 0.2f, -0.1f));
		}

		string[] names = { "Sponge", "Washcloth", "Shower", "DryingCloth" };
		var tool = new GameObject[4];
		for(int i = 0; i < 4; i++) {
			tool[i] = Obj(names[i], washing, 3f, 0f, -3.1f);
			Box(tool[i]);
		}
		tool[2].tag = "Drop";

		var buble = new C_Buble[6];
		for(int i = 0; i < buble.Length; i++) {
			GameObject root = Obj("Bubble" + i, washing, 0f, -2.5f, 0f);
			Box(root);
			GameObject art = Obj("Bubble" + i + "Art", root);
			buble[i] = Add<C_Buble>(root, "mh_cildBuble", art.transform, "mh_bubleSpriteRenderer", Add<SpriteRenderer>(art));
			root.SetActive(false);
		}
		C_ShowerInstrument shower = Add<C_ShowerInstrument>(tool[2], "c_washingAircraft", washingAircraft, "c_particle", particle,
			"c_buble", buble, "mh_waterParticle", Add<ParticleSystem>(Obj("ShowerWater", tool[2])));
		foreach(C_Buble b in buble) {
			Set(b, "c_showerInstrument", shower);
		}
		Set(washingAircraft, "c_gameMananger", gameMananger, "c_particle", particle, "c_showerInstrument", shower, "mh_instrument", tool,
			"c_cleaningInstrument", Add<C_CleaningInstrument>(tool[0], "c_washingAircraft", washingAircraft, "c_arrows", arrows,
				"c_particle", particle, "mh_mud", mud, "mac_SpotProgress", Line(1f, 0f), "mh_boxCollider", tool[0].GetComponent<BoxCollider>()),
			// The bubbles grow and shrink on ac_scaleCurve (0 at the start) and pulse on ac_scaleWork.
			"c_washclothInstrument", Add<C_WashclothInstrument>(tool[1], "c_washingAircraft", washingAircraft, "c_particle", particle,
				"c_buble", buble, "ms_bubleSprite", Sprites("Bubble", 3), "ac_scaleWork", Curve(0f, 1f, 0.5f, 1.1f, 1f, 1f)),
			"c_regInstrument", Add<C_RegInstrument>(tool[3], "c_washingAircraft", washingAircraft, "c_particle", particle,
				"mh_regCollider", tool[3].GetComponent<BoxCollider>(), "mh_aircraftCollider", aircraftCollider,
				"mh_drops", drops, "mh_dropSpriteRenderer", drop));

		C_BorderAuto border = Add<C_BorderAuto>(Obj("WashingTray", washing));
		border._camera = camera;
		border.me_position = TextAnchor.MiddleRight;
		var icon = new Transform[4];
		var selection = new C_InstrumentSelection[4];
		for(int i = 0; i < 4; i++) {
			GameObject go = Obj(names[i] + "Icon", border.gameObject);
			icon[i] = go.transform;
			selection[i] = Add<C_InstrumentSelection>(go, "c_washingAircraft", washingAircraft, "mh_boxCollider", Box(go),
				"mh_iconsDone", Obj(names[i] + "IconDone", go), "mh_close", Obj(names[i] + "IconLock", go),
				"mh_instrument", Obj(names[i] + "IconArt", go), "idInstrument", i);
		}
		Set(washingAircraft, "c_instrumentSelection", selection, "c_iconMoved", Add<C_IconMoved>(border.gameObject, "c_borderAuto", border,
			"mh_icon", icon, "ac_icon", new[] { Line(1f, -0.7f), Line(1f, -0.7f), Line(1f, -0.7f), Line(1f, -0.7f) },
			"startPos", new[] { new Vector3(1f, 1.5f, 0f), new Vector3(1f, 0.5f, 0f), new Vector3(1f, -0.5f, 0f), new Vector3(1f, -1.5f, 0f) }));
	}
}
