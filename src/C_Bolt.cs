/*
 * A bolt that the bolt tool places and the screwdriver later drives in. SetBolt is called by
 * C_BoltInstrument once its tool has rested on this bolt's trigger for over a second. It swaps to
 * the first sprite, reports back through Count, turns off its collider and plays a one-second
 * turn. ActivBolt turns the collider back on. UsedBolt swaps to the second sprite and plays a
 * two-second turn and scale, then tells C_Screwdriver the work is done.
 */
using System.Collections;
using UnityEngine;

public class C_Bolt : MonoBehaviour
{
    [SerializeField] C_Particle c_particle;
    [SerializeField] C_BoltInstrument c_boltInstrument;
    [SerializeField] C_Screwdriver c_screwdriver;

    [SerializeField] BoxCollider mh_boxCollider;
    [SerializeField] SpriteRenderer mh_spriteRenderer;
    [SerializeField] Sprite[] ms_sprite;

    [SerializeField] AnimationCurve ac_setBolt;
    [SerializeField] AnimationCurve ac_workBolt;
    [SerializeField] AnimationCurve ac_boltScale;


    /// <summary>
    /// Progress from 0 to 1 of the running animation coroutine; each coroutine resets it to 0 when
    /// it starts.
    /// </summary>
    float _step;


    public void SetBolt()
    {
        mh_spriteRenderer.sprite = ms_sprite[0];
        c_boltInstrument.Count(gameObject);
        // With the collider off, this bolt gives no more trigger callbacks, so the tool cannot set
        // it a second time.
        mh_boxCollider.enabled = false;
        StartCoroutine("IESetBolt");
    }

    public void ActivBolt()
    {
        mh_boxCollider.enabled = true;
    }

    public void UsedBolt()
    {
        mh_boxCollider.enabled = false;
        mh_spriteRenderer.sprite = ms_sprite[1];
        transform.localScale = new Vector3(1.3f, 1.3f, 1);
        StartCoroutine("IEUsedBolt");
    }

    IEnumerator IESetBolt()
    {
        _step = 0;
        C_Audio.f_PlayOneShot(67);
        while (_step < 1)
        {
            _step += 1 * Time.deltaTime;
            transform.localRotation = new Quaternion(0, 0, ac_setBolt.Evaluate(_step), 1);
            yield return null;
        }
    }

    IEnumerator IEUsedBolt()
    {
        _step = 0;
        C_Audio.f_PlayOneShot(68);
        while (_step < 1)
        {
            // At 0.5 per second this turn takes about 2 s, twice as long as IESetBolt.
            _step += 0.5f * Time.deltaTime;
            transform.localRotation = new Quaternion(0, 0, ac_workBolt.Evaluate(_step), 1);
            transform.localScale = new Vector3(ac_boltScale.Evaluate(_step), ac_boltScale.Evaluate(_step), 1);
            yield return null;
        }
        C_Audio.f_PlayOneShot(13);
        c_particle.ActivParticle(transform.position, -0.5f);
        c_screwdriver.DoneWork();
    }
}
