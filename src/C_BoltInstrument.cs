/*
 * A draggable tool that places five bolts. StartGame parks it at x -1, fills l_arrowParen with the
 * bolt objects and slides it in. When the intro ends, it stores its rest position as the end key
 * of the return curves, points arrows at the remaining bolts and allows dragging. Holding it over
 * a "Bolt" trigger for more than a second calls SetBolt, which calls Count back; Count drops that
 * bolt from the arrow list and reloads the tool. Letting go sends the tool along ac_returnX/Y from
 * the release point back to the rest position.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class C_BoltInstrument : MonoBehaviour
{
    [SerializeField] C_CabinaController c_cabinaController;
    [SerializeField] C_Bolt[] c_bolt;
    [SerializeField] C_Arrows c_arrows;
    [SerializeField] C_Particle c_particle;

    [SerializeField] GameObject[] mh_bolt;

    [SerializeField] AnimationCurve ac_move;
    [SerializeField] AnimationCurve ac_xPosStart;
    [SerializeField] AnimationCurve ac_scaleStart;
    [SerializeField] AnimationCurve ac_scaleDone;
    [SerializeField] AnimationCurve ac_returnX;
    [SerializeField] AnimationCurve ac_returnY;


    float _step;
    float _time;
    /// <summary>
    /// Bolts placed so far; at the fifth, IEReloadet hands over to the next instrument instead of
    /// re-arming.
    /// </summary>
    int _count;
    /// <summary>
    /// Gates dragging and the release return; it is false during the intro and the reload, and a
    /// return sets it back to true when it ends.
    /// </summary>
    bool _activ;
    /// <summary>
    /// Bolt objects not yet placed; the arrows point at these after the intro and after each
    /// reload.
    /// </summary>
    List<GameObject> l_arrowParen = new List<GameObject>();


    public void StartGame()
    {
        transform.localPosition = new Vector3(-1, 0, 0);
        _time = 0;
        _activ = false;

        for (int i = 0; i < mh_bolt.Length; i++)
        {
            l_arrowParen.Add(mh_bolt[i]);
        }
        StartCoroutine("IEActivGame");
    }

    public void Count(GameObject obj)
    {
        c_arrows.DiectivArrow();
        l_arrowParen.Remove(obj);
        _count++;
        c_particle.ActivParticle(transform.position, 0.1f);

        _activ = false;
        // Stops any running return so it cannot pull the tool back while the reload slide plays.
        StopAllCoroutines();
        transform.localPosition = new Vector3(-1, 0, 0);
        StartCoroutine("IEReloadet");
    }


    void OnMouseDown()
    {
        // Each grab restarts the dwell timer. StopCoroutine by name works here only because
        // IEReturn is started by name.
        _time = 0;
        C_Audio.f_PlayOneShot(66);
        StopCoroutine("IEReturn");
    }

    void OnMouseDrag()
    {
        if (_activ)
        {
            Vector3 _pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            _pos.z = 7;
            transform.position = _pos;
        }
    }

    void OnMouseUp()
    {
        if (_activ)
        {
            StartCoroutine("IEReturn");
        }
    }

    void OnTriggerStay(Collider other)
    {
        if (other.CompareTag("Bolt"))
        {
            // Counts seconds of overlap; at 60 fps it passes 1 after about 60 frames.
            // OnTriggerExit sets it back to 0.
            _time += 1 * Time.deltaTime;
            if (_time > 1)
            {
                other.gameObject.GetComponent<C_Bolt>().SetBolt();
            }
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Bolt"))
        {
            _time = 0;
        }
    }

    IEnumerator IEActivGame()
    {
        _step = 0;
        while (_step < 1)
        {
            _step += 0.8f * Time.deltaTime;
            transform.localPosition = new Vector3(ac_xPosStart.Evaluate(_step), 0.16f, -3.1f);
            transform.localScale = new Vector3(ac_scaleStart.Evaluate(_step), ac_scaleStart.Evaluate(_step), 1);
            yield return null;
        }
        Keyframe _xPos = new Keyframe(1, transform.localPosition.x);
        Keyframe _yPos = new Keyframe(1, transform.localPosition.y);
        // MoveKey(1, ...) replaces the second key with one at time 1 that holds the current
        // position, so the return ends where the intro left the tool. The curves need at least two
        // keys.
        ac_returnX.MoveKey(1, _xPos);
        ac_returnY.MoveKey(1, _yPos);
        c_arrows.ActivArrow(l_arrowParen.ToArray());
        _activ = true;
    }

    IEnumerator IEReloadet()
    {
        _activ = false;
        _step = 0;
        while (_step < 1)
        {
            _step += 1 * Time.deltaTime;
            transform.localPosition = new Vector3(ac_move.Evaluate(_step), 0.16f, 0);
            yield return null;
        }
        // Exactly five bolts finish the tool: it tells the controller, plays the intro curves
        // backwards for about 1.25 s and deactivates itself.
        if (_count == 5)
        {
            c_cabinaController.NextInstrument();

            _step = 1;
            while (_step > 0)
            {
                _step -= 0.8f * Time.deltaTime;
                transform.localPosition = new Vector3(ac_xPosStart.Evaluate(_step), 0.16f, -3.1f);
                transform.localScale = new Vector3(ac_scaleStart.Evaluate(_step), ac_scaleStart.Evaluate(_step), 1);
                yield return null;
            }
            gameObject.SetActive(false);
        }
        else
        {
            _activ = true;
            c_arrows.ActivArrow(l_arrowParen.ToArray());
        }
    }

    IEnumerator IEReturn()
    {
        C_Audio.f_PlayOneShot(66);
        Keyframe _xPos = new Keyframe(0, transform.localPosition.x);
        Keyframe _yPos = new Keyframe(0, transform.localPosition.y);
        // Key 0 now holds the release position at time 0, so the return runs from where the tool
        // was let go to the rest point.
        ac_returnX.MoveKey(0, _xPos);
        ac_returnY.MoveKey(0, _yPos);
        _step = 0;
        while (_step < 1)
        {
            // At a rate of 2 per second the return takes about 0.5 s; a press during it stops it
            // (OnMouseDown), and the tool can be dragged again at once.
            _step += 2 * Time.deltaTime;
            transform.localPosition = new Vector3(ac_returnX.Evaluate(_step), ac_returnY.Evaluate(_step), 0);
            yield return null;
        }
        _activ = true;
    }
}
