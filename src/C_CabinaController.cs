/*
 * Runs the cabin stage in order. ActivGame resets the borders, tool buttons, tumbler, lever and
 * the three selection panels, unlocks only the first button and, after a one-second pause, slides
 * the panels in. A button click calls ActivInstrument, which shows and starts that tool while the
 * panels slide out. NextInstrument marks the current button used, unlocks the next and slides the
 * panels back in. DoneWorkInstrument slides the panels in, waits, slides them out and then moves
 * the tumbler in. DiectivTumbler moves the tumbler back and enables the lever, and DoneWorkCabina
 * calls NextLevel with 7.
 */
using System.Collections;
using UnityEngine;

public class C_CabinaController : MonoBehaviour
{
    [SerializeField] C_GameMananger c_gameMananger;
    [SerializeField] C_BorderAuto[] c_borderAuto;
    [SerializeField] C_InstrumentCabina[] c_instrumentCabina;
    [SerializeField] C_RegInstrumentCabina c_regInstrument;
    [SerializeField] C_BoltInstrument c_boltInstrument;
    [SerializeField] C_Screwdriver c_screwdriver;
    [SerializeField] C_TumblerController c_tumblerController;
    [SerializeField] C_Ruchag c_ruchag;
    [SerializeField] C_Road c_road;

    [SerializeField] GameObject[] mh_instrument;
    [SerializeField] Transform[] mh_instrumentSelection;
    [SerializeField] Transform mh_tumblerTransform;
    [SerializeField] AnimationCurve[] ac_moveSelection;
    [SerializeField] AnimationCurve ac_tumblerMuved;


    /// <summary>
    /// Progress from 0 to 1 of the current animation; each coroutine resets it when it starts.
    /// </summary>
    float _step;
    /// <summary>
    /// Index of the active tool. ActivInstrument sets it, and NextInstrument and DoneWorkInstrument
    /// use it to pick the button.
    /// </summary>
    int _idInstrument;


    public void StartGame()
    {

    }

    public void ActivGame()
    {
        c_borderAuto[0].StartGame();
        c_borderAuto[1].StartGame();

        mh_instrumentSelection[0].localPosition = new Vector3(-2.5f, 0.71f, 0);
        mh_instrumentSelection[1].localPosition = new Vector3(-2.5f, 0.32f, 0);
        mh_instrumentSelection[2].localPosition = new Vector3(-2.5f, -0.08f, 0);

        mh_tumblerTransform.localPosition = new Vector3(0, 2, -6);

        mh_instrument[0].SetActive(false);
        mh_instrument[1].SetActive(false);
        mh_instrument[2].SetActive(false);

        c_tumblerController.StartGame();
        c_ruchag.StartGame();

        c_instrumentCabina[0].StartGame();
        c_instrumentCabina[1].StartGame();
        c_instrumentCabina[2].StartGame();
        // Only the first button is unlocked here; NextInstrument unlocks the later ones one at a
        // time.
        c_instrumentCabina[0].Activ();

        StartCoroutine("IEActivGame");
    }

    public void ActivInstrument(int id)
    {
        _idInstrument = id;
        StartCoroutine("IEActivInstrument");
    }

    public void NextInstrument()
    {
        c_instrumentCabina[_idInstrument].UsedInstrument();
        // Needs a button at _idInstrument + 1; ActivGame sets up buttons 0 to 2.
        c_instrumentCabina[_idInstrument + 1].Activ();
        StartCoroutine("IENextInstrument");
    }

    public void DoneWorkInstrument()
    {
        c_instrumentCabina[_idInstrument].UsedInstrument();
        StartCoroutine("IEDoneWorkInstrument");
    }

    public void DiectivTumbler()
    {
        StartCoroutine("IEDiectivTumbler");
    }

    public void DoneWorkCabina()
    {
        c_gameMananger.NextLevel(7);
    }




    IEnumerator IEActivGame()
    {
        _step = 0;
        while (_step < 1)
        {
            // A one-second wait before the panels move, timed with the same step counter.
            _step += 1 * Time.deltaTime;
            yield return null;
        }
        C_Audio.f_PlayOneShot((int)E_Audios.WoodenBeamHit);
        _step = 0;
        while (_step < 1)
        {
            _step += 1 * Time.deltaTime;
            // Each panel keeps its own fixed y and takes x from its own curve, so ac_moveSelection
            // needs one curve per panel.
            mh_instrumentSelection[0].localPosition = new Vector3(ac_moveSelection[0].Evaluate(_step), 0.71f, 0);
            mh_instrumentSelection[1].localPosition = new Vector3(ac_moveSelection[1].Evaluate(_step), 0.32f, 0);
            mh_instrumentSelection[2].localPosition = new Vector3(ac_moveSelection[2].Evaluate(_step), -0.08f, 0);
            yield return null;
        }
    }

