/*
 * Runs the fuel tool: it slides in, the player carries it onto the aircraft's fuel point, holds
 * the mouse on it to pour, and then it slides away. StartGame resets the state and starts
 * IEActivInstrument, which ends by storing the resting position as key 1 of the shared return
 * curves. While the tool is carried, Update makes it follow the cursor and counts down hover time
 * over "TriggerFuel"; IEUsed then attaches it. Holding the mouse on "FuelInstrument" drains _fuel
 * and turns the gauge, and a release once it is full runs IEDone. A release earlier, while
 * carrying, runs IEDroped, which glides the tool back from key 0 to key 1. The flags _activ, _used
 * and _done decide which branch of Update runs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class C_FouelInstrument : MonoBehaviour
{
    [SerializeField] private C_RepairAircraftController      c_repairAircraftController;
    [SerializeField] private C_Arrows                        c_arrows;
    [SerializeField] private C_Particle                      c_particle;
    [SerializeField] private GameObject                      mh_fuel;
    [SerializeField] private GameObject                      mh_bak;
             private Vector3                                 _pos;
    [SerializeField] private GameObject                      mh_triggerFuel;
    [SerializeField] private GameObject                      mh_triggerStart;
    [SerializeField] private Transform                       mh_arrow;
    [SerializeField] private BoxCollider                     mh_boxCollider;
    [SerializeField] private BoxCollider                     mh_trigger;
             /// <summary>
             /// True only while the player is carrying the tool, from OnMouseDown until a release
             /// or a drop.
             /// </summary>
             private bool                                    _activ;
    [SerializeField] private SpriteRenderer                  mh_fuelSpriteRenderer;
    [SerializeField] private Sprite[]                        ms_fuelSprite;
             /// <summary>
             /// Set once pouring passes -0.9; the release branch in Update and IEDone both set it.
             /// </summary>
             private bool                                    _done;
             /// <summary>
             /// Set at the start of IEUsed, which turns off carrying and turns on the pouring
             /// branch in Update.
             /// </summary>
             private bool                                    _used;
             /// <summary>
             /// Countdown in seconds for hovering over "TriggerFuel", reset to 1 on each pickup.
             /// </summary>
             private float                                   _time;
        
    [SerializeField]
    private AnimationCurve                                ac_xPosStart;
    [SerializeField]
    private AnimationCurve                                ac_scaleStart;
    [SerializeField]
    private AnimationCurve                                ac_scaleDone;
    [SerializeField]
    private AnimationCurve                                ac_returnX;
    /// <summary>
    /// ac_returnX and ac_returnY need at least two keys. Key 0 is rewritten with the release point
    /// and key 1 with the resting point, so each glide runs from where the tool was let go back to
    /// where it slid in.
    /// </summary>
    [SerializeField]
    private AnimationCurve                                ac_returnY;
             /// <summary>
             /// Pour level, read from the gauge arrow's rotation z at pickup and lowered while
             /// pouring until it passes -0.9.
             /// </summary>
             private float                                   _fuel;
             /// <summary>
             /// Float frame counter; the cast to int picks the flow sprite.
             /// </summary>
             private float                                   _fuelSpriteId;

    public  void StartGame()
    {
        // Same y and z that IEActivInstrument keeps during the slide-in, so the first frame does
        // not jump.
        transform.localPosition = new Vector3(0.2f, -0.67f, -3.1f);
        transform.localScale    = new Vector3(0.5f, 0.5f, 1f);
        mh_arrow.localRotation = new Quaternion(0f, 0f, 0.8f, 1f);
        mh_fuel.SetActive(false);
        _activ                  = false;
        _done                   = false;
        _used                   = false;
        mh_boxCollider.enabled  = true;
        // Stays off until the slide-in finishes, so the trigger only works once the tool is at
        // rest.
        mh_trigger.enabled      = false;
        _fuel                 = 0f;
        _fuelSpriteId         = 0f;

        StartCoroutine("IEActivInstrument");
    }

    private void OnMouseDown()
    {
        // Ignores clicks while the tool is already carried or is attached to the aircraft.
        if(_activ == false && _used == false)
        {
            _time = 1f;
            _activ = true;
            // Pouring continues from the arrow's current angle rather than from a fixed start
            // value.
            _fuel = mh_arrow.localRotation.z;
            // Turned off while carrying; IEDroped and IEUsed turn it back on at the end of their
            // glides.
            mh_boxCollider.enabled = false;
            C_Audio.f_PlayOneShot((int)E_Audios.TakeInstrument);
        }
    }

    private void Update()
    {
        if (_activ == true && _used == false)
        {
            // Dragging past local y 1 ends the carry and sends the tool back, just as a release
            // would.
            if (transform.localPosition.y < 1f)
            {
                _pos        = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                // The cursor point is forced to z 7, so the tool moves at a fixed depth in front
                // of the camera.
                _pos.z      = 7f;
                transform.position = _pos;
            }
            else
            {
                _activ = false;
                StartCoroutine("IEDroped");
            }

            if (Input.GetMouseButtonUp(0))
            {
                mh_fuel.SetActive(false);
                _activ = false;
                if(_done == false)
                {
                    StartCoroutine("IEDroped");
                }
                else
                {
                    StartCoroutine("IEDone");
                }

            }

            // The countdown runs only on frames when the ray hits "TriggerFuel" and is not
            // restored on leaving. For example, 0.4 s of hovering, a move away and 0.6 s more will
            // attach the tool.
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            if (Physics.Raycast(ray, out hit, 100))
            {
                if(hit.collider.gameObject.name == "TriggerFuel")
                {
                    _time -= 1f * Time.deltaTime;
                    if(_time < 0f)
                    {
                        C_Audio.f_SetPeriod(51, 1.3f);
                        // StartCoroutine runs IEUsed up to its first yield at once, so _used is
                        // already true and this carrying block is skipped from the next frame on.
                        StartCoroutine("IEUsed");
                    }
                }
            }
        }

        if (_used == true && _done == false)
        {
            // The _fuel check stops the draining branch once the level passes -0.9, so the
            // full-tank branch below runs only in the frame that crosses it.
            if (Input.GetMouseButton(0) && _fuel > -0.9f)
            {
                Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                RaycastHit hit;
                if (Physics.Raycast(ray, out hit, 100))
                {
                    if (hit.collider.gameObject.name == "FuelInstrument")
                    {
                        C_Audio.f_PlayPeriod();
                        // Lowers the level by 0.2 per second of holding, so a drop of 1.0 in _fuel
                        // takes 5 seconds.
                        _fuel -= 0.2f * Time.deltaTime;
                        if(_fuel > -0.9f)
                        {
                            mh_arrow.localRotation = new Quaternion(0f, 0f, _fuel, 1f);
                            mh_fuel.SetActive(true);
                            // The flow sprite cycles at 8 frames per second over indices 0 to 2,
                            // so ms_fuelSprite needs at least three entries. The reset happens
                            // once the index reaches 3.
                            _fuelSpriteId += 8f * Time.deltaTime;
                            if (_fuelSpriteId >= 3f) { _fuelSpriteId = 0f; }
                            mh_fuelSpriteRenderer.sprite = ms_fuelSprite[(int)_fuelSpriteId];
                        }
                        else if(_fuel < -0.9f)
                        {
                            C_Audio.f_StopPeriod();
                            transform.parent = mh_triggerStart.transform;
                            c_particle.ActivParticle(mh_bak.transform.position, -0.5f);
                            mh_fuel.SetActive(false);
                        }
                    }
                }
            }

            // If the tool is released before it is full, it stays attached and the player can hold
            // again to keep pouring.
            if (Input.GetMouseButtonUp(0))
            {
                C_Audio.f_StopPeriod();
                mh_fuel.SetActive(false);
                if (_fuel < -0.9f)
                {
                    _done = true;
                    transform.parent = mh_triggerStart.transform;
                    c_particle.ActivParticle(mh_bak.transform.position, -0.5f);
                    // IEDone is started only from here after pouring; the parent is already
                    // mh_triggerStart, so its return glide uses that space.
                    StartCoroutine("IEDone");
                }
            }
        }

    }

    #region Instrument
    /// <summary>
    /// The slide-in takes 1.25 s at 0.8 per second, with x and scale taken from the start curves
    /// and y and z fixed. Afterwards the final position becomes key 1 of both return curves, the
    /// trigger is enabled and the hint arrow points at the tank.
    /// </summary>
    private IEnumerator IEActivInstrument()
    {
        C_Audio.f_PlayOneShot((int)E_Audios.OPorch);
        float _step = 0f;
        while (_step < 1f)
        {
            _step += 0.8f * Time.deltaTime;
            transform.localPosition = new Vector3(ac_xPosStart.Evaluate(_step), -0.67f, -3.1f);
            transform.localScale = new Vector3(ac_scaleStart.Evaluate(_step), ac_scaleStart.Evaluate(_step), 1f);
            yield return null;
        }
        Keyframe _xPos = new Keyframe(1, transform.localPosition.x);
        Keyframe _yPos = new Keyframe(1, transform.localPosition.y);
        ac_returnX.MoveKey(1, _xPos);
        ac_returnY.MoveKey(1, _yPos);
        mh_trigger.enabled = true;

        c_arrows.ActivArrow(mh_bak);
    }

    /// <summary>
    /// Glides the tool from its release point (key 0) back to the resting point (key 1) in 0.5 s,
    /// with local z set to 0. The collider is enabled again at the end so the tool can be picked up
    /// anew.
    /// </summary>
    private IEnumerator IEDroped()
    {
        C_Audio.f_PlayOneShot(21);
        Keyframe _xPos = new Keyframe(0f, transform.localPosition.x);
        Keyframe _yPos = new Keyframe(0f, transform.localPosition.y);
        ac_returnX.MoveKey(0, _xPos);
        ac_returnY.MoveKey(0, _yPos);
        mh_fuel.SetActive(false);
        float _step = 0f;

        while (_step < 1f)
        {
            _step += 2f * Time.deltaTime;
            transform.localPosition = new Vector3(ac_returnX.Evaluate(_step), ac_returnY.Evaluate(_step), 0f);
            yield return null;
        }
        mh_fuel.SetActive(false);
        mh_boxCollider.enabled  = true;
    }

    /// <summary>
    /// Hides the tank and glides the tool back in 0.5 s. It then reports work id 3 to the
    /// controller, which is this tool's case in SelectionInstrument and its index in the icon
    /// array. Finally it plays ac_xPosStart backwards from 1 to 0 over 1.25 s, shrinks the tool
    /// along ac_scaleDone, and deactivates the object.
    /// </summary>
    private IEnumerator IEDone()
    {
        _done = true;
        mh_fuel.SetActive(false);
        c_repairAircraftController.mh_bakTransform.SetActive(false);
        Keyframe _xPos          = new Keyframe(0f, transform.localPosition.x);
        Keyframe _yPos          = new Keyframe(0f, transform.localPosition.y);
        ac_returnX.MoveKey(0, _xPos);
        ac_returnY.MoveKey(0, _yPos);
        mh_fuel.SetActive(false);
        float _step             = 0f;

        while (_step < 1f)
        {
            _step               += 2f * Time.deltaTime;
            transform.localPosition = new Vector3(ac_returnX.Evaluate(_step), ac_returnY.Evaluate(_step), 0f);
            yield return null;
        }

        c_repairAircraftController.DoneWorkInstrument(3);
        C_Audio.f_PlayOneShot((int)E_Audios.Rustle);
        _step = 1f;
        while (_step > 0f)
        {
            _step               -= 0.8f * Time.deltaTime;
            transform.localPosition = new Vector3(ac_xPosStart.Evaluate(_step), -0.67f, -3.1f);
            transform.localScale    = new Vector3(ac_scaleDone.Evaluate(_step), ac_scaleDone.Evaluate(_step), 1f);
            yield return null;
        }
        this.gameObject.SetActive(false);

    }

    /// <summary>
    /// Sets _used first so Update stops carrying, then reparents the tool to the fuel point, which
    /// the controller places for each aircraft.
    /// </summary>
    private IEnumerator IEUsed()
    {
        _used = true;
        c_arrows.DiectivArrow();
        transform.parent        = mh_triggerFuel.transform;
        float _step             = 0f;
        while (_step < 1f)
        {
            _step               += 1.8f * Time.deltaTime;
            // Each frame moves a share of 4 times deltaTime of the remaining distance, so the tool
            // eases in. At 60 fps this is about 0.067 per frame, and after the loop's roughly 33
            // frames about a tenth of the gap is left.
            transform.localPosition = Vector3.Lerp(transform.localPosition, new Vector3(0.01f, -0.145f, transform.localPosition.z), 4f * Time.deltaTime);
            yield return null;
        }
        // OnMouseDown ignores the collider now that _used is true, but the raycasts in Update can
        // hit it again.
        mh_boxCollider.enabled  = true;

    }
    #endregion

}
