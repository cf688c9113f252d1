/*
 * Handles one tool icon in the selection bar. StartGame shows it, makes it clickable and hides its
 * done badge. A click sends idInstrument to the controller, which starts the matching tool. After
 * the tool reports back, UsedInstrument turns clicks off for good, waits 1.25 s, then shows the
 * icon again while the badge grows along ac_scaleIcon over 1 s.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class C_Instrument : MonoBehaviour
{
    [SerializeField] private C_RepairAircraftController           c_repairAircraftController;
    [SerializeField] private BoxCollider                          mh_boxCollider;
    [SerializeField] private GameObject                           mh_iconsDone;
    [SerializeField] private GameObject                           mh_instrument;
    [SerializeField]
    private AnimationCurve                                      ac_scaleIcon;
    /// <summary>
    /// Must match a case in SelectionInstrument and this icon's index in the controller's
    /// c_instrument array, because DoneWorkInstrument uses the tool's id to find the icon.
    /// </summary>
    public   int                                                  idInstrument;
    public void StartGame()
    {
        mh_instrument.SetActive(true);
        mh_boxCollider.enabled      = true;
        mh_iconsDone.SetActive(false);
        // Zero scale lets the badge grow out of nothing when IEUsedInstrument runs.
        mh_iconsDone.transform.localScale = new Vector3(0f, 0f, 1f);
    }
    
    public void UsedInstrument()
    {
        // A finished tool cannot be chosen again until StartGame turns the collider back on.
        mh_boxCollider.enabled      = false;
        StartCoroutine("IEUsedInstrument");
    }

    private void OnMouseDown()
    {
        C_Audio.f_PlayOneShot((int)E_Audios.PopSound);
        c_repairAircraftController.SelectionInstrument(idInstrument);
        mh_instrument.SetActive(false);
    }
    
    private IEnumerator IEUsedInstrument()
    {
        float _step = 0f;
        while (_step < 1f)
        {
            _step           += 0.8f * Time.deltaTime;
            yield return null;
        }
        C_Audio.f_PlayOneShot(19);
        mh_iconsDone.SetActive(true);
        mh_instrument.SetActive(true);
        _step = 0f;
        while (_step < 1f)
        {
            _step           += 1f * Time.deltaTime;
            mh_iconsDone.transform.localScale = new Vector3(ac_scaleIcon.Evaluate(_step), ac_scaleIcon.Evaluate(_step), 1f);
            yield return null;
        }
    }
}
