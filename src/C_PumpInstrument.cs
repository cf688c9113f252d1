/*
 * Runs the pump tool. StartGame sets the parent and gauge back to their start and slides the tool
 * in; afterwards the resting position becomes key 1 of the return curves and dragging is allowed.
 * While it is being dragged, more than one second of overlap with a collider tagged "Aircraft"
 * starts IEUsed, which attaches the tool to the wheel. Continued dragging then turns the gauge
 * arrow until its rotation z reaches 0.6. The mouse-up that follows runs IEDone, which reports
 * work id 2. Here _activ means locked: it is true during the slide-in and after pumping ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class C_PumpInstrument : MonoBehaviour
{
    [SerializeField] private C_RepairAircraftController        c_repairAircraftController;
    [SerializeField] private C_Arrows                          c_arrows;
    [SerializeField] private C_Particle                        c_particle;
    [SerializeField] private GameObject                        mh_whell;
    [SerializeField] private GameObject                        mh_parent;
    /// <summary>
    /// Wheel sprite index taken from the arrow's z band. Between bands it keeps its last value, so
    /// a z of 0.2 still shows sprite 1.
    /// </summary>
    private int                                              _count;
    private bool                                             _activ;
    [SerializeField] private Transform                         mh_arrow;
    [SerializeField]
    private AnimationCurve                                   ac_xPosStart;
    [SerializeField]
    private AnimationCurve                                   ac_scaleStart;
    [SerializeField]
    private AnimationCurve                                   ac_scaleDone;
    [SerializeField]
    private AnimationCurve                                   ac_returnX;
    [SerializeField]
    private AnimationCurve                                   ac_returnY;
    [SerializeField] private SpriteRenderer                    mh_wheelSpriteRenderer;
    [SerializeField] private Sprite[]                          ms_wheelSprite;
    private bool                                             _used;
    /// <summary>
    /// Shared by OnTriggerStay and OnMouseDrag and reset only in StartGame. It has already passed 1
    /// when the tool attaches, so the gauge starts turning on the first drag frame.
    /// </summary>
    private float                                            _time;


    public void StartGame()
    {
        transform.parent        = mh_parent.transform;
        transform.localPosition = new Vector3(0.25f, -0.23f, -3.1f);
        transform.localScale    = new Vector3(0.5f, 0.5f, 1f);
        // The start z of -0.7 lies below the lowest sprite band, so sprite 0 set below stays until
        // the arrow enters a band.
        mh_arrow.localRotation = new Quaternion(0f, 0f, -0.7f, 1f);
        _count = 0;
        // Locks dragging until IEActivInstrument finishes the slide-in.
        _activ = true;
        _used = false;
        _time = 0f;
        mh_wheelSpriteRenderer.sprite = ms_wheelSprite[0];

        StartCoroutine("IEActivInstrument");
    }

    private void OnMouseDown()
    {
        C_Audio.f_PlayOneShot((int)E_Audios.PopSound);
        // Runs on every press, before OnMouseDrag starts and OnMouseUp stops the period sound.
        C_Audio.f_SetPeriod(50, 14.9f);
    }

    private void OnMouseDrag()
    {
        // Follows the cursor at a fixed depth of z 7 only while the tool is free: slid in but not
        // yet attached.
        if(_used == false && _activ == false)
        {
            Vector3 _pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            _pos.z = 7f;
            transform.position = _pos;
        }
        

        if (_activ == false && _used == true)
        {
            C_Audio.f_PlayPeriod();
            _time += 1f * Time.deltaTime;
            if (_time > 1f)
            {
                // The arrow turns 30 degrees per second about z until its rotation z reaches 0.6,
                // and the three bands below choose wheel sprites 0, 1 and 2. ms_wheelSprite
                // therefore needs at least three entries.
                if (mh_arrow.localRotation.z < 0.6f)
                {
                    mh_arrow.Rotate(Vector3.forward * 30f * Time.deltaTime);
                    if (mh_arrow.localRotation.z < -0.4f && mh_arrow.localRotation.z > -0.5f)
                    {
                        _count = 0;
                    }
                    else if (mh_arrow.localRotation.z < 0f && mh_arrow.localRotation.z > -0.1f)
                    {
                        _count = 1;
                    }
                    else if (mh_arrow.localRotation.z < 0.6f && mh_arrow.localRotation.z > 0.4f)
                    {
                        _count = 2;
                    }

                    mh_wheelSpriteRenderer.sprite = ms_wheelSprite[_count];
                }
                else
                {
                    C_Audio.f_StopPeriod();
                    Invoke("f_PlaySountParticle", 0.13f);
                    // Locking here stops both drag branches, so this end branch runs once, and the
                    // next release goes to IEDone.
                    _activ = true;
                    c_particle.ActivParticle(mh_whell.transform.position, -0.5f);
                }
            }
        }         
    }

    private void f_PlaySountParticle()
    {
        C_Audio.f_PlayOneShot(13);
    }

    /// <summary>
    /// A release before attaching sends the tool back and a release after pumping finishes it. A
    /// release while attached but unfinished does nothing, and the tool stays on the wheel.
    /// </summary>
    private void OnMouseUp()
    {
        C_Audio.f_StopPeriod();
        if(_used == false && _activ == false)
        {
            StartCoroutine("IEDropped");
        }
        else if(_used == true&& _activ == true)
        {
            StartCoroutine("IEDone");
        }
    }

    private void OnTriggerStay(Collider other)
    {
        if(_used == false && _activ == false)
        {
            if(other.CompareTag("Aircraft"))
            {
                // Counts only the time spent overlapping the aircraft and keeps the count when the
                // tool leaves, so short touches add up.
                _time += 1f * Time.deltaTime;
                if(_time > 1f)
                {
                    StartCoroutine("IEUsed");
                    // _used is set right after the coroutine starts; IEUsed does not read it, so
                    // the order has no effect.
                    _used = true;
                }
            }
        }
    }

    #region Instrument
    /// <summary>
    /// Glides the tool from its release point (key 0) back to its resting point (key 1) in 0.5 s,
    /// with local z set to 0. Dragging works again at once, since _activ and _used were not
    /// changed.
    /// </summary>
    private IEnumerator IEDropped()
    {
        Keyframe _xPos = new Keyframe(0f, transform.localPosition.x);
        Keyframe _yPos = new Keyframe(0f, transform.localPosition.y);
        ac_returnX.MoveKey(0, _xPos);
        ac_returnY.MoveKey(0, _yPos);
        C_Audio.f_PlayOneShot(36);
        float _step = 0f;

        while (_step < 1f)
        {
            _step += 2f * Time.deltaTime;
            transform.localPosition    = new Vector3(ac_returnX.Evaluate(_step), ac_returnY.Evaluate(_step), 0f);
            yield return null;
        }
    }

    /// <summary>
    /// Removes the hint arrow, reparents the tool to the wheel and eases it toward a fixed local
    /// offset for 0.5 s; each frame covers 4 times deltaTime of the remaining gap.
    /// </summary>
    private IEnumerator IEUsed()
    {
        c_arrows.DiectivArrow();
        transform.parent        = mh_whell.transform;
        float _step             = 0f;

        C_Audio.f_PlayOneShot(44);
        while (_step < 1f)
        {
            _step               += 2f * Time.deltaTime;
            transform.localPosition = Vector3.Lerp(transform.localPosition, new Vector3(0.79f, -0.006f, -1.55f), 4f * Time.deltaTime);
            yield return null;
        }
    }

    /// <summary>
    /// The slide-in takes 1.25 s along ac_xPosStart and ac_scaleStart with y and z fixed. The final
    /// spot becomes key 1 of the return curves, and then dragging is unlocked and the hint arrow
    /// points at the wheel.
    /// </summary>
    private IEnumerator IEActivInstrument()
    {
        float _step             = 0f;
        while(_step < 1f)
        {
            _step += 0.8f * Time.deltaTime;
            transform.localPosition = new Vector3(ac_xPosStart.Evaluate(_step), -0.23f, -3.1f);
            transform.localScale    = new Vector3(ac_scaleStart.Evaluate(_step), ac_scaleStart.Evaluate(_step), 1f);
            yield return null;
        }
        Keyframe _xPos          = new Keyframe(1, transform.localPosition.x);
        Keyframe _yPos          = new Keyframe(1, transform.localPosition.y);
        ac_returnX.MoveKey(1, _xPos);
        ac_returnY.MoveKey(1, _yPos);
        _activ                  = false;

        c_arrows.ActivArrow(mh_whell);
    }

    private IEnumerator IEDone()
    {
        // Reparented back to mh_parent before the key is captured, so the return curve starts from
        // a position in the right parent space. _used false keeps a later release from starting
        // IEDone again.
        _used = false;
        c_particle.NextPlayer();
        transform.parent        = mh_parent.transform;
        Keyframe _xPos          = new Keyframe(0f, transform.localPosition.x);
        Keyframe _yPos          = new Keyframe(0f, transform.localPosition.y);
        ac_returnX.MoveKey(0, _xPos);
        ac_returnY.MoveKey(0, _yPos);
        float _step             = 0f;
        
        while (_step < 1f)
        {
            _step               += 2f * Time.deltaTime;
            transform.localPosition = new Vector3(ac_returnX.Evaluate(_step), ac_returnY.Evaluate(_step), 0f);
            yield return null;
        }
        // Id 2 is the pump's case in SelectionInstrument and the index of its icon in
        // c_instrument.
        c_repairAircraftController.DoneWorkInstrument(2);

        // Plays the start curve backwards over 1.25 s while shrinking along ac_scaleDone, then
        // deactivates the object.
        _step = 1f;
        while (_step > 0f)
        {
            _step               -= 0.8f * Time.deltaTime;
            transform.localPosition = new Vector3(ac_xPosStart.Evaluate(_step), -0.23f, -3.1f);
            transform.localScale    = new Vector3(ac_scaleDone.Evaluate(_step), ac_scaleDone.Evaluate(_step), 1f);
            yield return null;
        }
        this.gameObject.SetActive(false);
    }
    #endregion
}
