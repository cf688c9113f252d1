/*
 * Drives one soap bubble. ActivBuble places it, sets its sprite, tilts the child at random and
 * grows the child from zero along curves shared through C_WashclothInstrument.mc_this, after which
 * the child keeps pulsing. A collider tagged Drop touching it shrinks the whole bubble, reports
 * once to C_ShowerInstrument.AddCount and hides the bubble. StartGame resets position, scale and
 * the used flag so the bubble can be reused.
 */
using System.Collections;
using UnityEngine;

public class C_Buble : MonoBehaviour
{
    [SerializeField]
    private C_ShowerInstrument c_showerInstrument;

    [SerializeField]
    private SpriteRenderer mh_bubleSpriteRenderer;

    [SerializeField]
    private Transform mh_cildBuble;

    /// <summary>
    /// Cleared only by StartGame, so a bubble reaches AddCount at most once between StartGame
    /// calls, however many Drop contacts follow.
    /// </summary>
    private bool _used;

    public void StartGame()
    {
        gameObject.SetActive(true);
        transform.localPosition = new Vector3(0, -2.5f, 0);
        // The shrink away scales the root, so a reused bubble starts at full size again.
        transform.localScale = new Vector3(1, 1, 1);
        _used = false;
    }

    public void ActivBuble(Vector3 pos, Sprite _sprite)
    {
        transform.position = pos;
        mh_cildBuble.localScale = new Vector3(0, 0, 0);
        mh_cildBuble.localRotation = new Quaternion(0, 0, Random.Range(-1f, 1f), 1);
        mh_bubleSpriteRenderer.sprite = _sprite;
        StartCoroutine("IEActivBuble");
    }

    public void DiectivBuble()
    {
        if (!_used)
        {
            _used = true;
            StartCoroutine("IEDiectivBuble");
        }
    }
    private IEnumerator IEDiectivBuble()
    {
        // _step falls from 1 at 0.3 per second, so the shrink lasts about 3.3 seconds, and the
        // pulse is stopped only after it ends.
        float _step = 1;
        
        while (_step > 0)
        {
            _step -= 0.3f * Time.deltaTime;
            transform.localScale = new Vector3(C_WashclothInstrument.mc_this.ac_scaleCurve.Evaluate(_step), C_WashclothInstrument.mc_this.ac_scaleCurve.Evaluate(_step), 1);
            yield return null;
        }
        
        c_showerInstrument.AddCount();
        StopCoroutine("IEWorkBuble");
        gameObject.SetActive(false);
    }

    private void OnTriggerStay(Collider other)
    {
        if (other.gameObject.CompareTag("Drop"))
        {
            DiectivBuble();
        }
    }
    private IEnumerator IEActivBuble()
    {
        // Stopping the pulse first keeps two coroutines from writing the child's scale at once
        // when the bubble is activated again.
        StopCoroutine("IEWorkBuble");
        float _step = 0;
        
        while (_step < 1)
        {
            // At 1.5 per second the grow lasts about 0.67 seconds before the pulse takes over.
            _step += 1.5f * Time.deltaTime;
            mh_cildBuble.localScale = new Vector3(C_WashclothInstrument.mc_this.ac_scaleCurve.Evaluate(_step), C_WashclothInstrument.mc_this.ac_scaleCurve.Evaluate(_step), 1);
            yield return null;
        }
        ReloadetWork();
    }

    private void ReloadetWork()
    {
        // Each finished pass starts a fresh pulse, so it repeats about every 3.3 seconds until it
        // is stopped by name.
        StartCoroutine("IEWorkBuble");
    }

    private IEnumerator IEWorkBuble()
    {
        float _step = 0;
        while (_step < 1)
        {
            _step += 0.3f * Time.deltaTime;
            mh_cildBuble.localScale = new Vector3(C_WashclothInstrument.mc_this.ac_scaleWork.Evaluate(_step), C_WashclothInstrument.mc_this.ac_scaleWork.Evaluate(_step), 1);
            yield return null;
        }
        ReloadetWork();
    }
}
