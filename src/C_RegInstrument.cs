/*
 * Runs the cloth step that dries water drops off the aircraft. After a slide-in along start curves
 * it enables its own collider and the aircraft's, and stores its resting spot as the end key of
 * the return curves. A press on the cloth lets Update drag it with the pointer while the button is
 * held; a ray that hits an object named Aircraft plays looping audio and, about every third of a
 * second, fades the drop sprites by 0.1 alpha if the cloth has moved sideways. Releasing flies the
 * cloth back, and once the drops are fully faded it hands over to the next instrument and leaves.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class C_RegInstrument : MonoBehaviour
{
    [SerializeField]
    private C_WashingAircraft c_washingAircraft;
    [SerializeField]
    private C_Particle c_particle;

    [SerializeField]
    private BoxCollider mh_regCollider;
    [SerializeField]
    private BoxCollider mh_aircraftCollider;
    [SerializeField]
    private GameObject mh_drops;

    [SerializeField]
    private SpriteRenderer[] mh_dropSpriteRenderer;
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
    /// <summary>
    /// One shared tint for every drop sprite; its alpha is the drying progress, from 1 at StartGame
    /// down to 0.
    /// </summary>
    private Color _color;

    private Vector3 _pos;

    /// <summary>
    /// Cloth position at the grab or at the last fade; Update compares it to demand sideways
    /// movement between fades.
    /// </summary>
    private Vector3 _usedPos;

    /// <summary>
    /// Update does nothing until StartGame sets _activ. _used is true only between a press on the
    /// cloth and the button release.
    /// </summary>
    private bool _activ;
    private bool _used;

    /// <summary>
    /// Contact time on the aircraft, grown at 3 per second and reset after each check, so checks
    /// come about 0.33 seconds apart.
    /// </summary>
    private float _time;
    /// <summary>
    /// Marks that the looping sound has been started during the current contact; it is cleared
    /// whenever contact or the drag ends.
    /// </summary>
    private bool _activSaund;

    public void StartGame()
    {
        C_Audio.f_SetPeriod(55, 0.55f);
        transform.localPosition = new Vector3(0.23f, -0.77f, -3.1f);
        transform.localScale = new Vector3(0.6f, 0.6f, 1);
        _activ = true;
        _used = false;
        _activSaund = false;
        _color = new Color(1, 1, 1, 1);
        for (int a = 0; a < mh_dropSpriteRenderer.Length; a++)
        {
            mh_dropSpriteRenderer[a].color = _color;
        }
        StartCoroutine("IEActivInstrument");
    }


    private void OnMouseDown()
    {
        // Halts a return or slide-in still running, so it does not overwrite the drag position.
        StopAllCoroutines();
        // Starting from the grab point means the first fade needs the cloth to have moved sideways
        // from where it was picked up.
        _usedPos = transform.localPosition;
        _used = true;
        _time = 0;
        mh_regCollider.enabled = false;
        C_Audio.f_SetPeriod(55, 0.55f);
        C_Audio.f_PlayOneShot((int)E_Audios.PopSound);
    }

    private void Update()
    {
        if (_activ)
        {
            if (_used)
            {
                if (Input.GetMouseButton(0))
                {
                    // The cloth follows the pointer at depth 4, and a camera ray through the
                    // pointer decides whether it is over the aircraft.
                    _pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                    _pos.z = 4;
                    transform.position = _pos;
                    Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                    RaycastHit hit;
                    if (Physics.Raycast(ray, out hit, 100))
                    {
                        // The aircraft is matched by object name, not by tag.
                        if (hit.collider.name == "Aircraft")
                        {
                            C_Audio.f_PlayPeriod();
                            if (!_activSaund)
                            {
                                C_Audio.f_PlayPeriod();
                                _activSaund = true;
                            }
                            _time += 3 * Time.deltaTime;
                            if (_time > 1)                           
                            {
                                // Alpha only drops if the cloth has moved horizontally since the
                                // last check, so holding it still does not dry anything. Ten
                                // checks (1.0 in steps of 0.1) clear the drops, and once they are
                                // clear nothing more is dried.
                                if (_usedPos.x != transform.localPosition.x && _color.a > 0)
                                { 
                                    _usedPos = transform.localPosition;
                                    _color.a -= 0.1f;

                                    if (_color.a > 0)
                                    {
                                        for (int a = 0; a < mh_dropSpriteRenderer.Length; a++)
                                        {
                                            mh_dropSpriteRenderer[a].color = _color;
                                        }                                       
                                    }
                                    else if (_color.a <= 0)
                                    {
                                        // At zero alpha the drop object is hidden instead of
                                        // recoloured, and NextPlayer is called once, since the
                                        // alpha test above blocks further fades.
                                        c_particle.NextPlayer();
                                        mh_drops.SetActive(false);
                                    }
                                }                                
                                // The timer restarts after every check, moved or not, so holding
                                // still only skips that fade.
                                _time = 0;
                            }
                        }
                        else
                        {
                            C_Audio.f_StopPeriod();
                            _activSaund = false;
                        }
                    }
                    else
                    {
                        C_Audio.f_StopPeriod();
                        _activSaund = false;
                    }
                }
                // Release stops the sound, ends the drag, re-enables the collider so the cloth can
                // be grabbed again, and starts the flight back.
                if (Input.GetMouseButtonUp(0))
                {
                    C_Audio.f_StopPeriod();
                    _activSaund = false;
                    _used = false;
                    mh_regCollider.enabled = true;
                    StartCoroutine("IEDropped");
                }
            }
        }
    }

    private IEnumerator IEActivInstrument()
    {
        C_Audio.f_PlayOneShot((int)E_Audios.PopSound);
        float _step = 0;
        while (_step < 1)
        {
            _step += 1 * Time.deltaTime;
            transform.localPosition = new Vector3(ac_xPosStart.Evaluate(_step), -0.77f, -3.1f);
            transform.localScale = new Vector3(ac_scaleStart.Evaluate(_step), ac_scaleStart.Evaluate(_step), 1);
            yield return null;
        }

        Keyframe _xPos = new Keyframe(1, transform.localPosition.x);
        Keyframe _yPos = new Keyframe(1, transform.localPosition.y);

        // Storing the resting spot as key 1 makes every return end where the cloth arrived.
        ac_returnX.MoveKey(1, _xPos);
        ac_returnY.MoveKey(1, _yPos);
        mh_regCollider.enabled = true;
        // The aircraft collider is enabled only here, so rays cannot find the aircraft before the
        // cloth has arrived.
        mh_aircraftCollider.enabled = true;
    }

    private IEnumerator IEDropped()
    {
        Keyframe _xPos = new Keyframe(0, transform.localPosition.x);
        Keyframe _yPos = new Keyframe(0, transform.localPosition.y);

        // Key 0 becomes the release point, so the half-second return starts where the cloth was
        // dropped.
        ac_returnX.MoveKey(0, _xPos);
        ac_returnY.MoveKey(0, _yPos);
        C_Audio.f_PlayOneShot((int)E_Audios.PopSound);
        float _step = 0;
        while (_step < 1)
        {
            _step += 2 * Time.deltaTime;
            transform.localPosition = new Vector3(ac_returnX.Evaluate(_step), ac_returnY.Evaluate(_step), 0);
            yield return null;
        }
        // Completion is checked only after the return ends, so the cloth must be released and back
        // home before it leaves.
        if (_color.a <= 0)
        {
            // The finished cloth can no longer be grabbed, which would stop it leaving and end it
            // again.
            mh_regCollider.enabled = false;
            StartCoroutine("IEDiectivGame");
        }    
    }

    private IEnumerator IEDiectivGame()
    {
        // NextInstrument runs as the exit starts; the exit takes about 1.25 seconds at 0.8 per
        // second.
        c_washingAircraft.NextInstrument();
        C_Audio.f_PlayOneShot(13);
        float _step = 1;
        while (_step > 0)
        {
            _step -= 0.8f * Time.deltaTime;
            transform.localPosition = new Vector3(ac_xPosStart.Evaluate(_step), -0.77f, -3.1f);
            transform.localScale = new Vector3(ac_scaleDone.Evaluate(_step), ac_scaleDone.Evaluate(_step), 1);
            yield return null;
        }
        gameObject.SetActive(false);
    }
}
