/*
 * Drives the start menu and routes button presses. StartGame resets the player for the start
 * scene, starts a looping sound and six start animations, and brings the four menu buttons in
 * after 0.8 s. ClickAction maps each E_Enums value to an action. Starting play hides the menu and
 * hands a player id to the game manager. The map, kassa, printing and country buttons go to
 * c_kassaController, scaner goes to c_tamognyController, and dradetec, rate and quit go to
 * C_ManagerDradetec.
 */
using UnityEngine;
using System.Collections;

public class C_UIController : MonoBehaviour {
	[SerializeField] private C_StartController c_startController;
	[SerializeField] private C_GameMananger c_gameMananger;
	[SerializeField] private C_Player c_player;
	[SerializeField] private C_KassaController c_kassaController;
	[SerializeField] private C_TamognyController c_tamognyController;
	[SerializeField] private C_ButtonMove mc_buttonPlay;
	[SerializeField] private C_ButtonMove mc_buttonQuit;
	[SerializeField] private C_ButtonMove mc_buttonDradetec;
	[SerializeField] private C_ButtonMove mc_buttonRate;
	[SerializeField] private C_Animation[] c_playerStart;
	
	public void StartGame() {
		c_player.StartScene();
		C_Audio.f_PlayLoop(12);
		c_playerStart[0].ActivStart();
		c_playerStart[1].ActivStart();
		c_playerStart[2].ActivStart();
		c_playerStart[3].ActivStart();
		c_playerStart[4].ActivStart();
		c_playerStart[5].ActivStart();
		StartCoroutine("IEWaitStart");
	}
	
	private IEnumerator IEWaitStart() {
		// The buttons appear 0.8 s after the start animations begin, not together with them.
		yield return new WaitForSeconds(0.8f);
		
		mc_buttonPlay.ActiveButton();
		mc_buttonQuit.ActiveButton();
		mc_buttonDradetec.ActiveButton();
		mc_buttonRate.ActiveButton();
	}
	
	/// <summary>
	/// Values not listed are ignored; play, player0, player1 and player2 share the same menu
	/// teardown and differ only in the id passed to StartPlay.
	/// </summary>
	public void ClickAction(E_Enums enumeState) {
		switch(enumeState) {
			case E_Enums.play:
				mc_buttonPlay.DiectivButton();
				mc_buttonQuit.DiectivButton();
				mc_buttonDradetec.DiectivButton();
				mc_buttonRate.DiectivButton();
				c_playerStart[0].DiactivStart();
				c_playerStart[1].DiactivStart();
				c_playerStart[2].DiactivStart();
				c_playerStart[3].DiactivStart();
				c_playerStart[4].DiactivStart();
				c_playerStart[5].DiactivStart();
				// Integer Random.Range excludes 3, so the random id is 0, 1 or 2, the same range
				// the player buttons cover.
				c_gameMananger.StartPlay(Random.Range(0, 3));
				break;
			case E_Enums.mapButton:
				// The map and kassa buttons play their own one-shot sounds by raw index; printing
				// uses the ButtonClick enum and the country buttons play none here.
				C_Audio.f_PlayOneShot(17);
				c_kassaController.ActivMap();
				break;
			case E_Enums.kassaButton:
				C_Audio.f_PlayOneShot(21);
				c_kassaController.ActivKassa();
				break;
			case E_Enums.printingButton:
				C_Audio.f_PlayOneShot((int)E_Audios.ButtonClick);
				c_kassaController.ActivPrinting();
				break;
			case E_Enums.USA:
				// Country indices follow the case order, USA 0 through Australia 11, and
				// SelectСountry receives that index.
				c_kassaController.SelectСountry(0);
				break;
			case E_Enums.Brazil:
				c_kassaController.SelectСountry(1);
				break;
			case E_Enums.England:
				c_kassaController.SelectСountry(2);
				break;
			case E_Enums.France:
				c_kassaController.SelectСountry(3);
				break;
			case E_Enums.Russia:
				c_kassaController.SelectСountry(4);
				break;
			case E_Enums.Egypt:
				c_kassaController.SelectСountry(5);
				break;
			case E_Enums.OAE:
				c_kassaController.SelectСountry(6);
				break;
			case E_Enums.Tanzania:
				c_kassaController.SelectСountry(7);
				break;
			case E_Enums.China:
				c_kassaController.SelectСountry(8);
				break;
			case E_Enums.India:
				c_kassaController.SelectСountry(9);
				break;
			case E_Enums.Japan:
				c_kassaController.SelectСountry(10);
				break;
			case E_Enums.Australia:
				c_kassaController.SelectСountry(11);
				break;
			case E_Enums.scaner:
				c_tamognyController.ActivScaner();
				break;
			case E_Enums.player0:
				mc_buttonPlay.DiectivButton();
				mc_buttonQuit.DiectivButton();
				mc_buttonDradetec.DiectivButton();
				mc_buttonRate.DiectivButton();
				c_playerStart[0].DiactivStart();
				c_playerStart[1].DiactivStart();
				c_playerStart[2].DiactivStart();
				c_playerStart[3].DiactivStart();
				c_playerStart[4].DiactivStart();
				c_playerStart[5].DiactivStart();
				// An explicit player id, unlike play, which picks one at random.
				c_gameMananger.StartPlay(0);
				break;
			case E_Enums.player1:
				mc_buttonPlay.DiectivButton();
				mc_buttonQuit.DiectivButton();
				mc_buttonDradetec.DiectivButton();
				mc_buttonRate.DiectivButton();
				c_playerStart[0].DiactivStart();
				c_playerStart[1].DiactivStart();
				c_playerStart[2].DiactivStart();
				c_playerStart[3].DiactivStart();
				c_playerStart[4].DiactivStart();
				c_playerStart[5].DiactivStart();
				c_gameMananger.StartPlay(1);
				break;
			case E_Enums.player2:
				mc_buttonPlay.DiectivButton();
				mc_buttonQuit.DiectivButton();
				mc_buttonDradetec.DiectivButton();
				mc_buttonRate.DiectivButton();
				c_playerStart[0].DiactivStart();
				c_playerStart[1].DiactivStart();
				c_playerStart[2].DiactivStart();
				c_playerStart[3].DiactivStart();
				c_playerStart[4].DiactivStart();
				c_playerStart[5].DiactivStart();
				c_gameMananger.StartPlay(2);
				break;
			case E_Enums.dradetec:
				C_ManagerDradetec.f_GoTo_Site();
				break;
			case E_Enums.rate:
				C_ManagerDradetec.f_GoTo_Rate();
				break;
			case E_Enums.quit:
				C_ManagerDradetec.f_AppExitTry();
				break;
		}
	}
}
