/*
 * Runs the baggage rounds. A tape animation brings three C_BagageDone bags and a speech bubble
 * asks for one of them at random. A click on the requested bag calls SelectionBagage, which sends
 * all three bags away and either starts the next round or, after the fourth, ends the level.
 * ActivGame starts each round through IEActivGame. _count carries the round number between rounds
 * and StartGame clears it. The coroutines share _step and _index, and DiectivGame stops whichever
 * one is running.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class C_BagageController : MonoBehaviour
{
	[SerializeField]
	private C_GameMananger c_gameMananger;
	[SerializeField]
	private C_Player c_player;
	[SerializeField]
	private C_BagageDone[] c_bagageDone;
	[SerializeField]
	private C_Particle c_particle;
	[SerializeField]
	private GameObject mh_speech;
	[SerializeField]
	private SpriteRenderer mh_tapeSpriteRenderer;
	[SerializeField]
	private SpriteRenderer mh_speechBagage;
	[SerializeField]
	private SpriteRenderer mh_speechFonBagage;
	[SerializeField]
	private Sprite[] ms_tapeSprite;
	[SerializeField]
	private Sprite[] ms_speechBagage;
	[SerializeField]
	private Sprite[] ms_speechFonBagage;
	[SerializeField]
	private AnimationCurve ac_speechScale;

	/// <summary>
	/// Pools of the shape and colour indices 0 to 2. ActivBagage fills both pools and empties them
	/// again while dealing, so they hold nothing between rounds.
	/// </summary>
	private List<int> l_bagage = new List<int>();
	private List<int> l_color = new List<int>();
	/// <summary>
	/// _step times whichever coroutine phase is running. _index is the fractional tape frame,
	/// advanced at 6 frames per second and carried across phases.
	/// </summary>
	private float _step;
    private float _index;
	private int _count;
	/// <summary>
	/// Set while IESelectionBagage runs, so repeated clicks on the chosen bag start it only once.
	/// </summary>
	private bool _work;

	public void StartGame()
	{
        _count = 0;
	}
	/// <summary>
	/// Puts the three bags back at their start point, hides the bubble and starts the tape. It runs
	/// for every round, including from IESelectionBagage.
	/// </summary>
	public void ActivGame()
	{
		c_bagageDone[0].StartGame();
		c_bagageDone[1].StartGame();
		c_bagageDone[2].StartGame();

		mh_speech.SetActive(false);
		_work = false;
		StartCoroutine("IEActivGame");
	}

	IEnumerator IEActivGame()
	{
		_step = 1f;
		_index = 0;
		C_Audio.f_SetLoopVolume(40, 0.5f);
		C_Audio.f_PlayLoopVolume();
		// _step goes from 1 to 5 at 1 per second, so the empty tape runs about 4 s. Over that time
		// _index cycles 0, 1, 2 every half second.
		while (_step < 5)
		{
			_step += 1f * Time.deltaTime;
            _index += 6 * Time.deltaTime;
            // Checking ">= 3" keeps (int)_index at 0, 1 or 2, so ms_tapeSprite needs at least 3
            // sprites.
            if (_index >= 3)
            {
                _index = 0;
            }
            mh_tapeSpriteRenderer.sprite = ms_tapeSprite[(int)_index];
            yield return null;
		}
		C_Audio.f_StopLoopVolume();
        // Passes the number of finished rounds to the player before the bags are dealt.
        c_player.BagageOn(_count);
		ActivBagage();
		_step = 1f;
		C_Audio.f_SetLoopVolume(40, 0.5f);
		C_Audio.f_PlayLoopVolume();
		while (_step < 5)
		{
			// At rate 1.3 this phase takes about 3.1 s (4 / 1.3).
			_step += 1.3f * Time.deltaTime;
            _index += 6 * Time.deltaTime;
            if (_index >= 3)
            {
                _index = 0;
            }
            mh_tapeSpriteRenderer.sprite = ms_tapeSprite[(int)_index];
            yield return null;
		}
		C_Audio.f_StopLoopVolume();

		_step = 0;
		mh_speech.SetActive(true);
		// The int overload of Random.Range excludes its maximum, so _requested is any valid index
		// of c_bagageDone.
		int _requested = Random.Range(0, c_bagageDone.Length);
		// The bubble copies the requested bag's shape and colour from the fields that bag got in
		// ActivBagage.
		mh_speechBagage.sprite = ms_speechBagage[c_bagageDone[_requested]._idBagage];
		mh_speechFonBagage.sprite = ms_speechFonBagage[c_bagageDone[_requested]._idBagage];
		mh_speechFonBagage.color = c_bagageDone[_requested]._color[c_bagageDone[_requested]._idColor];

        // The sound plays 0.233 s into the one-second scale-in.
        Invoke("f_SoundShowIconChemodan", 0.233f);

        while (_step < 1f)
        {
            _step += 1f * Time.deltaTime;
            mh_speech.transform.localScale = new Vector3(ac_speechScale.Evaluate(_step), ac_speechScale.Evaluate(_step), 1);
            yield return null;
        }
        // Until this point, a click on the requested bag that has already arrived plays the same
        // refusal sound as any other bag.
        c_bagageDone[_requested]._used = true;
	}

    void f_SoundShowIconChemodan()
    {
        C_Audio.f_PlayOneShot(19);
    }

	/// <summary>
	/// Gives each of the three bags a distinct shape and a distinct colour, because every pick is
	/// removed from its pool. For example, with [0,1,2], picking 1 leaves [0,2], and the next
	/// Random.Range(0,2) chooses between those two.
	/// </summary>
	void ActivBagage()
	{
		for (int i = 0; i < 3; i++)
		{
				l_bagage.Add(i);
				l_color.Add(i);
		}
		for (int i = 0; i < 3; i++)
		{
			int _pickBagage = Random.Range(0, l_bagage.Count);
			int _pickColor = Random.Range(0, l_color.Count);
			c_bagageDone[i].ActivGame(l_color[_pickColor], l_bagage[_pickBagage]);
			l_bagage.RemoveAt(_pickBagage);
			l_color.RemoveAt(_pickColor);
		}
	}

	/// <summary>
	/// Shrinks the bubble over 1 s, sends the bags away, runs the tape about 3.1 s, then counts the
	/// round.
	/// </summary>
	IEnumerator IESelectionBagage()
	{
		_step = 1;
		while (_step > 0)
		{
			_step -= 1f * Time.deltaTime;
			mh_speech.transform.localScale = new Vector3(ac_speechScale.Evaluate(_step), ac_speechScale.Evaluate(_step), 1);
			yield return null;
		}
        c_bagageDone[0].DieactivBagage();
		c_bagageDone[1].DieactivBagage();
		c_bagageDone[2].DieactivBagage();
		_step = 1f;
		C_Audio.f_SetLoopVolume(40, 0.5f);
		C_Audio.f_PlayLoopVolume();
		while (_step < 5)
		{
			_step += 1.3f * Time.deltaTime;
            _index += 6 * Time.deltaTime;
            if (_index >= 3)
            {
                _index = 0;
            }
            mh_tapeSpriteRenderer.sprite = ms_tapeSprite[(int)_index];
            yield return null;
		}
		C_Audio.f_StopLoopVolume();
		_count++;
		// Rounds one to three start another round; when _count reaches 4 the level ends through
		// NextLevel(8).
		if (_count < 4)
		{
            C_Audio.f_StopLoop();
            ActivGame();
		}
		else
		{
            C_Audio.f_StopLoop();
            C_Audio.f_StopLoopVolume();
            C_Audio.f_PlayOneShot(C_Audio.ef_lets_do_it_again);
            c_particle.DoneLevel();
            c_gameMananger.NextLevel(8);
        }
        // Both branches reach this line, and clearing _work lets the next round's click through.
        c_player.BagageOff();
        _work = false;
	}

	public void SelectionBagage()
	{
		if (!_work)
		{
			_work = true;
			StartCoroutine("IESelectionBagage");
		}
	}

	public void DiectivGame()
	{
		StopAllCoroutines();
	}
}
