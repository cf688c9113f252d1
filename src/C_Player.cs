/*
 * Moves four family characters through the game's stages. They are indexed 0 to 3 in mh_players,
 * and the switches below map them to the father, mother, son and daughter animation arrays. Each
 * public entry point stores its target in _idPlayer and starts a coroutine by string name. The
 * coroutine raises a step from 0 to 1 at a fixed rate per second, evaluates AnimationCurves at it
 * for position and scale, and wraps the move in C_Audio loop 12 with walk and idle animation.
 * StartGame must run first, since _typeAnimal picks the variant of every member. Coroutines read
 * _idPlayer each frame, so changing it mid-move redirects the running motion.
 */
using UnityEngine;
using System.Collections;

public class C_Player : MonoBehaviour {

	[SerializeField]
	private C_Animation[] c_animationFather;
	[SerializeField]
	private C_Animation[] c_animationMother;
	[SerializeField]
	private C_Animation[] c_animationSon;
	[SerializeField]
	private C_Animation[] c_animationDoughter;

	[SerializeField]
	private GameObject[] mh_players;
	[SerializeField]
	private GameObject mh_parentStart;
	[SerializeField]
	private GameObject mh_parentTaxi;

	[SerializeField]
	private GameObject[] mh_playerFather;
	[SerializeField]
	private GameObject[] mh_playerMother;
	[SerializeField]
	private GameObject[] mh_playerSon;
	[SerializeField]
	private GameObject[] mh_playerDoughter;
	
	[SerializeField]
	private AnimationCurve[] ac_startMoveKassa;
	[SerializeField]
	private AnimationCurve _xPosStart;
	[SerializeField]
	private AnimationCurve _xScaleStart;
	[SerializeField]
	private AnimationCurve _yPosStart;

	[SerializeField]
	private AnimationCurve _xPosStartTamogny;
	[SerializeField]
	private AnimationCurve _scaleTamogny;
	[SerializeField]
	private AnimationCurve _yPosTamogny_0;

	[SerializeField]
	private AnimationCurve _xPosDoneTamogny;
	[SerializeField]
	private AnimationCurve _scaleTamognyDone;
	[SerializeField]
	private AnimationCurve _yPosTamogny_1;
	[SerializeField]
	private AnimationCurve _yPosTamognyChild_0;
	[SerializeField]
	private AnimationCurve _yPosTamognyChild_1;

	[SerializeField]
	private AnimationCurve ac_startMove;
	[SerializeField]
	private AnimationCurve ac_startScale;
	[SerializeField]
	private AnimationCurve ac_startZ;
	[SerializeField]
	private AnimationCurve ac_doneAirkraftY;
	[SerializeField]
	private AnimationCurve ac_doneAirkraftScale;


	/// <summary>
	/// Rebuilt by each MovePlayerArmchair call as a two-key curve from value 0 at time 0 to the
	/// requested x at time 1.
	/// </summary>
	private AnimationCurve ac_xMove;
	/// <summary>
	/// Reused end key for ac_xMove; only its value changes, and its time stays 1 so the step range
	/// 0 to 1 covers the whole move.
	/// </summary>
	private Keyframe _xPos = new Keyframe(1, 0);

	[SerializeField]
	private AnimationCurve ac_bagageOn;
	[SerializeField]
	private AnimationCurve ac_bagageOff;

	[SerializeField]
	private AnimationCurve ac_taxiScaller;
	[SerializeField]
	private AnimationCurve[] ac_taxiXPosActiv;
	[SerializeField]
	private AnimationCurve[] ac_taxiXPos;
	[SerializeField]
	private AnimationCurve[] ac_taxiYPos;
	[SerializeField]
	private AnimationCurve[] ac_taxiZPos;

	[SerializeField]
	private AnimationCurve[] ac_taxiGoXPos;
	[SerializeField]
	private AnimationCurve[] ac_taxiGoYPos;
	[SerializeField]
	private AnimationCurve[] ac_taxiGoZPos;
	[SerializeField]
	private AnimationCurve ac_taxiGoScale;

