/*
 * A tool button in the cabin. StartGame locks it, showing mh_close and hiding the done icon at
 * zero scale, and Activ unlocks it for clicks. A click tells the controller which tool to start
 * and hides mh_instrument. UsedInstrument locks the button again. After about 1.25 s it shows
 * mh_instrument and grows the done icon along ac_scaleIcon for one second.
 */
using System.Collections;
using UnityEngine;

public class C_InstrumentCabina : MonoBehaviour
{
    [SerializeField] C_CabinaController c_cabinaController;

    [SerializeField] BoxCollider mh_boxCollider;
    [SerializeField] GameObject mh_iconsDone;
    [SerializeField] GameObject mh_close;
    [SerializeField] GameObject mh_instrument;

    [SerializeField] AnimationCurve ac_scaleIcon;

    /// <summary>
    /// Passed to C_CabinaController.ActivInstrument, where 0, 1 and 2 select the three tools.
    /// </summary>
    public int idInstrument;


    public void StartGame()
    {
        mh_instrument.SetActive(true);
        mh_boxCollider.enabled = false;
        mh_iconsDone.SetActive(false);
        mh_close.SetActive(true);
        // The icon starts at zero scale so that the grow animation begins from nothing.
        mh_iconsDone.transform.localScale = new Vector3(0, 0, 1);
    }

    public void Activ()
    {
        mh_boxCollider.enabled = true;
        mh_close.SetActive(false);
    }

    public void UsedInstrument()
    {
        mh_boxCollider.enabled = false;
        StartCoroutine("IEUsedInstrument");
    }

    void OnMouseDown()
    {
        C_Audio.f_PlayOneShot((int)E_Audios.TakeInstrument);
        c_cabinaController.ActivInstrument(idInstrument);
        mh_instrument.SetActive(false);
    }

    IEnumerator IEUsedInstrument()
    {
        float _step = 0;
        while (_step < 1)
        {
            _step += 0.8f * Time.deltaTime;
            yield return null;
        }
        C_Audio.f_PlayOneShot(19);
        mh_iconsDone.SetActive(true);
        mh_instrument.SetActive(true);
        _step = 0;
        while (_step < 1)
        {
            _step += 1 * Time.deltaTime;
            mh_iconsDone.transform.localScale = new Vector3(ac_scaleIcon.Evaluate(_step), ac_scaleIcon.Evaluate(_step), 1);
            yield return null;
        }
    }
}
