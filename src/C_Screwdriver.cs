/*
 * Drives a screwdriver tool that is dragged over bolts. IEActivGame slides it in and records its
 * rest spot. Update lets the player pick it up and move it with the cursor; pointing mh_luch at a
 * Bolt-tagged collider for over a second starts Work on that bolt. Work flies the tool to the bolt
 * while animating a sprite, and the bolt calling DoneWork sends it back through IEReturn. After
 * the fifth DoneWork, IEReturn notifies the particle and cabina controllers and removes the tool.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class C_Screwdriver : MonoBehaviour
{
    [SerializeField] private C_CabinaController c_cabinaController;
    [SerializeField] private C_Bolt[] c_bolt;
    [SerializeField] private C_Arrows c_arrows;
    [SerializeField] private C_Particle c_particle;
    [SerializeField] GameObject[] mh_bolt;
    [SerializeField] GameObject mh_startParent, mh_workParent;
    [SerializeField] Transform mh_luch;
    /// <summary>
    /// ac_returnX and ac_returnY are rewritten at run time: key 1 holds the rest spot from
    /// IEActivGame and key 0 the position at each return, so both need at least two keys.
    /// </summary>
    [SerializeField] AnimationCurve ac_moveStart, ac_startScale, ac_scaleDone, ac_returnX, ac_returnY;
    [SerializeField] BoxCollider mh_boxCollider;
    [SerializeField] SpriteRenderer mh_cverloSpriteRenderer;
    [SerializeField] Sprite[] ms_cverloSprite;
    private AnimationCurve ac_workX, ac_workY;
    /// <summary>
    /// Template keys reused by Work. Only their values are replaced, so the times stay 0 and 1 and
    /// each work curve runs from the current spot to the bolt over one step.
    /// </summary>
    private Keyframe _startX = new Keyframe(0f, 1f), _startY = new Keyframe(0f, 1f), _donetX = new Keyframe(1f, 1f), _donetY = new Keyframe(1f, 1f);
    private C_Bolt _bolt;
    private Vector3 _pos;
    /// <summary>
    /// _time accumulates the seconds the aim ray keeps hitting a bolt.
    /// </summary>
    private float _step, _time;
    private bool _activ, _used;
    private int _count;
    public void StartGame()
    {
        transform.parent = mh_startParent.transform;
        transform.localPosition = new Vector3(0.23f, -0.08f, -3.1f);
        transform.localScale = new Vector3(0.7f, 0.7f, 1f);

        _activ = false;
        _time = 0;
        _count = 0;
        for (int i = 0; i < c_bolt.Length; i++)
        {
            c_bolt[i].ActivBolt();
        }
        mh_boxCollider.size = new Vector3(0.65f, 0.5f, 0.1f);
        mh_boxCollider.center = new Vector3(-0.1f, 0.1f, 0f);
        StartCoroutine(IEActivGame());
    }
    public void Work(float x, float y)
    {
        StopAllCoroutines();
        // Disabling the collider and clearing _activ makes Update ignore input until DoneWork.
        GetComponent<BoxCollider>().enabled = false;
        _used = false;
        _activ = false;
        transform.parent = mh_workParent.transform;
        // The start keys take the local position after reparenting to mh_workParent, so the move
        // begins from where the tool is.
        _startX.value = transform.localPosition.x;
        _startY.value = transform.localPosition.y;
        _donetX.value = x;
        _donetY.value = y;
        ac_workX = new AnimationCurve(_startX, _donetX);
        ac_workY = new AnimationCurve(_startY, _donetY);
        StartCoroutine(IEWork());
    }
    /// <summary>
    /// Called by each bolt once its tightening ends; _count reaching 5 is what ends the game in
    /// IEReturn.
    /// </summary>
    public void DoneWork()
    {
        _count++;
        transform.parent = mh_startParent.transform;
        _activ = true;
        GetComponent<BoxCollider>().enabled = true;
        StartCoroutine(IEReturn());
    }
    private void Update()
    {
        if(_activ)
        {
            // A press stops any running return and hides the arrows, but the tool is only grabbed
            // when the ray under the cursor hits this object.
            if(Input.GetMouseButtonDown(0) && _count<5)
            {
                c_arrows.DiectivArrow();
                StopAllCoroutines();
                Ray _ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                RaycastHit _hit;
                if(Physics.Raycast(_ray, out _hit, 100f))
                {
                    if(_hit.collider.gameObject == gameObject)
                    {
                        C_Audio.f_PlayOneShot((int)E_Audios.PopSound);
                        _used = true;
                        _time = 0f;
                        // The collider stays off while the tool is held and comes back at the end
                        // of IEReturn.
                        GetComponent<BoxCollider>().enabled = false;
                    }
                }
            }
            if (Input.GetMouseButton(0) && _count < 5 && _used)
            {
                _pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                _pos.z = 7f;
                transform.position = _pos;
                // The aim ray starts at mh_luch and points along its forward axis, independent of
                // the cursor ray.
                Ray _ray = new Ray(mh_luch.position, mh_luch.forward);
                RaycastHit _hit;
                if (Physics.Raycast(_ray, out _hit, 100f))
                {
                    if(_hit.collider.gameObject.CompareTag("Bolt"))
                    {
                        // A Bolt-tagged hit adds time; a miss resets it, and a hit on any other
                        // collider leaves it unchanged. After more than one second the bolt is
                        // stored for IEWork, and the tool is sent 0.45 right of and 0.03 below the
                        // bolt's local position.
                        _time += 1f * Time.deltaTime;
                        if (_time > 1f)
                        {
                            _bolt = _hit.collider.gameObject.GetComponent<C_Bolt>();
                            Work(_hit.transform.localPosition.x + 0.45f, _hit.transform.localPosition.y - 0.03f);
                            _time = 0f;
                        }
                    }
                }
                else{ _time = 0f; }
            }
            // Release always starts a return, even when the press did not grab the tool.
            if (Input.GetMouseButtonUp(0) && _count < 5)
            {
                _used = false;
                StartCoroutine(IEReturn());
            }
        }
    }
    IEnumerator IEActivGame()
    {
        _step = 0f;
        while (_step < 1f)
        {
            _step += 1f * Time.deltaTime;
            transform.localPosition = new Vector3(ac_moveStart.Evaluate(_step), -0.08f, -3.1f);
            transform.localScale = new Vector3(ac_startScale.Evaluate(_step), ac_startScale.Evaluate(_step), 1f);
            yield return null;
        }
        // Key 1 of the return curves becomes the spot where the slide-in ended; the arrows appear
        // only once input is enabled.
        Keyframe _xPos = new Keyframe(1f, transform.localPosition.x);
        Keyframe _yPos = new Keyframe(1f, transform.localPosition.y);
        ac_returnX.MoveKey(1, _xPos);
        ac_returnY.MoveKey(1, _yPos);
        _activ = true;
        c_arrows.ActivArrow(mh_bolt);
    }
    IEnumerator IEReturn()
    {
        Keyframe _xPos = new Keyframe(0f, transform.localPosition.x);
        Keyframe _yPos = new Keyframe(0f, transform.localPosition.y);
        ac_returnX.MoveKey(0, _xPos);
        ac_returnY.MoveKey(0, _yPos);
        _step = 0f;
        C_Audio.f_PlayOneShot((int)E_Audios.PopSound);
        while (_step < 1f)
        {
            // At rate 2 the return takes about 0.5 s, and z is held at 0 throughout.
            _step += 2f * Time.deltaTime;
            transform.localPosition = new Vector3(ac_returnX.Evaluate(_step), ac_returnY.Evaluate(_step), 0f);
            yield return null;
        }
        // _count only rises in DoneWork, so this branch runs after the fifth bolt. The exit plays
        // ac_moveStart backwards at 0.8 per second, about 1.25 s, before the object is
        // deactivated.
        if(_count == 5)
        {
            C_Audio.f_PlayOneShot(13);
            c_particle.NextPlayer();
            c_cabinaController.DoneWorkInstrument();
            _step = 1f;
            while (_step > 0f)
            {
                _step -= 0.8f * Time.deltaTime;
                transform.localPosition = new Vector3(ac_moveStart.Evaluate(_step), -0.08f, -3.1f);
                transform.localScale = new Vector3(ac_scaleDone.Evaluate(_step), ac_scaleDone.Evaluate(_step), 1f);
                yield return null;
            }
            gameObject.SetActive(false);
        }
        GetComponent<BoxCollider>().enabled = true;
        _activ = true;
    }
    IEnumerator IEWork()
    {
        _step = 0f;
        float _idSprite = 0;
        // UsedBolt is called on the bolt stored by Update, so _bolt must have been set there
        // before Work runs.
        _bolt.UsedBolt();
        while (_step < 1f)
        {
            _step += 1f * Time.deltaTime;
            transform.localPosition = new Vector3(ac_workX.Evaluate(_step), ac_workY.Evaluate(_step), -0.5f);
            // Cycles sprite index 0,1,2 at 8 per second; reset when it reaches 3 keeps the index
            // within three sprites, so ms_cverloSprite needs at least three entries.
            _idSprite += 8f * Time.deltaTime;
            if(_idSprite >= 3)
            {
                _idSprite = 0f;
            }
            mh_cverloSpriteRenderer.sprite = ms_cverloSprite[(int)_idSprite];
            yield return null;
        }
    }
}