	/// <summary>
	/// Index 0 to 3 into mh_players and the member switches; values outside that range make the
	/// switches do nothing but would throw on mh_players access.
	/// </summary>
	private int _idPlayer;
	/// <summary>
	/// Picks one variant inside every mh_playerX and c_animationX array, so it must be a valid
	/// index for all of them.
	/// </summary>
	private int _typeAnimal;
	/// <summary>
	/// Number of players already seated; each seated player's world z is pushed back by the current
	/// count before it is incremented.
	/// </summary>
	private float _zPosSalon;


	/// <summary>
	/// Parents all four characters under mh_parentStart but shows only indices 0 and 1, with all
	/// three father and mother variants visible. It resets the seat count. A C_PlayerAudio must sit
	/// on the same object for GetComponent to find it.
	/// </summary>
	public void StartScene () {
		mh_players[0].transform.parent = mh_parentStart.transform;
		mh_players[1].transform.parent = mh_parentStart.transform;
		mh_players[2].transform.parent = mh_parentStart.transform;
		mh_players[3].transform.parent = mh_parentStart.transform;

		mh_players[0].SetActive(true);
		mh_players[1].SetActive(true);

		mh_playerFather[0].SetActive(true);
		mh_playerFather[1].SetActive(true);
		mh_playerFather[2].SetActive(true);

		mh_playerMother[0].SetActive(true);
		mh_playerMother[1].SetActive(true);
		mh_playerMother[2].SetActive(true);
		_zPosSalon = 0;
		this.GetComponent<C_PlayerAudio> ().f_Init ();
	}

	public void StartGame (int id) {
		_typeAnimal = id;
		this.StartCoroutine ("IEWaitForStart");
	}

	/// <summary>
	/// Stopping every coroutine first keeps any unfinished move from writing to objects that are
	/// about to be hidden.
	/// </summary>
	public void DiectivPlayer () {
		this.StopAllCoroutines ();
		mh_players[0].SetActive(false);
		mh_players[1].SetActive(false);
		mh_players[2].SetActive(false);
		mh_players[3].SetActive(false);
	}

	/// <summary>
	/// After a 2.55 s wait with loop 12 playing, hides every variant and re-enables only the
	/// _typeAnimal variant of each member. Scales are reset and the four parents are then hidden.
	/// The chosen variants stay active under inactive parents, so they appear as soon as StartKassa
	/// reactivates the parents. DiectivPlayer also stops this coroutine, which is harmless because
	/// it is the last statement.
	/// </summary>
	private IEnumerator IEWaitForStart() {
		C_Audio.f_PlayLoop (12);
		yield return new WaitForSeconds (2.55f);
		C_Audio.f_StopLoop ();

		mh_playerFather[0].SetActive(false);
		mh_playerFather[1].SetActive(false);
		mh_playerFather[2].SetActive(false);

		mh_playerMother[0].SetActive(false);
		mh_playerMother[1].SetActive(false);
		mh_playerMother[2].SetActive(false);

		mh_playerSon[0].SetActive(false);
		mh_playerSon[1].SetActive(false);
		mh_playerSon[2].SetActive(false);

		mh_playerDoughter[0].SetActive(false);
		mh_playerDoughter[1].SetActive(false);
		mh_playerDoughter[2].SetActive(false);

		mh_playerFather[_typeAnimal].SetActive(true);
		mh_playerMother[_typeAnimal].SetActive(true);
		mh_playerSon[_typeAnimal].SetActive(true);
		mh_playerDoughter[_typeAnimal].SetActive(true);

	    mh_players[0].transform.localScale = new Vector3 (1, 1, 1);
		mh_players[1].transform.localScale = new Vector3 (1, 1, 1);
		mh_players[2].transform.localScale = new Vector3 (1, 1, 1);
		mh_players[3].transform.localScale = new Vector3 (1, 1, 1);
		this.DiectivPlayer ();
	}

	public void StartKassa () {
		mh_players[0].SetActive(true);
		mh_players[1].SetActive(true);
		mh_players[2].SetActive(true);
		mh_players[3].SetActive(true);
		this.StartCoroutine("IEStartKassa");
	}

