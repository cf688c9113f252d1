/*
 * Drives a ticket that rises into view and nudges itself at intervals until pressed, then plays a
 * finish animation and enables the printing step on C_KassaController. _activ is true only between
 * the end of the rise and the press, and it gates both the press and the repeating nudge.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class C_Ticket : MonoBehaviour
{
    [SerializeField] C_KassaController c_kassaController;
    [SerializeField] C_Particle c_particle;
    [SerializeField] AnimationCurve _yPos;
    [SerializeField] AnimationCurve _size;
    [SerializeField] AnimationCurve _rotate;
    [SerializeField] [Range(0f, 1f)] float _speed;

    bool _activ;
    public void StartGame()
    {
        transform.localPosition = new Vector3(0, -1, -0.5f);
        transform.localScale = new Vector3(1, 1, 1);
        _activ = false;
    }
    /// <summary>
    /// Scale is reset because IEDone leaves it wherever _size ended; stopping IEActiv first avoids
    /// two rises at once.
    /// </summary>
    public void Activ()
    {
        StopCoroutine("IEActiv");
        transform.localScale = new Vector3(1, 1, 1);
        StartCoroutine("IEActiv");

    }
    /// <summary>
    /// Wait and IEWait call each other, so the nudge repeats every 2.1 seconds plus 1/_speed while
    /// the ticket stays unpressed; a press stops IEWait and clears _activ, ending the loop.
    /// </summary>
    public void Wait()
    {
        StopCoroutine("IEWait");
        if (_activ) StartCoroutine("IEWait");

    }
    private void OnMouseDown()
    {
        if (_activ)
        {
            C_Audio.f_PlayOneShot(C_Audio.ef_stapler);
            c_particle.ActivParticle(transform.position,-0.1f);
            StopCoroutine("IEActiv");
            StopCoroutine("IEWait");

            // A press can interrupt a nudge partway, so the rotation is reset.
            transform.localRotation = new Quaternion(0, 0, 0, 1);
            StartCoroutine("IEDone");
            _activ = false;
        }
    }
    IEnumerator IEActiv()
    {
        C_Audio.f_PlayOneShot(27);
        float _step = 0;

        while (_step < 1f)
        {
            _step += _speed * Time.deltaTime;
            transform.localPosition = new Vector3(0, _yPos.Evaluate(_step), -0.5f);
            yield return null;
        }
        _activ = true;
        Wait();
    }
    IEnumerator IEDone()
    {
        float _step = 0;

        while (_step < 1f)
        {
            _step += _speed * Time.deltaTime;
            transform.localScale = new Vector3(_size.Evaluate(_step), _size.Evaluate(_step), 1);
            yield return null;
        }
        _step = 1;
        // Runs _yPos back from 1 to 0 so the ticket leaves along its entry path, now at z 0.5
        // instead of -0.5.
        while (_step > 0)
        {
            _step -= _speed * Time.deltaTime;
            transform.localPosition = new Vector3(0, _yPos.Evaluate(_step), 0.5f);
            yield return null;
        }

        c_kassaController.ActivPrindingCollider();
    }
    IEnumerator IEWait()
    {
        yield return new WaitForSeconds(2.1f);
        C_Audio.f_PlayOneShot(28);

        float _step = 0;

        while (_step < 1f)
        {
            _step += _speed * Time.deltaTime;
            transform.localRotation = new Quaternion(0, 0, _rotate.Evaluate(_step),1);
            yield return null;
        }

        Wait();
    }

}
