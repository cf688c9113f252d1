/*
 * Handles one draggable litter piece. StartGame parents it under the given object, places it at
 * startPos, builds return curves that end there and starts a looping size pulse. Grabbing it stops
 * every piece's pulse and lets Update follow the mouse; on release a raycast decides whether it
 * flies into the bin tagged name, shakes and returns for nameWrong, or simply returns. A binned
 * piece adds 1 to the turn-based bar and disables itself, and the piece that fills the bar starts
 * the buckets' exit.
 */
using UnityEngine;
using System.Collections;
/// <summary>
/// Класс мусора.
/// </summary>
public class C_Garbage : MonoBehaviour
{
    [SerializeField]
    private C_AircraftCleaning c_aircraftCleaning;
    [SerializeField]
    private C_Particle c_particle;
    [SerializeField]
    private C_Arrows c_arrows;

    [SerializeField]
    private BoxCollider mh_boxCollider;
    [SerializeField]
    private GameObject mh_arrowParent;

    [SerializeField]
    private AnimationCurve ac_size;
    [SerializeField]
    private AnimationCurve ac_doneMove;
    [SerializeField]
    private AnimationCurve ac_doneMove_0;
    [SerializeField]
    private AnimationCurve ac_doneMove_x;
    [SerializeField]
    private AnimationCurve ac_wrong;
    private AnimationCurve ac_xPos;
    private AnimationCurve ac_yPos;
    /// <summary>
    /// Start and end keys of the return path: x_1 and y_1 take startPos in StartGame, and x_0 and
    /// y_0 take the drop point in IEReturn.
    /// </summary>
    Keyframe x_0 = new Keyframe(0, 0);
    Keyframe y_0 = new Keyframe(0, 0);
    Keyframe x_1 = new Keyframe(1, 0);
    Keyframe y_1 = new Keyframe(1, 0);

    /// <summary>
    /// Holds the tag of the correct bin; nameWrong holds the tag of the wrong one.
    /// </summary>
    public string name = string.Empty;
    public string nameWrong = string.Empty;

    private float _scale;
    private bool _activ;
    private bool _wrong;
    private Vector3 _pos;
    public Vector3 startPos;