	/// <summary>
	/// Stopping the named coroutine first keeps a previous copy from continuing with the newly
	/// stored index.
	/// </summary>
	public void ActivKassa (int id) {
		this.StopCoroutine("IEKassaActiv");
		_idPlayer = id;
		this.StartCoroutine("IEKassaActiv");
	}

	public void NextPlayer () {
		this.StartCoroutine ("IENextPlayer");
	}

	/// <summary>
	/// All four shrink to 0.7 and walk in together along their own curves for about 2.5 s (0.4 per
	/// second). Fixed z values 0, 0.5, 1 and 1.5 keep them layered. They then idle for about 1.25 s
	/// before member 0 is sent forward.
	/// </summary>
	private IEnumerator IEStartKassa () {
		mh_players[0].transform.localScale = new Vector3 (0.7f, 0.7f, 1);
		mh_players[1].transform.localScale = new Vector3 (0.7f, 0.7f, 1);
		mh_players[2].transform.localScale = new Vector3 (0.7f, 0.7f, 1);
		mh_players[3].transform.localScale = new Vector3 (0.7f, 0.7f, 1);
		C_Audio.f_PlayLoop (12);
		c_animationFather[_typeAnimal].Walk (false);
		c_animationMother[_typeAnimal].Walk (false);
		c_animationSon[_typeAnimal].Walk (false);
		c_animationDoughter[_typeAnimal].Walk (false);
		float _step = 0;
		while (_step < 1) {
			_step += 0.4f * Time.deltaTime;
			mh_players[0].transform.localPosition = new Vector3 (ac_startMoveKassa[0].Evaluate(_step), 0.28f, 0);
			mh_players[1].transform.localPosition = new Vector3 (ac_startMoveKassa[1].Evaluate(_step), 0.28f, 0.5f);
			mh_players[2].transform.localPosition = new Vector3 (ac_startMoveKassa[2].Evaluate(_step), 0.28f, 1);
			mh_players[3].transform.localPosition = new Vector3 (ac_startMoveKassa[3].Evaluate(_step), 0.28f, 1.5f);
			yield return null;
		}
		C_Audio.f_StopLoop ();
		c_animationFather[_typeAnimal].Idle (false);
		c_animationMother[_typeAnimal].Idle (false);
		c_animationSon[_typeAnimal].Idle (false);
		c_animationDoughter[_typeAnimal].Idle (false);
		_step = 0;
		while (_step < 1) {
			_step += 0.8f * Time.deltaTime;
			yield return null;
		}
		this.ActivKassa (0);
	}

	private IEnumerator IEKassaActiv () {
		C_Audio.f_PlayLoop (12);
		this.WalkPlayer (true);
		// Replaces the first key of the serialized _xPosStart curve with the player's current x,
		// so every player's move starts where it stands; the curve needs at least one key.
		Keyframe _xPos = new Keyframe (0, mh_players[_idPlayer].transform.localPosition.x);
		_xPosStart.MoveKey (0, _xPos);
		float _step = 0;
		while (_step < 1) {
			_step += 0.5f * Time.deltaTime;
			mh_players[_idPlayer].transform.localScale = new Vector3 (_xScaleStart.Evaluate(_step), _xScaleStart.Evaluate(_step), 1);
			// z is carried over unchanged so the layering set in IEStartKassa is kept.
			mh_players[_idPlayer].transform.localPosition = new Vector3 (_xPosStart.Evaluate(_step),_yPosStart.Evaluate(_step), mh_players[_idPlayer].transform.localPosition.z);
			yield return null;
		}
		C_Audio.f_StopLoop ();
		this.IdlePlyer ();
	}

	private IEnumerator IENextPlayer () {
		this.WalkPlayer (true);
		C_Audio.f_PlayLoop (12);
		float _step = 0;

		while (_step < 1) {
			_step += 0.5f * Time.deltaTime;
			// Moves one unit per second along the character's own negative x for the 2 s the step
			// takes, about two units in all.
			mh_players[_idPlayer].transform.Translate (-Time.deltaTime, 0, 0);
			yield return null;
		}
		C_Audio.f_StopLoop ();
		mh_players[_idPlayer].SetActive (false);
		// Index 3 is the last member, so after it no further ActivKassa is started and the queue
		// ends.
		if (_idPlayer < 3) {
			this.ActivKassa (_idPlayer + 1);
		} 
	}

