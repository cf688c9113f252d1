/*
 * Runs the sponge step of the washing sequence. StartGame slides the sponge in along start curves,
 * stores its resting spot as the end key of the return curves, and only then shows arrows over the
 * mud objects. While dragged, the sponge follows the pointer and casts a ray forward from just
 * above it; a Water-tagged hit advances that object's C_Spots progress with looping audio, and a
 * finished spot is counted, gets a particle burst and is hidden. On release the sponge flies back
 * from where it was dropped, and after the fifth cleared spot it hands over to the next instrument
 * and shrinks away.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class C_CleaningInstrument : MonoBehaviour
{
    [SerializeField]
    private C_WashingAircraft c_washingAircraft;
    [SerializeField]
    private C_Arrows c_arrows;
    [SerializeField]
    private C_Particle c_particle;

    [SerializeField]
    private GameObject[] mh_mud;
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
    [SerializeField]
    private AnimationCurve mac_SpotProgress;

    [SerializeField]
    private BoxCollider mh_boxCollider;

    private Vector3 _pos;
    /// <summary>
    /// Number of spots cleared since StartGame; only IEReturn reads it.
    /// </summary>
    private int _count;

    private RaycastHit m_hit;

    public void StartGame()
    {
        C_Audio.f_SetPeriod(52, 0.68f);
        transform.localPosition = new Vector3(0.23f, 0.4f, -3.1f);
        transform.localScale = new Vector3(0.6f, 0.6f, 1);
        _count = 0;
        mh_boxCollider.enabled = true;
        StartCoroutine("IEActivInstrument");
    }


    private void OnMouseDown()
    {
        // The collider is disabled while dragging so that the raycast below does not hit the
        // sponge itself. A return still running stops, so it neither fights the drag nor ends the
        // tool a second time.
        mh_boxCollider.enabled = false;
        StopCoroutine("IEReturn");
        c_arrows.DiectivArrow();
        C_Audio.f_PlayOneShot((int)E_Audios.PopSound);
        C_Audio.f_SetPeriod(52, 0.68f);

    }

    private void OnMouseDrag()
    {
        _pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        // The depth is forced to 4, so only x and y follow the pointer.
        _pos.z = 4;
        transform.position = _pos;

        // The ray starts at the camera's z, 0.21 units above the pointer, and runs forward 15
        // units, so it tests what lies under that offset point rather than exactly under the
        // cursor.
        if (Physics.Raycast(new Vector3(Camera.main.ScreenToWorldPoint(Input.mousePosition).x, Camera.main.ScreenToWorldPoint(Input.mousePosition).y + 0.21f, Camera.main.transform.position.z), Vector3.forward, out m_hit, 15))
        {
            if (m_hit.collider.CompareTag("Water"))
            {
                C_Audio.f_PlayPeriod();
                // When f_SetProgress returns true the looping sound stops, the spot is counted,
                // and it is hidden so later rays cannot hit it again.
                if (m_hit.collider.GetComponent<C_Spots>().f_SetProgress(mac_SpotProgress))
                {
                    C_Audio.f_StopPeriod();
                    Clear();
                    m_hit.collider.gameObject.SetActive(false);
                }
            }
        }
    }

    public void Clear()
    {
        _count++;
        // The burst appears 0.2 units above the sponge.
        c_particle.ActivParticle(new Vector3(transform.position.x, transform.position.y + 0.2f, transform.position.z), 0.1f);
    }

    private void OnMouseUp()
    {
        mh_boxCollider.enabled = true;
        StartCoroutine("IEReturn");
    }

    private IEnumerator IEReturn()
    {
        C_Audio.f_PlayOneShot((int)E_Audios.PopSound);
        Keyframe _xPos = new Keyframe(0, transform.localPosition.x);
        Keyframe _yPos = new Keyframe(0, transform.localPosition.y);

        // Key 0 becomes the release point, and key 1 was set to the resting spot in
        // IEActivInstrument. The curves therefore carry the sponge from one to the other in half a
        // second, because the step rises at 2 per second.
        ac_returnX.MoveKey(0, _xPos);
        ac_returnY.MoveKey(0, _yPos);

        float _step = 0;
        while (_step < 1)
        {
            _step += 2 * Time.deltaTime;
            transform.localPosition = new Vector3(ac_returnX.Evaluate(_step), ac_returnY.Evaluate(_step), 0);
            yield return null;
        }
        // Only checked on release: the fifth cleared spot ends the tool once the sponge is back.
        // This assumes five mud spots. The finished sponge can no longer be grabbed.
        if (_count == 5)
        {
            mh_boxCollider.enabled = false;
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
            transform.localPosition = new Vector3(ac_xPosStart.Evaluate(_step), 0.4f, -3.1f);
            transform.localScale = new Vector3(ac_scaleStart.Evaluate(_step), ac_scaleStart.Evaluate(_step), 1);
            yield return null;
        }

        Keyframe _xPos = new Keyframe(1, transform.localPosition.x);
        Keyframe _yPos = new Keyframe(1, transform.localPosition.y);

        // Storing the resting spot as key 1 after the slide-in makes every return end where the
        // sponge arrived.
        ac_returnX.MoveKey(1, _xPos);
        ac_returnY.MoveKey(1, _yPos);

        // The arrows appear only after the sponge has finished arriving.
        c_arrows.ActivArrow(mh_mud);
    }

    private IEnumerator IEDone()
    {
        // NextInstrument is called as the exit starts, so the next tool sets up while this one is
        // still leaving. The exit takes about 1.25 seconds at 0.8 per second.
        c_washingAircraft.NextInstrument();
        float _step = 1;
        while (_step > 0)
        {
            _step -= 0.8f * Time.deltaTime;
            transform.localPosition = new Vector3(ac_xPosStart.Evaluate(_step), 0.4f, -3.1f);
            transform.localScale = new Vector3(ac_scaleDone.Evaluate(_step), ac_scaleDone.Evaluate(_step), 1);
            yield return null;
        }
        gameObject.SetActive(false);
    }
}
