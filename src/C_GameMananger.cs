/*
 * Runs the stage sequence of the game. StartGame shows the menu, hides every stage object and
 * lifts the cover mask after 2 s. StartPlay and NextLevel set the stage index and run
 * StartPreloader, which starts that stage's music, fades a black mask in, tears down the previous
 * stage, sets up the next one behind it, and fades the mask out. Index 9 returns to the menu and
 * reloads scene 0 once the fade ends. StartGame, StartPlay and NextLevel all stop a running
 * preloader first, so the latest request wins.
 */
using UnityEngine;
using System.Collections;

public class C_GameMananger: MonoBehaviour {
	[SerializeField] private C_AircraftSpawner c_aircraftSpawner;
	[SerializeField] private C_KassaController c_kassaController;
	[SerializeField] private C_TamognyController c_tamognyController;
	[SerializeField] private C_SortingController c_sortingController;
	[SerializeField] private C_RepairAircraftController c_repairAircraftController;
	[SerializeField] private C_WashingAircraft c_washingAircraft;
	[SerializeField] private C_AircraftCleaning c_aircraftCleaning;
	[SerializeField] private C_CabinaController c_cabinaController;
	[SerializeField] private C_BagageController c_bagageController;
	[SerializeField] private C_TaxiController c_taxiController;
	[SerializeField] private C_Player c_player;
	[SerializeField] private GameObject mh_aircraftSpawner;
	[SerializeField] private GameObject mh_maskObject;
	[SerializeField] private GameObject mh_menyObgect;
	[SerializeField] private GameObject mh_registrationObgect;
	[SerializeField] private GameObject mh_tamognyObgect;
	[SerializeField] private GameObject mh_sortingObgect;
	[SerializeField] private GameObject mh_repairObgect;
	[SerializeField] private GameObject mh_washingAircraft;
	[SerializeField] private GameObject mh_aircraftCleaning;
	[SerializeField] private GameObject mh_cabinaAircraft;
	[SerializeField] private GameObject mh_bagage;
	[SerializeField] private GameObject mh_taxi;
	[SerializeField] private Transform mh_players;
	[SerializeField] private SpriteRenderer mh_maskaSpriteRenderer;
	[SerializeField] private AnimationCurve _colorCurveMaska;
	private Color _colorMaska;
	/// <summary>
	/// Stage index for StartPreloader, 0 to 9; each switch case tears down stage index-1, so
	/// indices are expected to arrive in order.
	/// </summary>
	private int _indexLevel;
	/// <summary>
	/// Player id chosen at start, passed to c_kassaController in case 0.
	/// </summary>
	private int _idPlayer;
	
	public void StartGame() {
		StopCoroutine("StartPreloader");
		
		c_player.DiectivPlayer();
		
		mh_aircraftSpawner.SetActive(true);
		mh_maskObject.SetActive(true);
		
		mh_menyObgect.SetActive(true);
		
		mh_registrationObgect.SetActive(false);
		mh_tamognyObgect.SetActive(false);
		mh_sortingObgect.SetActive(false);
		mh_repairObgect.SetActive(false);
		mh_washingAircraft.SetActive(false);
		mh_aircraftCleaning.SetActive(false);
		mh_cabinaAircraft.SetActive(false);
		mh_bagage.SetActive(false);
		mh_taxi.SetActive(false);
		
		mh_aircraftSpawner.transform.localPosition = new Vector3(0.0f, 0.15f, 5.0f);
		
		StartCoroutine("IEWaitStart");
	}
	
	private IEnumerator IEWaitStart() {
		yield return new WaitForSeconds(2.0f);
		mh_maskObject.SetActive(false);
	}
	
	public void StartPlay(int id) {
		StopCoroutine("StartPreloader");
		
		c_player.StartGame(id);
		_indexLevel = 0;
		_idPlayer = id;
		StartCoroutine("StartPreloader");
	}
	
	public void NextLevel(int id) {
		StopCoroutine("StartPreloader");
		
		_indexLevel = id;
		
		// From index 2 on, the background aircraft loop is stopped and hidden; indices 0 and 1
		// keep it flying.
		if(_indexLevel > 1) {
			c_aircraftSpawner.StopSpawn();
			mh_aircraftSpawner.SetActive(false);
		}
		
		StartCoroutine("StartPreloader");
	}
	