	/// <summary>
	/// Resets scale to 1 but does not stop earlier coroutines, so it should follow the previous
	/// member's finished move.
	/// </summary>
	public void ActivTamogny (int id) {
		mh_players[id].transform.localScale = new Vector3 (1, 1, 1);
		_idPlayer = id;
		this.StartCoroutine("IETamognyActiv");
	}

	private IEnumerator IETamognyActiv () {
		C_Audio.f_PlayLoop (12);
		mh_players[_idPlayer].SetActive(true);
		this.Walk ();
		float _step = 0;
		while (_step < 1) {
			// At 0.2 per second this walk lasts about 5 s, with y and z pinned to 0.
			_step += 0.2f * Time.deltaTime;
			mh_players[_idPlayer].transform.localPosition = new Vector3 (_xPosStartTamogny.Evaluate(_step),0,0);
			yield return null;
		}
		C_Audio.f_StopLoop ();
		this.IdlePlyer ();
	}

	public void ActivScaner () {
		this.StartCoroutine ("IEActivScaner");
	}

	private IEnumerator IEActivScaner () {
		C_Audio.f_PlayLoop (12);
		this.WalkPlayer (true);
		float _step = 0;
		while (_step < 1) {
			_step += 0.5f * Time.deltaTime;
			mh_players[_idPlayer].transform.localScale = new Vector3 (_scaleTamogny.Evaluate(_step), _scaleTamogny.Evaluate(_step),1);
			// Indices 0 and 1 follow the adult y curve and 2 and 3 the child curve; z is forced to
			// -2 in both cases.
			if (_idPlayer < 2) {
				mh_players[_idPlayer].transform.localPosition = new Vector3 (mh_players[_idPlayer].transform.localPosition.x, _yPosTamogny_0.Evaluate (_step), -2);
			} else {
				mh_players[_idPlayer].transform.localPosition = new Vector3 (mh_players[_idPlayer].transform.localPosition.x, _yPosTamognyChild_0.Evaluate (_step), -2);
			}
			yield return null;
		}
		C_Audio.f_StopLoop ();
		this.IdlePlyer ();
	}

	public void DiectivTamogny () {
		this.StartCoroutine ("IETamognyDone");
	}

	private IEnumerator IETamognyDone () {
		this.WalkPlayer (true);
		C_Audio.f_PlayLoop (12);
		float _step = 0;
		while (_step < 1) {
			_step += 0.5f * Time.deltaTime;
			mh_players[_idPlayer].transform.localScale = new Vector3 (_scaleTamognyDone.Evaluate(_step), _scaleTamognyDone.Evaluate(_step),1);
			if (_idPlayer < 2) {
				mh_players[_idPlayer].transform.localPosition = new Vector3 (mh_players[_idPlayer].transform.localPosition.x, _yPosTamogny_1.Evaluate (_step), -2);
			} else {
				mh_players[_idPlayer].transform.localPosition = new Vector3 (mh_players[_idPlayer].transform.localPosition.x, _yPosTamognyChild_1.Evaluate (_step), -2);
			}
			yield return null;
		}
		// Second phase slides the player horizontally, keeping the y reached above, and then hides
		// it.
		_step = 0;
		while (_step < 1) {
			_step += 0.5f * Time.deltaTime;
			mh_players[_idPlayer].transform.localPosition = new Vector3 (_xPosDoneTamogny.Evaluate(_step), mh_players[_idPlayer].transform.localPosition.y, -2);
			yield return null;
		}
		C_Audio.f_StopLoop ();
		mh_players[_idPlayer].SetActive (false);
	}

	public void ActivAircraftClieaning (int id) {
		_idPlayer = id;
		mh_players[id].SetActive (true);
		this.StartCoroutine ("IEAircraftClieaning");
	}

	/// <summary>
	/// The new curve eases from world x 0 to xPos with zero tangents. For xPos 2 the player is at x
	/// 1 halfway through. It acts on the _idPlayer set by the last ActivAircraftClieaning.
	/// </summary>
	public void MovePlayerArmchair (float xPos) {
		_xPos.value = xPos;
		ac_xMove = new AnimationCurve (new Keyframe (0, 0), _xPos);
		this.StartCoroutine ("IEMovePlayerArmchair");
	}

