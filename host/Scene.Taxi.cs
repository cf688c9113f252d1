using UnityEngine;

public partial class Scene {
	/// <summary>Stage 8: the airport doors the family walks out of and the taxi that comes, takes
	/// the members aboard (they are moved under its FamilyTaxi) and drives off.</summary>
	void BuildTaxi() {
		GameObject car = Obj("TaxiCar", taxi, 6f, -0.3f, -8f);
		GameObject body = Obj("TaxiBody", car);
		GameObject.Find("FamilyTaxi").transform.parent = body.transform;
		C_Taxi c_taxi = Add<C_Taxi>(car, "mh_taxi", body.transform, "mh_teni", Obj("TaxiShadow", car).transform,
			"ac_moveTaxi", Curve(0f, 0f, 0.1f, 0.06f, 0.2f, 0f, 1f, 0f), "ac_moveTeni", Curve(0f, 1f, 0.1f, 0.9f, 0.2f, 1f, 1f, 1f));
		GameObject doors = Obj("Doors", taxi, 0f, 0.3f, 3f);
		taxiController = Add<C_TaxiController>(taxi, "c_gameMananger", gameMananger, "c_player", player, "c_particle", particle,
			"c_taxi", c_taxi, "mh_taxi", car.transform,
			"mh_door", new[] { Obj("DoorLeft", doors, -0.3f).transform, Obj("DoorRight", doors, 0.3f).transform },
			"ac_taxiStart", Line(6f, 0f), "ac_taxiDone", Line(0f, -7f), "ac_leftDoor", Line(-0.3f, -0.9f), "ac_rightDoor", Line(0.3f, 0.9f));
		float[] door = { -0.2f, 0.2f, -0.06f, 0.07f };
		var curves = new AnimationCurve[7][];
		for(int c = 0; c < 7; c++) {
			curves[c] = new AnimationCurve[4];
		}
		for(int i = 0; i < 4; i++) {
			float stand = -1.5f + 0.6f * i, seat = -0.45f + 0.3f * i;
			curves[0][i] = Line(door[i], door[i]);
			curves[1][i] = Line(door[i], stand);
			curves[2][i] = Line(i < 2 ? 0.07f : 0.02f, -0.7f);
			curves[3][i] = Line(i < 2 ? 2.6f : 2.4f, 0f);
			curves[4][i] = Line(stand, seat);
			curves[5][i] = Line(-0.7f, -0.4f);
			curves[6][i] = Line(0f, -15.1f);
		}
		Set(player, "ac_taxiXPosActiv", curves[0], "ac_taxiXPos", curves[1], "ac_taxiYPos", curves[2], "ac_taxiZPos", curves[3],
			"ac_taxiGoXPos", curves[4], "ac_taxiGoYPos", curves[5], "ac_taxiGoZPos", curves[6],
			"ac_taxiScaller", Line(0.5f, 0.8f), "ac_taxiGoScale", Line(0.8f, 0.5f));
	}
}
