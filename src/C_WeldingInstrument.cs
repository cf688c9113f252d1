/*
 * Runs a welding minigame. The torch flies in, and the player drags it so that a ray from mh_ray
 * hits Crack-tagged colliders; holding it on a crack for half a second starts a weld. IEUsed moves
 * the torch to the crack, plays the flame animation and clears the crack, and IEDroped then
 * returns it to the rest spot saved by IEActivInstrument. The third weld ends with IEDone, which
 * reports to the controller and flies the torch out. _used blocks dragging and the drop-back while
 * a weld runs.
 */
using UnityEngine;
using System.Collections;

public class C_WeldingInstrument : MonoBehaviour {

    [SerializeField]
    private C_RepairAircraftController c_repairAircraftController;
    [SerializeField]
    private C_Arrows c_arrows;
    [SerializeField]
    private C_Particle c_particle;

    [SerializeField]
    private GameObject mh_fire;
    [SerializeField]
    private GameObject[] mh_arrowParent;
    [SerializeField]
    private Transform mh_ray;
    [SerializeField]
    private SpriteRenderer mh_fairSpriteRenderer;
    [SerializeField]
    private SpriteRenderer mh_iscraSpriteRenderer;

    [SerializeField]
    private Sprite[] ms_fairSprite;
    [SerializeField]
    private Sprite[] ms_iscraSprite;

    [SerializeField]
    private AnimationCurve ac_scaleStart;
    [SerializeField]
    private AnimationCurve ac_scaleDone;
    [SerializeField]
    private AnimationCurve ac_xPosStart;

    [SerializeField]
    private AnimationCurve ac_returnX;
    [SerializeField]
    private AnimationCurve ac_returnY;

    private C_Crack c_crack;
    private Vector3 _posUsed;
    private bool _used;

    private int _count;
    private float _time;

    public void StartGame()
    {
        // Sets the start pose before IEActivInstrument animates the torch in.
        transform.localPosition = new Vector3(0.32f, 0f, -3.1f);
        transform.localScale = new Vector3(0.6f, 0.6f, 1f);

        StartCoroutine("IEActivInstrument");

        mh_fire.SetActive(false);
        _used = false;
    }

    private void OnMouseDown()
    {
        // Grabbing the torch again cancels a drop-back return in progress, but not the return
        // after a weld, which alone clears _used (and starts IEDone after the third).
        if (!_used) StopCoroutine("IEDroped");
        _time = 0f;
        c_arrows.DiectivArrow();
        C_Audio.f_PlayOneShot((int)E_Audios.PopSound);
    }

    private void OnMouseDrag()
    {
        if(!_used)
        {
            Vector3 _mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            _mousePos.z = 7;

            transform.position = _mousePos;

            // The ray starts at mh_ray and runs along the torch's forward axis for up to 10 units.
            Ray _ray = new Ray(mh_ray.position, transform.forward);
            RaycastHit _hit;
            if (Physics.Raycast(_ray, out _hit, 10f))
            {
                if (_hit.collider.CompareTag("Crack"))
                {
                    // Grows 2 per second while the ray is on a crack, so a weld starts after about
                    // 0.5 s. A miss resets it, but a hit on a non-crack collider does not.
                    _time += 2 * Time.deltaTime;
                    if(_time > 1f)
                    {
                        c_crack = _hit.collider.gameObject.GetComponent<C_Crack>();
                        // The weld spot is offset from the crack by +0.8 in x and -0.38 in y, at
                        // the torch's own z. IEUsed sets _used on its first, synchronous step, so
                        // no second weld can start while this one runs.
                        _posUsed = new Vector3(_hit.collider.gameObject.transform.position.x + 0.8f, _hit.collider.gameObject.transform.position.y - 0.38f, transform.position.z);
                        StartCoroutine("IEUsed");
                    }
                }
            }
            else
                _time = 0f;
        }
    }

    private void OnMouseUp()
    {
        // Letting go while no weld is running sends the torch back to rest.
        if (!_used)
            StartCoroutine("IEDroped");
    }

