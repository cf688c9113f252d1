using System.Collections;
using UnityEngine;

/// <summary>
/// The washcloth. Rubbed over the aircraft it puts the foam bubbles on one by one, and once all are
/// placed and it is let go, it hands over to the shower.
/// </summary>
public class C_WashclothInstrument : MonoBehaviour
{
    /// <summary>
    /// The bubbles read their grow and pulse curves from here, also after the washcloth is gone.
    /// </summary>
    public static C_WashclothInstrument mc_this;

    [SerializeField]
    private C_WashingAircraft c_washingAircraft;
    [SerializeField]
    private C_Particle c_particle;
    [SerializeField]
    private C_Buble[] c_buble;

    [SerializeField]
    private Sprite[] ms_bubleSprite;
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

    public AnimationCurve ac_scaleCurve;
    public AnimationCurve ac_scaleWork;

    private Vector3 _pos;
    private float _time;
    private int _count;

    public void StartGame()
    {
        mc_this = this;
        C_Audio.f_SetPeriod(53, 0.68f);
        transform.localPosition = new Vector3(0.23f, 0f, -3.1f);
        transform.localScale = new Vector3(0.6f, 0.6f, 1);
        for (int i = 0; i < c_buble.Length; i++)
        {
            c_buble[i].StartGame();
        }
        _count = 0;
        GetComponent<BoxCollider>().enabled = true;
        StartCoroutine("IEActivInstrument");
    }

    private void OnMouseDown()
    {
        // A return still running stops, so it neither fights the drag nor ends the tool twice.
        StopCoroutine("IEReturn");
        _time = 0;
        C_Audio.f_PlayOneShot((int)E_Audios.PopSound);
        C_Audio.f_SetPeriod(53, 0.68f);
    }

    private void OnMouseDrag()
    {
        _pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        _pos.z = 4;
        transform.position = _pos;
    }

    private void OnTriggerStay(Collider other)
    {
        if (other.name == "Aircraft" && _count < c_buble.Length)
        {
            C_Audio.f_PlayPeriod();
            // A bubble about every third of a second of rubbing, just in front of the aircraft.
            _time += 3 * Time.deltaTime;
            if (_time > 1)
            {
                c_buble[_count].ActivBuble(new Vector3(transform.position.x, transform.position.y, other.transform.position.z - 0.1f), ms_bubleSprite[Random.Range(0, ms_bubleSprite.Length)]);
                _count++;
                _time = 0;
            }
        }
    }

    private void OnMouseUp()
    {
        C_Audio.f_StopPeriod();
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
            transform.localPosition = new Vector3(ac_xPosStart.Evaluate(_step), 0f, -3.1f);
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
            transform.localPosition = new Vector3(ac_xPosStart.Evaluate(_step), 0f, -3.1f);
            transform.localScale = new Vector3(ac_scaleDone.Evaluate(_step), ac_scaleDone.Evaluate(_step), 1);
            yield return null;
        }
        gameObject.SetActive(false);
    }
}
