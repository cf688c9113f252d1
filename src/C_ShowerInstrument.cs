using System.Collections;
using UnityEngine;

/// <summary>
/// The shower. Its own collider, tagged "Drop", is the water: a bubble it passes over shrinks away
/// and reports here. When every bubble is rinsed and it is let go, it hands over to the next tool.
/// </summary>
public class C_ShowerInstrument : MonoBehaviour
{
    [SerializeField]
    private C_WashingAircraft c_washingAircraft;
    [SerializeField]
    private C_Particle c_particle;
    [SerializeField]
    private C_Buble[] c_buble;

    [SerializeField]
    private ParticleSystem mh_waterParticle;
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

    private Vector3 _pos;
    private int _count;

    public void StartGame()
    {
        C_Audio.f_SetPeriod(54, 0.68f);
        transform.localPosition = new Vector3(0.23f, -0.4f, -3.1f);
        transform.localScale = new Vector3(0.6f, 0.6f, 1);
        mh_waterParticle.enableEmission = false;
        _count = 0;
        GetComponent<BoxCollider>().enabled = true;
        StartCoroutine("IEActivInstrument");
    }

    public void AddCount()
    {
        _count++;
    }

    private void OnMouseDown()
    {
        // A return still running stops, so it neither fights the drag nor ends the tool twice.
        StopCoroutine("IEReturn");
        C_Audio.f_PlayOneShot((int)E_Audios.PopSound);
        C_Audio.f_SetPeriod(54, 0.68f);
        mh_waterParticle.enableEmission = true;
    }

    private void OnMouseDrag()
    {
        _pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        _pos.z = 4;
        transform.position = _pos;
        C_Audio.f_PlayPeriod();
    }

    private void OnMouseUp()
    {
        C_Audio.f_StopPeriod();
        mh_waterParticle.enableEmission = false;
        StartCoroutine("IEReturn");
    }

    private IEnumerator IEReturn()
    {
        C_Audio.f_PlayOneShot((int)E_Audios.PopSound);
        Keyframe _xPos = new Keyframe(0, transform.localPosition.x);
        Keyframe _yPos = new Keyframe(0, transform.localPosition.y);
        ac_returnX.MoveKey(0, _xPos);
        ac_returnY.MoveKey(0, _yPos);

        float _step = 0;
        while (_step < 1)
        {
            _step += 2 * Time.deltaTime;
            transform.localPosition = new Vector3(ac_returnX.Evaluate(_step), ac_returnY.Evaluate(_step), 0);
            yield return null;
        }
        // A bubble reports only after its shrink of about 3.3 s, so let go after the last one is gone.
        if (_count == c_buble.Length)
        {
            // The finished tool can no longer be grabbed, which would stop it leaving.
            GetComponent<BoxCollider>().enabled = false;
            C_Audio.f_PlayOneShot(13);
            c_particle.NextPlayer();
            StartCoroutine("IEDone");
        }
    }

    private IEnumerator IEActivInstrument()
    {
        float _step = 0;
        while (_step < 1)
        {
            _step += 1 * Time.deltaTime;
            transform.localPosition = new Vector3(ac_xPosStart.Evaluate(_step), -0.4f, -3.1f);
            transform.localScale = new Vector3(ac_scaleStart.Evaluate(_step), ac_scaleStart.Evaluate(_step), 1);
            yield return null;
        }

        Keyframe _xPos = new Keyframe(1, transform.localPosition.x);
        Keyframe _yPos = new Keyframe(1, transform.localPosition.y);
        ac_returnX.MoveKey(1, _xPos);
        ac_returnY.MoveKey(1, _yPos);
    }

    private IEnumerator IEDone()
    {
        c_washingAircraft.NextInstrument();
        float _step = 1;
        while (_step > 0)
        {
            _step -= 0.8f * Time.deltaTime;
            transform.localPosition = new Vector3(ac_xPosStart.Evaluate(_step), -0.4f, -3.1f);
            transform.localScale = new Vector3(ac_scaleDone.Evaluate(_step), ac_scaleDone.Evaluate(_step), 1);
            yield return null;
        }
        gameObject.SetActive(false);
    }
}
