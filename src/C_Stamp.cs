/*
 * Implements a draggable stamp. Pressing it picks it up and dragging moves it with the pointer.
 * Hovering over an object named "Stamp" for a moment, or releasing over it, judges the stamp by
 * comparing its id with the controller's country. A match plays IEStamp, which marks the passport
 * and calls C_KassaController.DiectivPrinting; a mismatch shakes in IEWrong. Each outcome ends in
 * IEReturn. _activ false means it is being dragged, and _work true means it has already stamped,
 * which blocks new presses until StartGame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class C_Stamp : MonoBehaviour
{
    [SerializeField] SpriteRenderer mh_spriteRenderer;
    [SerializeField] C_KassaController c_kassaController;
    [SerializeField] C_Pasport c_pasport;
    [SerializeField] C_Particle c_particle;

    [SerializeField] AnimationCurve _scale;
    [SerializeField] AnimationCurve _rotate;
    [SerializeField] AnimationCurve ac_xPos;
    [SerializeField] AnimationCurve ac_yPos;

    [SerializeField] [Range(0f, 2f)] float _speed;

   /// <summary>
   /// Local target of IEReturn, including its z.
   /// </summary>
   public Vector3 _startPos;
    Vector3 _pos;
    /// <summary>
    /// Hover countdown from 1, lowered at 1.5 per second over the target, so about 0.67 seconds of
    /// hovering triggers the judgement.
    /// </summary>
    float _time;
    bool _work;
    /// <summary>
    /// Compared with C_KassaController._idCountry; C_Pasport sets it to the destination id for one
    /// stamp and to 100 for the others.
    /// </summary>
    int _id;

    public bool _activ = true;
    

    /// <summary>
    /// Re-arms the stamp for a new passport so a previous round's return or stamp motion does not
    /// continue over it.
    /// </summary>
    public void StartGame(int id, Sprite setSprite)
    {
       
        // The names "IEReturn" and "IEStamp" only stop coroutines that were started with those
        // exact strings.
        StopCoroutine("IEReturn");
        StopCoroutine("IEStamp");
        _id = id;
        _activ = true;
        _work = false;
        _time = 1;

        mh_spriteRenderer.sprite = setSprite;

    }
    private void OnMouseDown()
    {
        if (_activ && !_work)
        {
            C_Audio.f_PlayOneShot(29);
            _time = 1;

            _activ = false;
            // Stopping all coroutines, IEReturn and IEWrong included, keeps a stamp grabbed
            // mid-return from being pulled off the pointer; its collider stays off until IEReturn
            // re-enables it.
            StopAllCoroutines();
            GetComponent<BoxCollider>().enabled = false;




        }
    }
    private void OnMouseDrag()
    {
        if (!_activ)
        {
            // Only x and y follow the pointer; z is fixed at 3.
            _pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            _pos.z = 3;
            transform.position = _pos;

            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;

            // The ray of up to 100 units must hit an object named exactly "Stamp"; hover time
            // builds only while it does and is not reset when the pointer leaves.
            if (Physics.Raycast(ray, out hit, 100))
            {
                if (hit.collider.gameObject.name == "Stamp")
                {
                    _time -= 1.5f * Time.deltaTime;
                    if (_time < 0)
                    {
                        // Setting _activ back to true ends the drag here, so OnMouseUp will not
                        // judge the stamp a second time.
                        if (c_kassaController._idCountry == _id)
                        {
                            StartCoroutine("IEStamp");
                            _activ = true;
                            _work = true;
                        }
                        else
                        {
                            _activ = true;
                            StartCoroutine("IEWrong"); 

                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Judges only if the hover countdown has not already done so: releasing over the target
    /// decides at once, anywhere else sends the stamp back, and the drag state is cleared in every
    /// case.
    /// </summary>
    private void OnMouseUp()
    {
        if (!_activ)
        {

            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;

            if (Physics.Raycast(ray, out hit, 100))
            {
                if (hit.collider.gameObject.name == "Stamp")
                {
                    if (c_kassaController._idCountry == _id)
                    {
                        StartCoroutine("IEStamp");
                        _activ = true;
                        _work = true;
                    }
                    else
                    {
                        _activ = true;
                        StartCoroutine("IEWrong");
                    }
                }
                else
                {
                    StartCoroutine("IEReturn");
                }
            }
            else
            {
                StartCoroutine("IEReturn");
            }
            _time = 1;
            _activ = true;


        }
    }
    /// <summary>
    /// IEStamp calls this while still running, so the stamp glides back during IEStamp's closing
    /// pause.
    /// </summary>
    public void Return()
    {
        StopCoroutine("IEReturn");
        StopCoroutine("IEWrong");
        StartCoroutine("IEReturn");


    }
    IEnumerator IEReturn()
    {
        C_Audio.f_PlayOneShot(29);
        float _step = 0;

        GetComponent<BoxCollider>().enabled = true;

        transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, _startPos.z);


        while (_step < 1f)
        {
            _step += _speed * Time.deltaTime;

           // Each frame covers 10 * deltaTime of the remaining distance, about a sixth at 60
           // frames per second, for 1/_speed seconds.
           transform.localPosition = Vector3.Lerp(transform.localPosition, _startPos, 10 * Time.deltaTime);
            yield return null;
        }
    }
    IEnumerator IEStamp()
    {
        bool _saundActiv = false;
        // Key 0 of both position curves is moved in place to the current position so the stamping
        // motion starts where the stamp was released.
        Keyframe _xPos = new Keyframe(0, transform.localPosition.x);
        Keyframe _yPos = new Keyframe(0, transform.localPosition.y);
        ac_yPos.MoveKey(0, _yPos);
        ac_xPos.MoveKey(0, _xPos);

        float _step = 0;

        c_pasport.DiectivStamp();

        while (_step < 1f)
        {
            _step += _speed * Time.deltaTime;

            // The stamp sound plays once, when the step first passes 0.4.
            if (_step > 0.4f && !_saundActiv)
            {
                C_Audio.f_PlayOneShot(C_Audio.ef_stamp);
                _saundActiv = true;
            }
            transform.localScale = new Vector3(_scale.Evaluate(_step), _scale.Evaluate(_step), 1);

            transform.localPosition = new Vector3(ac_xPos.Evaluate(_step), ac_yPos.Evaluate(_step), transform.localPosition.z);
            yield return null;
        }
        c_particle.ActivParticle(transform.position, 0.1f);
        c_pasport.ActivStamp();
        Return();


        _step = 0;
        while (_step < 1f)
        {
            _step += _speed * Time.deltaTime;
            yield return null;
        }
        // Reached after a further 1/_speed seconds.
        c_kassaController.DiectivPrinting();

    }
    IEnumerator IEWrong()
    {
        C_Audio.f_PlayOneShot(31);

        float _step = 0;
        while (_step < 1f)
        {
            _step += _speed * Time.deltaTime;
            // Only the z component follows _rotate, giving a shake about the z axis.
            transform.localRotation = new Quaternion(0, 0, _rotate.Evaluate(_step), 1);
            yield return null;
        }

        Return();
    }


}
