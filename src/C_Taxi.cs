/*
 * Plays the taxi's departure. After a 0.2-second pause it starts the looping sound set by
 * f_SetPeriod, stops it 7 seconds later, and over 5 seconds moves the taxi vertically while
 * scaling mh_teni along their curves.
 */
using System.Collections;
using UnityEngine;

public class C_Taxi : MonoBehaviour
{
    [SerializeField]
    private Transform mh_teni;
    [SerializeField]
    private Transform mh_taxi;
    [SerializeField]
    private AnimationCurve ac_moveTaxi;
    [SerializeField]
    private AnimationCurve ac_moveTeni;

    private float _step;

    public void ActivTaxi()
    {
        StartCoroutine("IEActivTaxi");
    }

    private IEnumerator IEActivTaxi()
    {
        _step = 0;
        while (_step < 1)
        {
            _step += 5 * Time.deltaTime;
            yield return null;
        }
        C_Audio.f_SetPeriod(74, 19.3f);

        C_Audio.f_PlayPeriod();
        // The sound stops on a timer, so it ends before the 5-second move is over.
        Invoke("AudioStop", 7f);
        _step = 0;
        while (_step < 1)
        {
            _step += 0.2f * Time.deltaTime;
            mh_taxi.localPosition = new Vector3(0, ac_moveTaxi.Evaluate(_step), 0);
            mh_teni.localScale = new Vector3(ac_moveTeni.Evaluate(_step), ac_moveTeni.Evaluate(_step), 1);
            yield return null;
        }       
    }

    private void AudioStop()
    {
        C_Audio.f_StopPeriod();
    }
}
