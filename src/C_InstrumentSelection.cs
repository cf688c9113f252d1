/*
 * Controls one tool icon on the selection bar. StartGame shows the tool covered and unclickable,
 * Activ uncovers it and enables clicks, and a click reports idInstrument to C_WashingAircraft and
 * hides the tool picture. UsedInstrument disables clicks, waits about 1.25 seconds, then shows the
 * tool again with a done badge that grows in along a curve.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class C_InstrumentSelection : MonoBehaviour
{
    [SerializeField]
    private C_WashingAircraft c_washingAircraft;

    [SerializeField]
    private BoxCollider mh_boxCollider;

    [SerializeField]
    private GameObject mh_iconsDone;
    [SerializeField]
    private GameObject mh_close;
    [SerializeField]
    private GameObject mh_instrument;

    [SerializeField]
    private AnimationCurve ac_scaleIcon;

    /// <summary>
    /// Passed unchanged to SelectionInstrument when the icon is clicked.
    /// </summary>
    public int idInstrument;

    public void StartGame()
    {
        mh_instrument.SetActive(true);
        mh_boxCollider.enabled = false;     
        mh_iconsDone.SetActive(false);
        mh_close.SetActive(true);
        // The badge starts at zero scale so its grow-in begins from nothing.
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

    private void OnMouseDown()
    {
        c_washingAircraft.SelectionInstrument(idInstrument);
        mh_instrument.SetActive(false);
    }

    private IEnumerator IEUsedInstrument()
    {
        float _step = 0;
        while(_step < 1)
        {
            _step += 0.8f * Time.deltaTime;
            yield return null;
        }
        mh_iconsDone.SetActive(true);
        C_Audio.f_PlayOneShot(19);
        mh_instrument.SetActive(true);
        _step = 0;
        while (_step < 1)
        {
            _step += 1 * Time.deltaTime;
            mh_iconsDone.transform.localScale = new Vector3(ac_scaleIcon.Evaluate(_step), ac_scaleIcon.Evaluate(_step),1);
            yield return null;
        }
    }
}
