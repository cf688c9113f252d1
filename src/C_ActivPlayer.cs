/*
 * Runs the boarding loop for four passengers: a door opens, a random passenger still waiting is
 * picked, a numbered ticket slides up, and the matching armchair must then be chosen through
 * ChoiseArmchair. A correct choice moves the player, adds progress and slides the ticket down,
 * which leads straight back into opening the door for the next passenger. StartGame resets the
 * scene, and ActivGame fills the passenger list and starts the loop. Once the list is empty, the
 * loop hands over to the next level.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class C_ActivPlayer : MonoBehaviour 
{	
	[SerializeField] C_AircraftCleaning c_aircraftCleaning; 
	[SerializeField] C_Player			c_player;
	[SerializeField] C_Armchair[] 		c_armchair;
	[SerializeField] C_Arrows 			c_arrows;
	[SerializeField] C_Particle 		c_particle;
	[SerializeField] C_TicketSalon 		c_ticketSalon;

	[SerializeField] Transform mh_ticket;
	[SerializeField] Transform mh_door;
	[SerializeField] GameObject[] mh_armchair;
	[SerializeField] TextMesh mh_text;

	[SerializeField] AnimationCurve ac_ticket;
	[SerializeField] AnimationCurve ac_door;

	int _idPlayer;
	int _indexDorr;
	List<int> l_idPlayer = new List<int>(); // в этом списке будут содержаться номера пассажиров которые поотдают билеты
	/// <summary>
	/// Animation progress from 0 to 1, shared by all three coroutines, so the chain depends on only
	/// one of them running at a time.
	/// </summary>
	float _step;
	// ---- Старт игры ---


	public void StartGame ()
	{
		// Indices 0 to 3 are hard-coded, so c_armchair needs at least four entries; DiectivTicket
		// repeats the same reset.
		c_armchair[0].StartGame ();
		c_armchair[1].StartGame ();
		c_armchair[2].StartGame ();
		c_armchair[3].StartGame ();

		// Resets the door and the ticket to their starting positions before any animation runs.
		mh_door.localPosition = new Vector3(0,0, -0.01f);
		mh_ticket.localPosition = new Vector3(0,-2f, -6f);

	}

	// --- Активировать игровой процесс --------
	public void ActivGame()
	{
		// -- подготовка списка
		_idPlayer = 0;
		// Fills ids 0 to 3; the list is not cleared first, so it must be empty when this is
		// called.
		for(int i = 0; i < 4; i++)
		{
			l_idPlayer.Add (i);
		}

		StartCoroutine("IEOpenDorr");

	}
	//*********************************************************************//

	// --- Если игрок выбрал свое кресло
	public void ChoiseArmchair(int id, float xPos)
	{
		// Choices for any armchair other than the current passenger's are ignored.
		if(id == _idPlayer) // тот кто выдали билет а соответственно рассадили
		{
			c_arrows.DiectivArrow();
			c_particle.ActivParticle(mh_armchair[id].transform.position, -0.1f);

			// Even ids place the player 0.3 left of xPos and odd ids 0.3 right; for example, id 1
			// at xPos 2 gives 2.3.
			switch(id)
			{
				case 0: c_player.MovePlayerArmchair(xPos - 0.3f); break;
				case 1: c_player.MovePlayerArmchair(xPos + 0.3f); break;
				case 2: c_player.MovePlayerArmchair(xPos - 0.3f); break;
				case 3: c_player.MovePlayerArmchair(xPos + 0.3f); break;
			}
			// Hiding the ticket is what restarts the door cycle for the next passenger.
			DiectivTicket ();
			C_AircraftCleaning.mc_this.mc_progress.f_AddValue (1);
		}
	}
	//____________________________________________________________________//
	// --- Отображать билет ------

	void ActivTicket()
	{
		// Shows the seat number counting from 1, so passenger 2 gets "3".
		mh_text.text = (_idPlayer + 1).ToString();

		StartCoroutine("IEActivTicket");

	}
	//***********************************************//
	void DiectivTicket()
	{
		c_armchair[0].StartGame ();
		c_armchair[1].StartGame ();
		c_armchair[2].StartGame ();
		c_armchair[3].StartGame ();

		StartCoroutine("IEDiectivTicket");
	}

	//*******************************************//

	// ---- выход билета ---------
	IEnumerator IEActivTicket()
	{
		_step = 0;

		// The ticket sound plays 0.21 s into the slide-in.
		Invoke ("f_ShowTicket", 0.21f);

		while(_step < 1)
		{
			// Progress grows by one unit per second, so each slide lasts about one second; the
			// curve maps progress to the ticket's Y.
			_step += 1 * Time.deltaTime;
			mh_ticket.localPosition = new Vector3(0,ac_ticket.Evaluate(_step), mh_ticket.localPosition.z);;
			yield return null;
		}
		// Armchairs become selectable only after the ticket has fully arrived.
		c_armchair[0].ActivGame ();
		c_armchair[1].ActivGame ();
		c_armchair[2].ActivGame ();
		c_armchair[3].ActivGame ();
		// сцена
		c_ticketSalon.StartGame(_idPlayer);
		//
		c_arrows.ActivArrow(mh_armchair[_idPlayer]);
	}

	// звук появления билета
	void f_ShowTicket()
	{
		C_Audio.f_PlayOneShot (27);
	}
	//************************//
	IEnumerator IEDiectivTicket()
	{
		_step = 1;
		C_Audio.f_PlayOneShot (27);

		while(_step > 0)
		{
			_step -= 1 * Time.deltaTime;
			mh_ticket.localPosition = new Vector3(0,ac_ticket.Evaluate(_step), mh_ticket.localPosition.z);;
			yield return null;
		}
		// Closes the loop: each seated passenger leads back to the door.
		StartCoroutine("IEOpenDorr");
	}
	//********************************************************************************************//


	// ----- Открытие дверки персонажу
	IEnumerator IEOpenDorr()
	{
		// A full list means this is the first passenger, who waits 1 s; later passengers wait 3.4
		// s after the previous ticket has gone.
		if(l_idPlayer.Count == 4)
			yield return new WaitForSeconds (1f);
		else
			yield return new WaitForSeconds (3.4f);

		// Once all four passengers have been taken, the coroutine moves to the next level instead
		// of opening the door.
		if(l_idPlayer.Count > 0)
		{
			C_Audio.f_PlayOneShot (62);
			_step = 0;
			// открытие
			while(_step < 1)
			{
				_step += 1 * Time.deltaTime;
				mh_door.localPosition = new Vector3(ac_door.Evaluate(_step),0, -0.01f);
				yield return null;
			}

			// Random.Range with ints excludes the upper bound, so any remaining index can be
			// picked; ids are unique, so Remove drops exactly that one.
			_idPlayer = l_idPlayer[Random.Range(0, l_idPlayer.Count)];
			l_idPlayer.Remove(_idPlayer);
			c_player.ActivAircraftClieaning(_idPlayer); // -- Выбор направления вывода персонажу
			_step = 0;
			// Keeps the door open for about one second before it closes.
			while(_step < 1)
			{
				_step += 1 * Time.deltaTime;
				yield return null;
			}
			_step = 1;
			C_Audio.f_PlayOneShot (62);

			// закрытие
			while(_step > 0)
			{
				_step -= 1 * Time.deltaTime;
				mh_door.localPosition = new Vector3(ac_door.Evaluate(_step),0, -0.01f);
				yield return null;
			}
			// -- Активировать билет --
			ActivTicket();
		}
		else
			c_aircraftCleaning.NextLevel ();
	}


}