    IEnumerator IEUsed()
    {
        float _step = 0f;
        _used = true;
        // The approach lasts one second, with step rising 1 per second and Lerp at 3×deltaTime.
        while (_step < 1f)
        {
            _step += 1f * Time.deltaTime;
            transform.position = Vector3.Lerp(transform.position, _posUsed, 3 * Time.deltaTime);
            yield return null;
        }

        mh_fire.SetActive(true);

        c_crack.Clear();

        C_Audio.f_SetPeriod((int)E_Audios.Bonfire, 2.49f);

        // The flame frame index advances 8 per second. The loop lasts about 3.3 s at step 0.3 per
        // second, and the looped audio is played on each frame.
        float _idSprite = 0f;

        _step = 0f;
        while (_step < 1f)
        {
            C_Audio.f_PlayPeriod();
            _step += 0.3f * Time.deltaTime;
            transform.position = Vector3.Lerp(transform.position, new Vector3(_posUsed.x - 0.2f, _posUsed.y, _posUsed.z), 0.8f * Time.deltaTime);

            _idSprite += 8 * Time.deltaTime;
            // Index wraps at Length; both sprite arrays need the same length.
            if (_idSprite >= ms_fairSprite.Length)
                _idSprite = 0f;
            mh_fairSpriteRenderer.sprite = ms_fairSprite[(int)_idSprite];
            mh_iscraSpriteRenderer.sprite = ms_iscraSprite[(int)_idSprite];
            yield return null;
        }
        C_Audio.f_StopPeriod();

        mh_fire.SetActive(false);

        // The crack and the dwell time are cleared, so the next weld needs a fresh half second on
        // a crack.
        c_crack = null;
        _time = 0f;

        _count++;

        C_Audio.f_PlayOneShot((int)E_Audios.ButtonClick);

        // The first two welds get a particle burst at the torch, and the third calls NextPlayer
        // instead.
        if (_count < 3)
        {
            c_particle.ActivParticle(transform.position, 0.1f);
        }
        else
        {
            c_particle.NextPlayer();
        }

        StartCoroutine("IEDroped");
    }

    IEnumerator IEActivInstrument()
    {
        C_Audio.f_PlayOneShot((int)E_Audios.TakeInstrument);
        float _step = 0f;
        while (_step < 1f)
        {
            _step += 1f * Time.deltaTime;
            transform.localPosition = new Vector3(ac_xPosStart.Evaluate(_step), 0f, -3.1f);
            transform.localScale = new Vector3(ac_scaleStart.Evaluate(_step), ac_scaleStart.Evaluate(_step), 1f);
            yield return null;
        }
        // The rest spot is saved as key 1 of the return curves. IEDroped later puts the current
        // spot in key 0 and evaluates from 0 to 1 to get back here.
        Keyframe _xPos = new Keyframe(1f, transform.localPosition.x);
        Keyframe _yPos = new Keyframe(1f, transform.localPosition.y);
        ac_returnX.MoveKey(1, _xPos);
        ac_returnY.MoveKey(1, _yPos);

        _used = false;

        c_arrows.ActivArrow(mh_arrowParent);
    }

    IEnumerator IEDroped()
    {
        C_Audio.f_PlayOneShot((int)E_Audios.PopSound);
        // The return takes 0.5 s, with step rising 2 per second.
        Keyframe _xPos = new Keyframe(0f, transform.localPosition.x);
        Keyframe _yPos = new Keyframe(0f, transform.localPosition.y);
        ac_returnX.MoveKey(0, _xPos);
        ac_returnY.MoveKey(0, _yPos);
        float _step = 0f;
        while (_step < 1f)
        {
            _step += 2f * Time.deltaTime;
            transform.localPosition = new Vector3(ac_returnX.Evaluate(_step), ac_returnY.Evaluate(_step), 0f);
            yield return null;
        }
        _used = false;
        // After the third weld _used stays true, so the torch cannot be dragged before IEDone
        // flies it out.
        if(_count == 3)
        {
            _used = true;
            StartCoroutine("IEDone");
        }
    }

    IEnumerator IEDone()
    {
        C_Audio.f_PlayOneShot((int)E_Audios.Rustle);

        // The value 1 identifies this instrument to the controller. The x and scale curves then
        // run backward over 1.25 s.
        c_repairAircraftController.DoneWorkInstrument( 1 );

        float _step = 1f;

        while (_step > 0f)
        {
            _step -= 0.8f * Time.deltaTime;
            transform.localPosition = new Vector3(ac_xPosStart.Evaluate(_step), 0f, -3.1f);
            transform.localScale = new Vector3(ac_scaleDone.Evaluate(_step), ac_scaleDone.Evaluate(_step), 1f);
            yield return null;
        }

        gameObject.SetActive(false);
    }
}