    IEnumerator IEActivInstrument()
    {
        // Ids 0, 1 and 2 start the mud tool, the bolt tool and the screwdriver. Any other id
        // starts no tool, but the panels still slide out.
        switch(_idInstrument)
        {
            case 0:
                mh_instrument[0].SetActive(true);
                c_regInstrument.StartGame();
                break;
            case 1:
                mh_instrument[1].SetActive(true);
                c_boltInstrument.StartGame();
                break;
            case 2:
                mh_instrument[2].SetActive(true);
                c_screwdriver.StartGame();
                break;
        }
        // Running the step from 1 down to 0 plays the panel curves backwards, so the panels go
        // back to where IEActivGame started them.
        _step = 1;
        while (_step > 0)
        {
            _step -= 1 * Time.deltaTime;
            mh_instrumentSelection[0].localPosition = new Vector3(ac_moveSelection[0].Evaluate(_step), 0.71f, 0);
            mh_instrumentSelection[1].localPosition = new Vector3(ac_moveSelection[1].Evaluate(_step), 0.32f, 0);
            mh_instrumentSelection[2].localPosition = new Vector3(ac_moveSelection[2].Evaluate(_step), -0.08f, 0);
            yield return null;
        }
    }

    IEnumerator IENextInstrument()
    {
        _step = 0;
        while (_step < 1)
        {
            _step += 1 * Time.deltaTime;
            mh_instrumentSelection[0].localPosition = new Vector3(ac_moveSelection[0].Evaluate(_step), 0.71f, 0);
            mh_instrumentSelection[1].localPosition = new Vector3(ac_moveSelection[1].Evaluate(_step), 0.32f, 0);
            mh_instrumentSelection[2].localPosition = new Vector3(ac_moveSelection[2].Evaluate(_step), -0.08f, 0);
            yield return null;
        }
    }

    IEnumerator IEDoneWorkInstrument()
    {
        C_Audio.f_PlayOneShot((int)E_Audios.PopSound);
        _step = 0;
        while (_step < 1)
        {
            _step += 1 * Time.deltaTime;
            mh_instrumentSelection[0].localPosition = new Vector3(ac_moveSelection[0].Evaluate(_step), 0.71f, 0);
            mh_instrumentSelection[1].localPosition = new Vector3(ac_moveSelection[1].Evaluate(_step), 0.32f, 0);
            mh_instrumentSelection[2].localPosition = new Vector3(ac_moveSelection[2].Evaluate(_step), -0.08f, 0);
            yield return null;
        }
        // Keeps the panels in for about 1.25 s before they slide out again.
        _step = 0;
        while (_step < 1)
        {
            _step += 0.8f * Time.deltaTime;
            yield return null;
        }
        C_Audio.f_PlayOneShot((int)E_Audios.PopSound);
        _step = 1;
        while (_step > 0)
        {
            _step -= 1 * Time.deltaTime;
            mh_instrumentSelection[0].localPosition = new Vector3(ac_moveSelection[0].Evaluate(_step), 0.71f, 0);
            mh_instrumentSelection[1].localPosition = new Vector3(ac_moveSelection[1].Evaluate(_step), 0.32f, 0);
            mh_instrumentSelection[2].localPosition = new Vector3(ac_moveSelection[2].Evaluate(_step), -0.08f, 0);
            yield return null;
        }
        // Started last, so the tumbler moves only after the panels are gone.
        StartCoroutine("IETumblerActiv");
    }

    IEnumerator IETumblerActiv()
    {
        C_Audio.f_PlayOneShot((int)E_Audios.WoodenBeamHit);
        _step = 0;
        while (_step < 1)
        {
            _step += 1 * Time.deltaTime;
            mh_tumblerTransform.localPosition = new Vector3(0, ac_tumblerMuved.Evaluate(_step), -6);
            yield return null;
        }
    }

    IEnumerator IEDiectivTumbler()
    {
        C_Audio.f_PlayOneShot((int)E_Audios.WoodenBeamHit);
        _step = 1;
        while (_step > 0)
        {
            _step -= 1 * Time.deltaTime;
            // Plays the tumbler curve backwards; the lever is enabled only after this finishes.
            mh_tumblerTransform.localPosition = new Vector3(0, ac_tumblerMuved.Evaluate(_step), -6);
            yield return null;
        }
        c_ruchag.ActivGame();
    }

    public void DiectivGame()
    {
        // Stops only this controller's coroutines; the tools keep their own coroutines running.
        StopAllCoroutines();
    }






}
