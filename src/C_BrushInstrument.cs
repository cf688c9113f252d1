/*
 * Drives the drag tool that wipes four dust patches. StartGame switches the bar to absolute mode
 * with a maximum of 4, resets the dust and slides the tool in, after which IEActivInstrument
 * stores the rest position as the end key of the return curves. Dragged over dust, the tool clears
 * it gradually, and each patch that vanishes calls Count. On release IEReturn flies back to rest;
 * once the count is 4 it also disables its collider, calls NextInstrument and slides out.
 */
using UnityEngine;
using System.Collections;
/// <summary>
/// Скрип пылесоса.
/// </summary>
public class C_BrushInstrument : MonoBehaviour
{
    [SerializeField]
    private C_AircraftCleaning c_aircraftCleaning;
    [SerializeField]
    private C_Dust[] c_dust;
    [SerializeField]
    private C_Arrows c_arrows;
    [SerializeField]
    private C_Particle c_particle;

    [SerializeField]
    private GameObject[] mh_dust;
    [SerializeField]
    private BoxCollider[] mh_dustCollider;
    [SerializeField]
    private ParticleSystem mh_dustParticle;

    [SerializeField]
    private AnimationCurve ac_xPosStart;
    [SerializeField]
    private AnimationCurve ac_scaleStart;
    [SerializeField]
    private AnimationCurve ac_scaleDone;
    [SerializeField]
    private AnimationCurve ac_returnX;
    [SerializeField]
    private AnimationCurve ac_returnY;
    private float _time;
    private float _step;
    /// <summary>
    /// Patches fully cleared, raised by C_Dust through Count; 4 ends the tool in IEReturn.
    /// </summary>
    private int _count;
    /// <summary>
    /// Position at the last clear; a new clear needs both X and Y to differ from it, so holding
    /// still cleans nothing.
    /// </summary>
    private Vector3 _pos;
    /// <summary>
    /// Запуск игры.
    /// </summary>
    public void StartGame()
    {
        C_AircraftCleaning.mc_this.mc_progress.f_SetMaxValue(4f, false);
        C_Audio.f_SetPeriod(61, 3.2f);
        transform.localPosition = new Vector3(0.24f, -0.8f, -3.1f);
        transform.localScale = new Vector3(0.5f, 0.5f, 1f);
        mh_dust[0].SetActive(true);
        mh_dust[1].SetActive(true);
        mh_dust[2].SetActive(true);
        mh_dust[3].SetActive(true);
        mh_dustCollider[0].enabled = true;
        mh_dustCollider[1].enabled = true;
        mh_dustCollider[2].enabled = true;
        mh_dustCollider[3].enabled = true;
        c_dust[0].StartGame();
        c_dust[1].StartGame();
        c_dust[2].StartGame();
        c_dust[3].StartGame();
        mh_dustParticle.enableEmission = false;
        _count = 0;
        GetComponent<BoxCollider>().enabled = true;
        StartCoroutine("IEActivInstrument");
    }
    public void Count()
    {
        _count++;
    }
    void OnMouseDown()
    {
        // A return still running stops, so it neither fights the drag nor ends the tool twice.
        StopCoroutine("IEReturn");
        // Each grab restarts the 1 s contact delay checked in OnTriggerStay.
        _time = 0f;
        c_arrows.DiectivArrow();
        C_Audio.f_SetPeriod(61, 3.2f);
    }

    void OnMouseDrag()
    {
        Vector3 newPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        newPosition.z = 7f;
        transform.position = newPosition;
    }
    void OnMouseUp()
    {
        C_Audio.f_StopPeriod();
        mh_dustParticle.enableEmission = false;
        StartCoroutine("IEReturn");    
    }
    void OnTriggerStay(Collider other)
    {
        if (other.CompareTag("Dust"))
        {
            C_Audio.f_PlayPeriod();
            // Contact time builds across calls and is not reset on exit, so within one drag it
            // carries over between patches. Once past 1 s, a clear happens only after movement on
            // both axes, and dropping _time to 0.9 spaces later clears by 0.1 s of further
            // contact.
            _time += 1f * Time.deltaTime;
            if (_time > 1f)
            {
                if(_pos.x != transform.localPosition.x)
                {
                    if(_pos.y != transform.localPosition.y)
                    {
                        other.gameObject.GetComponent<C_Dust>().Clear();
                        _time = 0.9f;
                        _pos = transform.localPosition;
                        mh_dustParticle.enableEmission = true;
                    }
                }
            }
        }
    }
    void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Dust"))
        {
            C_Audio.f_StopPeriod();
            C_Audio.f_SetPeriod(61, 3.2f);
            mh_dustParticle.enableEmission = false;
        }
    }
    IEnumerator IEActivInstrument()
    {
        _step = 0f;
        while (_step < 1f)
        {
            _step += 1f * Time.deltaTime;
            transform.localPosition = new Vector3(ac_xPosStart.Evaluate(_step), -0.8f, -3.1f);
            transform.localScale = new Vector3(ac_scaleStart.Evaluate(_step), ac_scaleStart.Evaluate(_step), 1f);
            yield return null;
        }
        // Key 1 of each return curve becomes the rest position reached here, so IEReturn ends
        // where the intro stopped; the curves need at least two keys.
        Keyframe _xPos = new Keyframe(1f, transform.localPosition.x);
        Keyframe _yPos = new Keyframe(1f, transform.localPosition.y);
        ac_returnX.MoveKey(1, _xPos);
        ac_returnY.MoveKey(1, _yPos);
        c_arrows.ActivArrow(mh_dust);
    }
    IEnumerator IEReturn()
    {
        // Key 0 becomes the release point; _step rises 2 per second, so the flight back takes 0.5
        // s.
        Keyframe _xPos = new Keyframe(0f, transform.localPosition.x);
        Keyframe _yPos = new Keyframe(0f, transform.localPosition.y);
        ac_returnX.MoveKey(0, _xPos);
        ac_returnY.MoveKey(0, _yPos);
        _step = 0f;
        C_Audio.f_PlayOneShot((int)E_Audios.PopSound);
        while (_step < 1f)
        {
            _step += 2f * Time.deltaTime;
            transform.localPosition = new Vector3(ac_returnX.Evaluate(_step), ac_returnY.Evaluate(_step), 0f);
            yield return null;
        }
        // Only when all four patches are counted; an earlier release just returns the tool.
        if (_count == 4)
        {
            // The finished brush can no longer be grabbed, which would stop it leaving.
            GetComponent<BoxCollider>().enabled = false;
            C_Audio.f_PlayOneShot(13);
            c_particle.NextPlayer();
            c_aircraftCleaning.NextInstrument();
            _step = 1f;
            // Runs the intro X curve backwards with ac_scaleDone over about 1.25 s before hiding
            // the tool.
            while (_step > 0f)
            {
                _step -= 0.8f * Time.deltaTime;
                transform.localPosition = new Vector3(ac_xPosStart.Evaluate(_step), -0.8f, -3.1f);
                transform.localScale = new Vector3(ac_scaleDone.Evaluate(_step), ac_scaleDone.Evaluate(_step), 1f);
                yield return null;
            }
            gameObject.SetActive(false);
        }
    }
}