	private IEnumerator StartPreloader() {
		// The music track is index+1 because track 0 is the one played at launch; index 9 keeps
		// whatever is playing.
		if(_indexLevel < 9) {
			C_Audio.f_PlayMusic(_indexLevel + 1);
		}
		
		float _step = 0.0f;
		
		// A pause of about one second comes before the fade begins.
		while(_step < 1.0f) {
			_step += 1.0f * Time.deltaTime;
			yield return null;
		}
		
		_step = 0.0f;
		_colorMaska = new Color(0.0f, 0.0f, 0.0f, 0.0f);
		
		mh_maskObject.SetActive(true);
		mh_maskaSpriteRenderer.color = _colorMaska;
		while(_step < 1.0f) {
			// At a rate of 0.5 per second the fade-in takes about two seconds; alpha follows the
			// curve, not the step directly.
			_step += 0.5f * Time.deltaTime;
			_colorMaska.a = _colorCurveMaska.Evaluate(_step);
			mh_maskaSpriteRenderer.color = _colorMaska;
			yield return null;
		}
		
		// f_InterShow runs while the mask is opaque, only when entering stages 1, 3, 5 or 6.
		if(_indexLevel == 1 || _indexLevel == 3 || _indexLevel == 5 || _indexLevel == 6) {
			C_ManagerDradetec.f_InterShow();
		}
		
		// Each case deactivates the previous stage's controller and object, then activates the
		// next; e.g. index 2 calls c_tamognyController.DiectivGame, hides its object, shows the
		// sorting object and calls c_sortingController.ActivGame.
		switch(_indexLevel) {
			case 0:
				mh_menyObgect.SetActive(false);
				mh_registrationObgect.SetActive(true);
				mh_aircraftSpawner.transform.localPosition = new Vector3(0.0f, 0.35f, 5.0f);
				mh_players.localPosition = new Vector3(0.0f, 0.0f, 7.0f);
				c_kassaController.ActivRegistration(_idPlayer);
				break;
			case 1:
				c_kassaController.DiectivGame();
				mh_registrationObgect.SetActive(false);
				mh_tamognyObgect.SetActive(true);
				mh_aircraftSpawner.transform.localPosition = new Vector3(0.0f, 0.25f, 5.0f);
				c_tamognyController.ActivTamogny();
				break;
			case 2:
				c_tamognyController.DiectivGame();
				mh_tamognyObgect.SetActive(false);
				mh_sortingObgect.SetActive(true);
				c_sortingController.ActivGame();
				break;
			case 3:
				c_sortingController.DiectivGame();
				mh_sortingObgect.SetActive(false);
				mh_repairObgect.SetActive(true);
				c_repairAircraftController.ActivGame();
				break;
			case 4:
				c_repairAircraftController.DiectivGame();
				mh_repairObgect.SetActive(false);
				mh_washingAircraft.SetActive(true);
				c_washingAircraft.ActivGame();
				break;
			case 5:
				c_washingAircraft.DiectivGame();
				mh_washingAircraft.SetActive(false);
				mh_aircraftCleaning.SetActive(true);
				c_aircraftCleaning.ActivGame();
				break;
			case 6:
				c_player.DiectivPlayer();
				c_aircraftCleaning.DiectivGame();
				mh_aircraftCleaning.SetActive(false);
				mh_cabinaAircraft.SetActive(true);
				c_cabinaController.ActivGame();
				break;
			case 7:
				c_cabinaController.DiectivGame();
				c_player.DiectivPlayer();
				mh_cabinaAircraft.SetActive(false);
				mh_bagage.SetActive(true);
				c_bagageController.ActivGame();
				break;
			case 8:
				C_Audio.f_StopLoop();
				// The player holder goes back to the same spot it was given in case 0.
				mh_players.localPosition = new Vector3(0.0f, 0.0f, 7.0f);
				c_player.DiectivPlayer();
				c_bagageController.DiectivGame();
				mh_bagage.SetActive(false);
				mh_taxi.SetActive(true);
				c_taxiController.ActivGame();
				break;
			case 9:
				c_taxiController.DiectivGame();
				c_player.DiectivPlayer();
				mh_taxi.SetActive(false);
				mh_menyObgect.SetActive(true);
				break;
		}
		
		// The fade-out runs the same curve backward from 1 to 0, again about two seconds.
		_step = 1.0f;
		_colorMaska = new Color(0.0f, 0.0f, 0.0f, 1.0f);
		while(_step > 0.0f) {
			_step -= 0.5f * Time.deltaTime;
			_colorMaska.a = _colorCurveMaska.Evaluate(_step);
			mh_maskaSpriteRenderer.color = _colorMaska;
			yield return null;
		}
		mh_maskObject.SetActive(false);
		
		if(_indexLevel == 9) {
			// Loads the scene at build index 0, and only after the fade-out completes.
			Application.LoadLevel(0);
		}
	}
}
