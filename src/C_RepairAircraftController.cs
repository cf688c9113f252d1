/*
 * Runs one repair round. StartGame hides the aircraft and the tools and resets the work counter;
 * ActivGame resets the border, icons and three cracks, then IEActivGame waits, opens one random
 * aircraft card, resets the tool icons and slides the chooser in. SelectionAircraft places the
 * sprite, the fuel point and the tank for the chosen aircraft, slides the chooser out and grows
 * the aircraft. SelectionInstrument starts the chosen tool, and each tool calls DoneWorkInstrument
 * when it finishes. The fourth completion runs IEDoneWork, which ends the level.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class C_RepairAircraftController : MonoBehaviour
{
    [SerializeField] private C_GameMananger                 c_gameMananger;
    [SerializeField] private C_SelectionAircraft[]          c_selectionAircraft;
    [SerializeField] private C_Instrument[]                 c_instrument;
    [SerializeField] private C_ScanerInstrument             c_scanerInstrument;
    [SerializeField] private C_WeldingInstrument            c_weldingInstrument;
    [SerializeField] private C_PumpInstrument               c_pumpInstrument;
    [SerializeField] private C_FouelInstrument              c_fouelInstrument;
    [SerializeField] private C_BorderAuto                   c_borderAuto;
    [SerializeField] private C_Crack[]                      c_crack;
    [SerializeField] private C_IconMoved                    c_iconMoved;
    [SerializeField] private C_Particle                     c_particle;
    [Space]
    [SerializeField] private GameObject[]                   mh_instrument;
    [SerializeField] private GameObject                     mh_aircraft;
    [SerializeField] private GameObject[]                   mh_crack;
    [SerializeField] private Transform                      mh_choeseAircraft;
    [SerializeField] private Transform                      mh_triggerFuel;
    [SerializeField] private SpriteRenderer                 mh_aircraftSpriteRenderer;
    [SerializeField] private Sprite[]                       ms_aircraftSprite;

    [SerializeField]
    private AnimationCurve                                  _choeseAircraftCurve;
    [SerializeField]
    private AnimationCurve                                  ac_aircraftScale;
    /// <summary>
    /// Each tool reports back through DoneWorkInstrument with its own id.
    /// </summary>
    private int                                             _idInstrument;
    /// <summary>
    /// Counts finished tools in this round; StartGame resets it.
    /// </summary>
    private int                                             _idWork;
    public GameObject                                       mh_bakTransform;
    /// <summary>
    /// Gets ids 0 to 3 each time IEActivGame passes its wait and is never cleared. After repeat
    /// runs it holds each id several times, and every id stays equally likely.
    /// </summary>
    private List<int>                                       l_aircraftId        = new List<int>();
    /// <summary>
    /// triggerPos, bakPos and ms_aircraftSprite are indexed by aircraft id, so each needs an entry
    /// for every card that can call SelectionAircraft.
    /// </summary>
    public Vector3[]                                        triggerPos;
    public Vector3[]                                        bakPos;
    public int                                              idAircraftUsed;
    public int                                              idAircraft;

    public void StartGame()
    {
        mh_choeseAircraft.localPosition = new Vector3(0f, 3f, -7f);
        mh_aircraft.transform.localScale = new Vector3(0f, 0f, 1f);
        mh_aircraft.SetActive(false);
        _idWork = 0;
        mh_instrument[0].SetActive(false);
        mh_instrument[1].SetActive(false);
        mh_instrument[2].SetActive(false);
        mh_instrument[3].SetActive(false);
    }

    public void ActivGame()
    {
        c_borderAuto.StartGame();
        c_iconMoved.StartGame();
        mh_crack[0].SetActive(true);
        mh_crack[1].SetActive(true);
        mh_crack[2].SetActive(true);
        c_crack[0].StartGame();
        c_crack[1].StartGame();
        c_crack[2].StartGame();

        StartCoroutine("IEActivGame");
    }

    private IEnumerator IEActivGame()
    {
        // Waits 2 seconds: the count starts at 1 and drops by 0.5 per second.
        float _step             = 1f;
        while(_step > 0f)
        {
            _step               -= 0.5f * Time.deltaTime;
            yield return null;
        }

        l_aircraftId.Add(0);
        l_aircraftId.Add(1);
        l_aircraftId.Add(2);
        l_aircraftId.Add(3);
        // Random.Range with int arguments excludes the upper bound, so the index falls between 0
        // and Count-1.
        int _idOpenAircraft     = l_aircraftId[Random.Range(0, l_aircraftId.Count)];

        c_selectionAircraft[0].StartGame(false);
        c_selectionAircraft[1].StartGame(false);
        c_selectionAircraft[2].StartGame(false);
        c_selectionAircraft[3].StartGame(false);
        // Runs after the reset loop, so only card _idOpenAircraft ends up with the true flag.
        c_selectionAircraft[_idOpenAircraft].StartGame(true);

        c_instrument[0].StartGame();
        c_instrument[1].StartGame();
        c_instrument[2].StartGame();
        c_instrument[3].StartGame();

        // The panel sound plays 0.21 s into the 1-second chooser slide that starts next.
        Invoke("f_PanelMove", 0.21f);

        _step = 0f;
        while (_step < 1f)
        {
            _step += 1f * Time.deltaTime;
            mh_choeseAircraft.localPosition = new Vector3(0f, _choeseAircraftCurve.Evaluate(_step), -7f);
            yield return null;
        }
    }

    private void f_PanelMove()
    {
        C_Audio.f_PlayOneShot(21);
    }

    private void f_AirBusShowing()
    {
        C_Audio.f_PlayOneShot(37);
    }

    public void SelectionAircraft(int id)
    {
        // Stops IEActivGame if it is still waiting or sliding the chooser in, so two coroutines
        // cannot move mh_choeseAircraft at once.
        StopCoroutine("IEActivGame");

        idAircraftUsed = id;
        mh_aircraft.SetActive(true);
        mh_aircraftSpriteRenderer.sprite = ms_aircraftSprite[id];
        mh_triggerFuel.localPosition = triggerPos[id];
        mh_bakTransform.SetActive(true);
        mh_bakTransform.transform.localPosition = bakPos[id];

        StartCoroutine("IESelectionAircraft");
    }

    /// <summary>
    /// Plays the chooser curve backwards over 1 s to slide the panel out, then grows the aircraft
    /// along ac_aircraftScale over 1 s. Only then are the tool icons shown, so no tool can be
    /// chosen before the aircraft is in place.
    /// </summary>
    private IEnumerator IESelectionAircraft()
    {
        float _step = 1f;
        while(_step > 0f)
        {
            _step -= 1f * Time.deltaTime;
            mh_choeseAircraft.localPosition = new Vector3(0f, _choeseAircraftCurve.Evaluate(_step), -7f);
            yield return null;
        }
        Invoke("f_AirBusShowing", 0.233f);
        _step = 0f;
        while (_step < 1f)
        {
            _step += 1f * Time.deltaTime;
            mh_aircraft.transform.localScale = new Vector3(ac_aircraftScale.Evaluate(_step), ac_aircraftScale.Evaluate(_step), 1f);
            yield return null;
        }
        c_iconMoved.ActivIcons();
    }
    

    public void SelectionInstrument(int id)
    {
        _idInstrument = id;
        // The icons stay hidden while a tool is in use. An id outside 0 to 3 hides them and starts
        // nothing.
        c_iconMoved.DiectivIcons();
        switch (_idInstrument)
        {
            case 0:
                mh_instrument[0].SetActive(true);
                c_scanerInstrument.StartGame(idAircraftUsed);
                break;

            case 1:
                mh_instrument[1].SetActive(true);
                c_weldingInstrument.StartGame();
                break;

            case 2:
                mh_instrument[2].SetActive(true);
                c_pumpInstrument.StartGame();
                break;

            case 3:
                mh_instrument[3].SetActive(true);
                c_fouelInstrument.StartGame();
                break;

        }
    }

    /// <summary>
    /// id is the finished tool's index in c_instrument. The first three completions show the icons
    /// and mark the tool done; the fourth does the same and also starts IEDoneWork. For example,
    /// the pump reporting third gives _idWork 3 and takes the first branch. Calls after the fourth
    /// change nothing but the counter.
    /// </summary>
    public void DoneWorkInstrument(int id)
    {
        _idWork++;
        if (_idWork < 4)
        {
            c_iconMoved.ActivIcons();
            c_instrument[id].UsedInstrument();
        }
        if(_idWork == 4)
        {
            c_iconMoved.ActivIcons();
            c_instrument[id].UsedInstrument();
            StartCoroutine("IEDoneWork");
        }
    }

    public void AnLockAircraft(int id)
    {
        c_selectionAircraft[id].OpenAircraft();
    }

    /// <summary>
    /// Waits 2 seconds, then hides the icons and plays the level-end particles and sound before
    /// passing on to the game manager.
    /// </summary>
    private IEnumerator IEDoneWork()
    {
        float _step             = 1f;
        while (_step > 0f)
        {
            _step                   -= 0.5f * Time.deltaTime;
            yield return null;
        }
        c_iconMoved.DiectivIcons();
        c_particle.DoneLevel();
        C_Audio.f_PlayOneShot(C_Audio.ef_lets_do_it_again);
        c_gameMananger.NextLevel(4);
    }

    public void DiectivGame()
    {
        // Stops only this component's coroutines; calls queued with Invoke still run.
        StopAllCoroutines();
    }
}
