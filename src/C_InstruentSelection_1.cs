/*
 * One tool icon. StartGame locks it behind mh_close with its done mark hidden at scale 0, and
 * Activ unlocks it. A click reports idInstrument to SetInstrumentId and hides the icon.
 * UsedInstrument locks it again and, after about 1.25 s, shows the icon with its done mark growing
 * along ac_scaleIcon over 1 s.
 */
using UnityEngine;
using System.Collections;

public class C_InstruentSelection_1 : MonoBehaviour
{
    [SerializeField]
    private C_AircraftCleaning c_aircraftCleaning;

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

    public int idInstrument;
    public void StartGame()
    {
        mh_instrument.SetActive(true);
        mh_boxCollider.enabled = false;
        mh_iconsDone.SetActive(false);
        mh_close.SetActive(true);
        mh_iconsDone.transform.localScale = new Vector3(0f, 0f, 1f);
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
        C_Audio.f_PlayOneShot((int)E_Audios.PopSound);
        c_aircraftCleaning.SetInstrumentId(idInstrument);
        mh_instrument.SetActive(false);
    }
    IEnumerator IEUsedInstrument()
    {
        // Idle wait: _step rises 0.8 per second with no other work, so the done mark appears about
        // 1.25 s later.
        float _step = 0f;
        while (_step < 1f)
        {
            _step += 0.8f * Time.deltaTime;
            yield return null;
        }
        C_Audio.f_PlayOneShot(19);
        mh_iconsDone.SetActive(true);
        mh_instrument.SetActive(true);
        _step = 0f;
        while (_step < 1f)
        {
            _step += 1f * Time.deltaTime;
            mh_iconsDone.transform.localScale = new Vector3(ac_scaleIcon.Evaluate(_step), ac_scaleIcon.Evaluate(_step), 1f);
            yield return null;
        }
    }
}
