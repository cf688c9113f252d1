/*
 * Boots the scene once from Unity's Start. It keeps the screen awake and initialises audio. It
 * then calls StartGame on the game manager, the UI, the arrows, the aircraft spawner, each stage
 * controller and both borders, and finally starts music track 0.
 */
using UnityEngine;

public class C_StartController : MonoBehaviour {
	[SerializeField] private C_UIController c_uiController;
	[SerializeField] private C_GameMananger c_gameMananger;
	[SerializeField] private C_AircraftSpawner c_aircraftSpawner;
	[SerializeField] private C_BorderAuto c_leftBouarder;
	[SerializeField] private C_BorderAuto c_rightBouarder;
	[SerializeField] private C_KassaController c_kassaController;
	[SerializeField] private C_TamognyController c_tamognyController;
	[SerializeField] private C_SortingController c_sortingController;
	[SerializeField] private C_RepairAircraftController c_repairAircraftController;
	[SerializeField] private C_WashingAircraft c_washingAircraft;
	[SerializeField] private C_AircraftCleaning c_aircraftCleaning;
	[SerializeField] private C_CabinaController c_cabinaController;
	[SerializeField] private C_BagageController c_bagageController;
	[SerializeField] private C_TaxiController c_taxiController;
	[SerializeField] private C_Arrows c_arrows;
	[SerializeField] private C_Audio mc_audio;
	
	public void Start() {
		// -1 is the value of SleepTimeout.NeverSleep, so the device screen does not dim.
		Screen.sleepTimeout = -1; //SleepTimeout.NeverSleep;
		// Audio is initialised first because UIController.StartGame, called below, already plays a
		// loop.
		mc_audio.f_Init();
		
		c_gameMananger.StartGame();
		c_uiController.StartGame();
		c_arrows.StartGame();
		c_aircraftSpawner.StartGame();
		
		c_kassaController.StartGame();
		c_tamognyController.StartGame();
		c_sortingController.StartGame();
		c_repairAircraftController.StartGame();
		c_washingAircraft.StartGame();
		c_leftBouarder.StartGame();
		c_rightBouarder.StartGame();
		c_aircraftCleaning.StartGame();
		c_cabinaController.StartGame();
		c_bagageController.StartGame();
		c_taxiController.StartGame();
		// Music starts last, after every controller has been reset.
		C_Audio.f_PlayMusic(0);
	}
}