	private IEnumerator IEAircraftClieaning () {
		C_Audio.f_PlayLoop (12);
		this.Walk ();
		float _step = 0;
		while (_step < 1) {
			_step += 0.5f * Time.deltaTime;
			// Local x stays 0 while y, z and scale follow the start curves for about 2 s.
			mh_players[_idPlayer].transform.localPosition = new Vector3 (0, ac_startMove.Evaluate(_step), ac_startZ.Evaluate(_step));
			mh_players[_idPlayer].transform.localScale = new Vector3 (ac_startScale.Evaluate(_step), ac_startScale.Evaluate(_step), 1);
			yield return null;
		}
		// Subtracting the seat count in world z puts the first seated player at offset 0, the
		// second at 1 and the third at 2.
		mh_players[_idPlayer].transform.position = new Vector3(
			mh_players[_idPlayer].transform.position.x,
			mh_players[_idPlayer].transform.position.y,
			mh_players[_idPlayer].transform.position.z - _zPosSalon);
		_zPosSalon++;
		C_Audio.f_StopLoop ();
		this.IdlePlyer ();
	}

	private IEnumerator IEMovePlayerArmchair () {
		C_Audio.f_PlayLoop (12);
		this.WalkPlayer (true);
		float _step = 0;
		while (_step < 1) {
			_step += 0.5f * Time.deltaTime;
			mh_players[_idPlayer].transform.position = new Vector3 (ac_xMove.Evaluate(_step), mh_players[_idPlayer].transform.position.y, mh_players[_idPlayer].transform.position.z);
			yield return null;
		}
		// The drop curve's first key is moved to the current world y so the sit-down starts from
		// where the walk ended.
		Keyframe _yPos = new Keyframe (0, mh_players[_idPlayer].transform.position.y);
		ac_doneAirkraftY.MoveKey (0, _yPos);
		_step = 0;
		C_Audio.f_StopLoop ();
		// Invoke runs apart from this coroutine, so the one-shot fires 0.377 s later while the
		// loop below is still moving the player.
		this.Invoke ("Siund_Sidayn", 0.377f);
		while (_step < 1) {
			_step += 1F * Time.deltaTime;
			mh_players[_idPlayer].transform.position = new Vector3 (mh_players[_idPlayer].transform.position.x, ac_doneAirkraftY.Evaluate(_step), mh_players[_idPlayer].transform.position.z);
			mh_players[_idPlayer].transform.localScale = new Vector3 (ac_doneAirkraftScale.Evaluate(_step), ac_doneAirkraftScale.Evaluate(_step), 1);
			yield return null;
		}
		this.IdlePlyer ();
		// Once seated, this member's _isPlaySound is set to false.
		this.f_OffSaundIddle (_idPlayer, false);
	}

	void Siund_Sidayn () {
		C_Audio.f_PlayOneShot (64);
	}

	public void BagageOn (int id) {
		_idPlayer = id;
		mh_players[_idPlayer].SetActive (true);
		// Baggage stage draws the player at 1.2 scale; the move itself lasts about 4 s at 0.25 per
		// second.
		mh_players[_idPlayer].transform.localScale = new Vector3 (1.2f, 1.2f, 1);
		this.StartCoroutine ("IEBagageOn");
	}

	public void BagageOff () {
		this.StartCoroutine ("IEBagageOff");
	}

	private IEnumerator IEBagageOn () {
		C_Audio.f_PlayLoop (12);
		this.Walk ();
		float _step = 0;
		while (_step < 1) {
			_step += 0.25f * Time.deltaTime;
			mh_players[_idPlayer].transform.localPosition = new Vector3 (ac_bagageOn.Evaluate(_step), 0.07f, 0);
			yield return null;
		}

		C_Audio.f_StopLoop ();
		this.IdlePlyer ();
	}

