/*
 * A draggable banknote. It is reset to a stack position, slides out along a curve when dealt, and
 * can then be dragged with the mouse. On release, a ray under the cursor decides what happens
 * next. If it hits an object whose name equals nameBanknotes, the note shrinks and spins into a
 * used pile and reports to C_Kassa.Count. Anything else sends it back to the resting spot recorded
 * after its slide-out. _activ gates all mouse handling and is false during every animation.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class C_Banknotes : MonoBehaviour
{
    [SerializeField] C_Kassa c_kassa;
    [SerializeField] GameObject mh_parent;
    [SerializeField] BoxCollider mb_boxCollider;
    [SerializeField] GameObject mh_usedParent;
    /// <summary>
    /// ac_returnX and ac_returnY need at least two keys. Key 1 is set to the resting spot after the
    /// slide-out, and key 0 to the drop point on each return.
    /// </summary>
    [SerializeField] AnimationCurve ac_startMove, ac_sizeScaler, ac_rotate, ac_returnX, ac_returnY;
    public string nameBanknotes = string.Empty;
    private bool _activ;
    private Vector3 _startPos;
    public void StartGame()
    {
        StopAllCoroutines();
        transform.parent = mh_parent.transform;
        mb_boxCollider.enabled = true;
        transform.localScale = new Vector3(0.8f, 0.8f, 1f);
        transform.localRotation = new Quaternion(0f, 0f, Random.Range(-0.2f, 0.2f), 1f);
        transform.localPosition = new Vector3(0.85f, 2.5f, 0f);
        _activ = false;
    }
    public void Activ(float xPos, float zPos)
    {
        StopAllCoroutines();
        transform.parent = mh_parent.transform;
        mb_boxCollider.enabled = true;
        transform.localScale = new Vector3(0.8f, 0.8f, 1f);
        transform.localRotation = new Quaternion(0f, 0f, Random.Range(-0.2f, 0.2f), 1f);
        transform.localPosition = new Vector3(0.85f, 2.5f, 0f);
        _activ = false;
        // Only x and z are kept, because y is driven by ac_startMove in IEMove. For example,
        // Activ(0.88, -0.1) slides the note along y at x 0.88 and depth -0.1.
        _startPos = new Vector3(xPos, 0f, zPos);
        StartCoroutine(IEMove());
    }
    IEnumerator IEMove()
    {
        float _step = 0f;
        while (_step < 1f)
        {
            // At a rate of 1.5 per second the slide takes about 0.67 s; the last frame may
            // evaluate the curve slightly past 1.
            _step += 1.5f * Time.deltaTime;
            transform.localPosition = new Vector3(_startPos.x, ac_startMove.Evaluate(_step), _startPos.z);
            yield return null;
        }
        // Recording the final position here makes IEReturn bring a dropped note back to where this
        // slide ended.
        Keyframe _xPos = new Keyframe(1f, transform.localPosition.x);
        Keyframe _yPos = new Keyframe(1f, transform.localPosition.y);
        ac_returnX.MoveKey(1, _xPos);
        ac_returnY.MoveKey(1, _yPos);
        _activ = true;
    }
    private void OnMouseDown()
    {
        if (_activ)
        {
            C_Audio.f_PlayOneShot(23);
            // Halts any running coroutine so nothing else moves the note while it is held.
            StopAllCoroutines();
        }
    }
    private void OnMouseDrag()
    {
        if (_activ)
        {
            Vector3 _pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            // Depth is fixed at world z 2 whatever the cursor conversion gives, and the note is
            // enlarged while held.
            _pos.z = 2f;
            transform.position = _pos;
            transform.localScale = new Vector3(1.2f, 1.2f, 1f);
        }
    }
    private void OnMouseUp()
    {
        if (_activ)
        {
            StopCoroutine("Move");
            transform.localScale = new Vector3(0.8f, 0.8f, 1f);
            // The note's own collider is turned off before the ray is cast, so the ray reaches
            // what lies beneath the cursor. IEReturn re-enables it; IEDone leaves it off.
            mb_boxCollider.enabled = false;
            Ray _ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit _hit;
            if (Physics.Raycast(_ray, out _hit, 20f))
            {
                // Matching is by GameObject name, so the target object must be named exactly as
                // nameBanknotes.
                if (_hit.collider.gameObject.name == nameBanknotes)
                {
                    StartCoroutine(IEDone());
                }
                else
                {
                    StartCoroutine(IEReturn());
                }
            }
            else
            {
                StartCoroutine(IEReturn());
            }
        }
    }
    IEnumerator IEReturn()
    {
        C_Audio.f_PlayOneShot(25);
        _activ = false;
        // Key 0 becomes the drop point, so the curves run from here to the resting spot in key 1;
        // at rate 2 the trip takes about 0.5 s.
        Keyframe _xPos = new Keyframe(0f, transform.localPosition.x);
        Keyframe _yPos = new Keyframe(0f, transform.localPosition.y);
        ac_returnX.MoveKey(0, _xPos);
        ac_returnY.MoveKey(0, _yPos);
        float _step = 0f;
        while (_step < 1f)
        {
            _step += 2f * Time.deltaTime;
            transform.localPosition = new Vector3(ac_returnX.Evaluate(_step), ac_returnY.Evaluate(_step), transform.localPosition.z);
            yield return null;
        }
        // Depth keeps the dragged value during the move and is only snapped back to the slide-out
        // depth here.
        transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, _startPos.z);
        _activ = true;
        mb_boxCollider.enabled = true;
    }
    IEnumerator IEDone()
    {
        C_Audio.f_PlayOneShot(24);
        _activ = false;
        mb_boxCollider.enabled = false;
        float _step = 0f;
        // Reparenting before setting the local position puts the note at the used pile's origin,
        // slightly in front of it.
        transform.parent = mh_usedParent.transform;
        transform.localPosition = new Vector3(0f, 0f, -0.2f);
        // The rotate curve starts from the note's current tilt, so the spin begins without a jump.
        Keyframe _zRot = new Keyframe(0f, transform.localRotation.z);
        ac_rotate.MoveKey(0, _zRot);
        while (_step < 1f)
        {
            _step += 1f * Time.deltaTime;
            transform.localScale = new Vector3(ac_sizeScaler.Evaluate(_step), ac_sizeScaler.Evaluate(_step), 1f);
            transform.localRotation = new Quaternion(0f, 0f, ac_rotate.Evaluate(_step), 1f);
            yield return null;
        }
        transform.localPosition = new Vector3(0f, 0f, -0.04f);
        // Runs once per note after the one-second shrink; C_Kassa counts these calls down.
        c_kassa.Count();
    }
}
