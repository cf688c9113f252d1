/*
 * The mud-cleaning tool; it is finished once both mud patches are cleared. StartGame places it,
 * resets both patches and the count, and slides it in, then points arrows at the mud. The tool
 * follows the cursor while held. While it overlaps a "Mud" trigger the period sound plays, and
 * after one second of overlap it calls Clear on the patch whenever it has moved since the last
 * call. On release it returns to its rest point. If both patches have reported through Count, it
 * then leaves, hands over to the next instrument and deactivates.
 */
using System.Collections;
using UnityEngine;

public class C_RegInstrumentCabina : MonoBehaviour
{
    [SerializeField] C_CabinaController c_cabinaController;
    [SerializeField] C_MudCabine[] c_mudCabina;
    [SerializeField] C_Arrows c_arrows;
    [SerializeField] C_Particle c_particle;

    [SerializeField] GameObject[] mh_mudCabina;

    [SerializeField] AnimationCurve ac_xPosStart;
    [SerializeField] AnimationCurve ac_scaleStart;
    [SerializeField] AnimationCurve ac_scaleDone;
    [SerializeField] AnimationCurve ac_returnX;
    [SerializeField] AnimationCurve ac_returnY;


    float _step;
    float _time;
    /// <summary>
    /// Patches cleared; each C_MudCabine calls Count once, when it has faded out.
    /// </summary>
    int _count;
    /// <summary>
    /// Local position at the last Clear call; it starts at zero.
    /// </summary>
    Vector3 _pos;
    bool _activSaund;


    public void StartGame()
    {
        C_Audio.f_SetPeriod(65, 3.21f);
        transform.localPosition = new Vector3(0.235f, 0.565f, -3.1f);
        transform.localScale = new Vector3(0.7f, 0.7f, 1);
        mh_mudCabina[0].SetActive(true);
        mh_mudCabina[1].SetActive(true);

        c_mudCabina[0].StartGame();
        c_mudCabina[1].StartGame();
        _count = 0;
        _activSaund = false;
        GetComponent<BoxCollider>().enabled = true;
        StartCoroutine("IEActivGame");
    }

    public void Count(Vector3 pos)
    {
        _count++;
        c_particle.ActivParticle(pos, -0.5f);
    }


    void OnMouseDown()
    {
        _time = 0;
        StopCoroutine("IEReturn");
        c_arrows.DiectivArrow();
        C_Audio.f_SetPeriod(65, 3.21f);
        C_Audio.f_PlayOneShot((int)E_Audios.PopSound);
    }

    /// <summary>
    /// Unlike in the bolt tool, dragging is not gated here, so the tool can be moved during its
    /// intro.
    /// </summary>
    void OnMouseDrag()
    {
        Vector3 _mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        _mousePos.z = 7;
        transform.position = _mousePos;
    }

    void OnMouseUp()
    {
        C_Audio.f_StopPeriod();
        _activSaund = false;
        StartCoroutine("IEReturn");
    }

    void OnTriggerStay(Collider other)
    {
        if (other.CompareTag("Mud"))
        {
            C_Audio.f_PlayPeriod();
            _time += 1 * Time.deltaTime;
            if (_time > 1)
            {
                // Both x and y must differ from the last Clear position, so purely horizontal or
                // vertical strokes do not clean.
                if(_pos.x != transform.localPosition.x)
                {
                    if(_pos.y != transform.localPosition.y)
                    {
                        other.gameObject.GetComponent<C_MudCabine>().Clear();
                        // Setting 0.9 rather than 0 means the next Clear needs only about 0.1 s
                        // more overlap. Each Clear removes one frame's deltaTime of alpha, so at
                        // 60 fps a patch needs about 60 calls, which is roughly 6 s of rubbing.
                        _time = 0.9f;
                        _pos = transform.localPosition;
                    }
                }
            }
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Mud"))
        {
            // _time is kept on exit, so a patch touched again during the same grab cleans without
            // waiting the full second.
            C_Audio.f_StopPeriod();
            C_Audio.f_SetPeriod(65, 3.21f);
            _activSaund = false;
        }
    }


    IEnumerator IEActivGame()
    {
        C_Audio.f_PlayOneShot((int)E_Audios.PopSound);
        _step = 0;
        while (_step < 1)
        {
            _step += 1 * Time.deltaTime;
            transform.localPosition = new Vector3(ac_xPosStart.Evaluate(_step), 0.565f, -3.1f);
            transform.localScale = new Vector3(ac_scaleStart.Evaluate(_step), ac_scaleStart.Evaluate(_step), 1);
            yield return null;
        }
        Keyframe _xPos = new Keyframe(1, transform.localPosition.x);
        Keyframe _yPos = new Keyframe(1, transform.localPosition.y);
        // Replaces key 1 with the current position at time 1, so every return ends at the pose the
        // intro left.
        ac_returnX.MoveKey(1, _xPos);
        ac_returnY.MoveKey(1, _yPos);

        c_arrows.ActivArrow(mh_mudCabina);
    }

    IEnumerator IEReturn()
    {
        C_Audio.f_PlayOneShot((int)E_Audios.PopSound);
        Keyframe _xPos = new Keyframe(0, transform.localPosition.x);
        Keyframe _yPos = new Keyframe(0, transform.localPosition.y);
        ac_returnX.MoveKey(0, _xPos);
        ac_returnY.MoveKey(0, _yPos);
        _step = 0;
        while (_step < 1)
        {
            _step += 2 * Time.deltaTime;
            transform.localPosition = new Vector3(ac_returnX.Evaluate(_step), ac_returnY.Evaluate(_step), 0);
            yield return null;
        }

        // The finish is checked only after a return, so clearing the second patch takes effect
        // when the tool is released.
        if (_count == 2)
        {
            // The finished sponge can no longer be grabbed, which would stop it leaving.
            GetComponent<BoxCollider>().enabled = false;
            C_Audio.f_PlayOneShot(13);
            c_particle.NextPlayer();
            c_cabinaController.NextInstrument();
            _step = 1;
            while (_step > 0)
            {
                _step -= 0.8f * Time.deltaTime;
                transform.localPosition = new Vector3(ac_xPosStart.Evaluate(_step), 0.565f, -3.1f);
                // Leaving uses ac_scaleDone where the intro used ac_scaleStart; at 0.8 per second
                // it takes about 1.25 s.
                transform.localScale = new Vector3(ac_scaleDone.Evaluate(_step), ac_scaleDone.Evaluate(_step), 1);
                yield return null;
            }
            gameObject.SetActive(false);
        }
    }
}
