/*
 * A button and pusher. A click while idle swaps the button sprite, enables the collider and runs
 * the push out along _move and back. WrongBagage cuts that short with the _moveWrong motion
 * instead. _activ blocks new presses until either motion ends, and _done, set from outside, blocks
 * them until StartGame resets it.
 */
using UnityEngine;
using System.Collections;

public class C_Mechanism : MonoBehaviour
{
    [SerializeField]
    private Transform mh_mechanism;
    [SerializeField]
    private BoxCollider mh_boxCollider;
    [SerializeField]
    private SpriteRenderer mh_buttonSpriteRenderer;
    [SerializeField]
    private Sprite[] ms_sprite;

    [SerializeField]
    private AnimationCurve _move;
    [SerializeField]
    private AnimationCurve _moveWrong;
    [Range(0, 2f)]
    [SerializeField]
    private float _speed;
    private bool _activ;
    public bool _done;

    public void StartGame()
    {
        mh_mechanism.localPosition = new Vector3(-0.03f, 0.4f, 0.05f);
        mh_buttonSpriteRenderer.sprite = ms_sprite[0];
        mh_boxCollider.enabled = false;
        _activ = false;
        _done = false;
    }

    void OnMouseDown()
    {
        //Срабатывает при нажатии на вжик
        if (!_activ && !_done)
        {
            // Both coroutines were started by name, so these name-based stops halt any running
            // motion before the new one starts.
            StopCoroutine("IEActiv");
            StopCoroutine("IEWrongeBagage");
            mh_buttonSpriteRenderer.sprite = ms_sprite[1];
            _activ = true;
            mh_boxCollider.enabled = true;
            StartCoroutine("IEActiv");
            
        }
    }

    //Срабатывает если не тот багаж.
    public void WrongBagage()
    {
        StopCoroutine("IEActiv");
        StopCoroutine("IEWrongeBagage");
        StartCoroutine("IEWrongeBagage");
    }

    //Механизм срабатывает, если не тот багаж.
    IEnumerator IEWrongeBagage()
    {
        float _step = 0f;
        // The collider goes off at once. _activ stays true until the motion ends, so presses are
        // ignored meanwhile.
        mh_boxCollider.enabled = false;
        while (_step < 1f)
        {
            _step += _speed * Time.deltaTime;
            mh_mechanism.localPosition = new Vector3(mh_mechanism.localPosition.x, _moveWrong.Evaluate(_step), mh_mechanism.localPosition.z);
            yield return null;
        }
        _activ = false;
        mh_buttonSpriteRenderer.sprite = ms_sprite[0];
    }

    //Механизм срабатывает.
    IEnumerator IEActiv()
    {
        C_Audio.f_PlayOneShot(42);
        float _step = 0f;
        while (_step < 1f)
        {
            _step += _speed * Time.deltaTime;
            mh_mechanism.localPosition = new Vector3(mh_mechanism.localPosition.x, _move.Evaluate(_step), mh_mechanism.localPosition.z);//толкатель правый
            // The collider stays on only during the first part of the outward stroke, until the
            // pusher rises above local y 0.7.
            if(mh_mechanism.localPosition.y > 0.7f)
            {
                mh_boxCollider.enabled = false;
            }
            yield return null;
        }

        C_Audio.f_PlayOneShot(43);
        // The return runs the same curve backwards from 1 to 0, so each leg takes about 1/_speed
        // seconds.
        _step = 1f;
        mh_boxCollider.enabled = false;
        while (_step > 0f)
        {
            _step -= _speed * Time.deltaTime;
            mh_mechanism.localPosition = new Vector3(mh_mechanism.localPosition.x, _move.Evaluate(_step), mh_mechanism.localPosition.z);//толкатель левый
            yield return null;
        }
        _activ = false;
        mh_buttonSpriteRenderer.sprite = ms_sprite[0];
    }



}