	private IEnumerator IEBagageOff () {
		// Starts loop 72 instead of 12 for this move.
		C_Audio.f_PlayLoop (72);
		this.WalkPlayer (true);
		float _step = 0;
		while (_step < 1) {
			_step += 0.25f * Time.deltaTime;
			mh_players[_idPlayer].transform.localPosition = new Vector3 (ac_bagageOff.Evaluate(_step), 0.07f, 0);
			yield return null;
		}
	}

	/// <summary>
	/// Places the whole family for the taxi stage at fixed spots and half scale. Adults go at z 2.6
	/// and children at z 2.4. All four are set to idle before the individual TaxiActivPlayer moves.
	/// </summary>
	public void TaxiActiv () {
		mh_players[0].SetActive (true);
		mh_players[1].SetActive (true);
		mh_players[2].SetActive (true);
		mh_players[3].SetActive (true);

		c_animationFather[_typeAnimal].Idle (false);
		c_animationMother[_typeAnimal].Idle (false);
		c_animationSon[_typeAnimal].Idle (false);
		c_animationDoughter[_typeAnimal].Idle (false);
		
		mh_players[0].transform.localPosition = new Vector3 (-0.2f, 0.07f, 2.6f);
		mh_players[1].transform.localPosition = new Vector3 (0.2f, 0.07f, 2.6f);
		mh_players[2].transform.localPosition = new Vector3 (-0.06f, 0.02f, 2.4f);
		mh_players[3].transform.localPosition = new Vector3 (0.07f, 0.02f, 2.4f);

		mh_players[0].transform.localScale = new Vector3 (0.5f, 0.5f, 1f);
		mh_players[1].transform.localScale = new Vector3 (0.5f, 0.5f, 1f);
		mh_players[2].transform.localScale = new Vector3 (0.5f, 0.5f, 1f);
		mh_players[3].transform.localScale = new Vector3 (0.5f, 0.5f, 1f);
	}

	public void TaxiActivPlayer (int id) {
		_idPlayer = id;
		this.StartCoroutine ("IETaxiActivPlayer");
	}

	public void TaxiGo (int id) {
		_idPlayer = id;
		this.StartCoroutine ("IETaxiGo");
	}

	private IEnumerator IETaxiActivPlayer () {
		C_Audio.f_PlayLoop (12);
		// Passing false leaves the animal sound running while this member walks.
		this.WalkPlayer (false);
		float _step = 0;
		while (_step < 1) {
			_step += 0.5f * Time.deltaTime;
			mh_players[_idPlayer].transform.localScale = new Vector3 (ac_taxiScaller.Evaluate (_step), ac_taxiScaller.Evaluate (_step), 1);
			mh_players[_idPlayer].transform.localPosition = new Vector3 (ac_taxiXPosActiv[_idPlayer].Evaluate(_step), mh_players[_idPlayer].transform.localPosition.y, ac_taxiZPos[_idPlayer].Evaluate(_step));
			yield return null;
		}
		// Second phase changes x and y through per-index curves and keeps the z reached in the
		// first phase.
		_step = 0;
		while (_step < 1) {
			_step += 0.5f * Time.deltaTime;
			mh_players[_idPlayer].transform.localPosition = new Vector3 (ac_taxiXPos[_idPlayer].Evaluate(_step), ac_taxiYPos[_idPlayer].Evaluate(_step), mh_players[_idPlayer].transform.localPosition.z);
			yield return null;
		}
		C_Audio.f_StopLoop ();
		// Every member's _isPlaySound is cleared, not just the one that moved.
		this.f_OffSaundIddle (0, false);
		this.f_OffSaundIddle (1, false);
		this.f_OffSaundIddle (2, false);
		this.f_OffSaundIddle (3, false);
		this.IdlePlyer ();
	}