    public void StartGame(GameObject parent)
    {
        transform.parent = parent.transform;
        transform.localPosition = startPos;
        // Read before the scale is set to 1; grabbing scales from it plus 0.5 and release restores
        // it.
        _scale = transform.localScale.x;
        x_1.value = startPos.x;
        y_1.value = startPos.y;
        ac_xPos = new AnimationCurve(x_0, x_1);
        ac_yPos = new AnimationCurve(y_0, y_1);
        _activ = false;
        _wrong = false;
        transform.localScale = new Vector3(1f, 1f, 1f);
        mh_boxCollider.enabled = true;
        SizeScaler();
    }
    public void SizeScaler()
    {
        StartCoroutine("IEStartGame");
    }
    public void SizeScallerStop()
    {
        StopCoroutine("IEStartGame");
    }
    void OnMouseDown()
    {
        // Stops this piece's pulse and any running return, so the drag takes over the transform;
        // a shake cut short leaves no tilt.
        StopAllCoroutines();
        transform.localRotation = Quaternion.identity;
        c_aircraftCleaning.ActivGarbage();
        _activ = true;
        _wrong = false;
        // With its own collider off, the release raycast passes this piece and reaches the bin
        // beneath.
        mh_boxCollider.enabled = false;
        transform.localScale = new Vector3(_scale+0.5f, _scale+0.5f, 1f);
        c_arrows.ActivArrow(mh_arrowParent);
        C_Audio.f_PlayOneShot(56);
    }
    void Update()
    {
        if (_activ)
        {
            if (Input.GetMouseButton(0))
            {
                _pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                _pos.z = 7.5f;
                transform.position = _pos;
            }
            if (Input.GetMouseButtonUp(0))
            {
                c_arrows.DiectivArrow();
                transform.localScale = new Vector3(_scale, _scale, 1f);
                // Only the first collider within 100 units counts; a miss or any other tag sends
                // the piece back with no shake.
                Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                RaycastHit hit;
                if (Physics.Raycast(ray, out hit, 100f))
                {
                    if (hit.collider.gameObject.CompareTag(name))
                    {
                        // Reparenting makes IEDone's curves work in the bin's local space.
                        transform.parent = hit.collider.gameObject.transform;
                        StartCoroutine("IEDone");
                        _activ = false;
                    }
                    else if (hit.collider.gameObject.CompareTag(nameWrong))
                    {
                        C_Audio.f_PlayOneShot(58);
                        _wrong = true;
                        StartCoroutine("IEReturn");
                        mh_boxCollider.enabled = true;
                        _activ = false;
                    }
                    else
                    {
                        _wrong = false;
                        StartCoroutine("IEReturn");
                        mh_boxCollider.enabled = true;
                        _activ = false;
                    }
                }
                else
                {
                    _wrong = false;
                    StartCoroutine("IEReturn");
                    mh_boxCollider.enabled = true;
                    _activ = false;
                }
            }
        }
    }
    /// <summary>
    /// Two 0.5 s phases: the first moves from the current point along ac_doneMove_x and ac_doneMove
    /// while easing the scale toward 0.5, the second drops Y along ac_doneMove_0 at z -0.1.
    /// </summary>
    IEnumerator IEDone()
    {
        float _step = 0f;
        Keyframe _xPos = new Keyframe(0f, transform.localPosition.x);
        Keyframe _yPos = new Keyframe(0, transform.localPosition.y);
        ac_doneMove.MoveKey(0, _yPos);
        ac_doneMove_x.MoveKey(0, _xPos);
        C_Audio.f_PlayOneShot(57);
        while (_step < 1f)
        {
            _step += 2f * Time.deltaTime;
            transform.localPosition = new Vector3(ac_doneMove_x.Evaluate(_step), ac_doneMove.Evaluate(_step), transform.localPosition.z);
            transform.localScale = Vector3.Lerp(transform.localScale, new Vector3(0.5f, 0.5f, 1), 1f * Time.deltaTime);
            yield return null;
        }
        _step = 0f;
        while (_step < 1f)
        {
            _step += 2f * Time.deltaTime;
            transform.localPosition = new Vector3(transform.localPosition.x, ac_doneMove_0.Evaluate(_step), -0.1f);
            yield return null;
        }
        C_Audio.f_PlayOneShot((int)E_Audios.Rustle);
        c_particle.ActivParticle(transform.position, -0.5f);
        // With the maximum of 9 set in StartGame, the ninth piece binned returns true here and
        // starts the bucket exit.
        if (C_AircraftCleaning.mc_this.mc_progress.f_AddValue(1f))
        {
            C_AircraftCleaning.mc_this.f_IEDiactivKorzina();
        }
        gameObject.SetActive(false);
    }
    IEnumerator IEReturn()
    {
        C_Audio.f_PlayOneShot(56);
        // A wrong drop first tilts the piece along ac_wrong for 1 s; then it travels back in 0.5 s
        // and snaps to startPos.
        if (_wrong)
        {
            float _stepW = 0f;
            while (_stepW < 1f)
            {
                _stepW += 1f * Time.deltaTime;
                transform.localRotation = new Quaternion(0f, 0f, ac_wrong.Evaluate(_stepW), 1f);
                yield return null;
            }
        }

        float _step = 0f;
        x_0.value = transform.localPosition.x;
        y_0.value = transform.localPosition.y;
        ac_xPos.MoveKey(0, x_0);
        ac_yPos.MoveKey(0, y_0);
        while (_step < 1f)
        {
            _step += 2f * Time.deltaTime;
            transform.localPosition = new Vector3(ac_xPos.Evaluate(_step), ac_yPos.Evaluate(_step), transform.localPosition.z);
            yield return null;
        }
        transform.localPosition = startPos;
    }
    /// <summary>
    /// One 1 s pulse along ac_size that restarts itself, so it runs until SizeScallerStop or a grab
    /// stops it.
    /// </summary>
    IEnumerator IEStartGame()
    {
        float _step = 0f;
        while (_step < 1f)
        {
            _step += 1f * Time.deltaTime;
            transform.localScale = new Vector3(ac_size.Evaluate(_step), ac_size.Evaluate(_step), 1f);
            yield return null;
        }
        SizeScaler();
    }
}