	private IEnumerator IETaxiGo () {
		bool _activSaund = false;
		C_Audio.f_PlayLoop (12);
		this.WalkPlayer (true);
		float _step = 0;
		while (_step < 1) {
			_step += 0.5f * Time.deltaTime;
			// The flag makes sound 75 play once, when the step passes 0.5, about one second in,
			// instead of on every later frame.
			if (_step > 0.5f && !_activSaund) {
				C_Audio.f_PlayOneShot (75);
				_activSaund = true;
			}
			mh_players[_idPlayer].transform.localPosition = new Vector3 (ac_taxiGoXPos[_idPlayer].Evaluate(_step), ac_taxiGoYPos[_idPlayer].Evaluate(_step), ac_taxiGoZPos[_idPlayer].Evaluate(_step));
			mh_players[_idPlayer].transform.localScale = new Vector3 (ac_taxiGoScale.Evaluate(_step), ac_taxiGoScale.Evaluate(_step), 1);
			yield return null;
		}
		C_Audio.f_PlayOneShot (76);
		// Assigning parent keeps the world position, so the player stays where the curves left it
		// but now follows mh_parentTaxi.
		mh_players[_idPlayer].transform.parent = mh_parentTaxi.transform;
		C_Audio.f_StopLoop ();
		this.IdlePlyer ();
		C_Audio.f_StopPlayAnimal ();
	}

	// ОСНОВНЫЕ ДВИЖЕНИЯ
	void WalkPlayer (bool _activSaund) {
		// Only when the flag is true is the animal sound stopped before the walk animation starts;
		// an index outside 0 to 3 leaves the animation unchanged.
		if (_activSaund) {
			C_Audio.f_StopPlayAnimal ();
		}
		switch (_idPlayer) {
		case 0:
			c_animationFather[_typeAnimal].WalkAnimation (false);
			break;
		case 1:
			c_animationMother[_typeAnimal].WalkAnimation (false);
			break;
		case 2:
			c_animationSon[_typeAnimal].WalkAnimation (false);
			break;
		case 3:
			c_animationDoughter[_typeAnimal].WalkAnimation (false);
			break;
		
		}
	}

	/// <summary>
	/// Same index-to-member mapping as WalkPlayer, calling Idle with true on the current member's
	/// chosen variant.
	/// </summary>
	void IdlePlyer () {
		switch (_idPlayer) {
		case 0:
			c_animationFather[_typeAnimal].Idle (true);
			break;
		case 1:
			c_animationMother[_typeAnimal].Idle (true);
			break;
		case 2:
			c_animationSon[_typeAnimal].Idle (true);
			break;
		case 3:
			c_animationDoughter[_typeAnimal].Idle (true);
			break;
		
		}
	}

	/// <summary>
	/// Unlike WalkPlayer, this always stops the animal sound and calls Walk rather than
	/// WalkAnimation.
	/// </summary>
	void Walk () {
		C_Audio.f_StopPlayAnimal ();
		switch (_idPlayer) {
		case 0:
			c_animationFather[_typeAnimal].Walk (false);
			break;
		case 1:
			c_animationMother[_typeAnimal].Walk (false);
			break;
		case 2:
			c_animationSon[_typeAnimal].Walk (false);
			break;
		case 3:
			c_animationDoughter[_typeAnimal].Walk (false);
			break;
		}
	}

	/// <summary>
	/// Forwards ResetTrigger to the current member's chosen variant using the same mapping.
	/// </summary>
	void ResetTrigger () {
		switch (_idPlayer) {
		case 0:
			c_animationFather[_typeAnimal].ResetTrigger ();
			break;
		case 1:
			c_animationMother[_typeAnimal].ResetTrigger ();
			break;
		case 2:
			c_animationSon[_typeAnimal].ResetTrigger ();
			break;
		case 3:
			c_animationDoughter[_typeAnimal].ResetTrigger ();
			break;
		}
	}

	/// <summary>
	/// Takes its own index instead of _idPlayer, so any member can be targeted. It stops the animal
	/// sound before setting that member's _isPlaySound.
	/// </summary>
	public void f_OffSaundIddle (int _id, bool _activS){
		C_Audio.f_StopPlayAnimal ();
		switch (_id) {
		case 0:
			c_animationFather[_typeAnimal]._isPlaySound = _activS;
			break;
		case 1:
			c_animationMother[_typeAnimal]._isPlaySound = _activS;
			break;
		case 2:
			c_animationSon[_typeAnimal]._isPlaySound = _activS;
			break;
		case 3:
			c_animationDoughter[_typeAnimal]._isPlaySound = _activS;
			break;
		}
	}
}
