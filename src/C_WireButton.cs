/*
 * Handles one wire end in the scanner game. The player drags from this button and releases over
 * the object whose GameObject name equals the name field. A match hides that object and this
 * button and reports id to C_ScanerInstrument.Detect, while a miss re-enables this collider. Activ
 * plays a two-second scale pulse unless the button is already matched.
 */
using UnityEngine;
using System;
using System.Collections;

using System.Collections.Generic;


public class C_WireButton : MonoBehaviour {

    [SerializeField]
    private C_ScanerInstrument c_scanerInstrument;

    [SerializeField]
    private SpriteRenderer mh_spriteRenderer;

    [SerializeField]
    private Sprite[] ms_sprite;

    [SerializeField]
    private BoxCollider mh_boxCollider;

    [SerializeField]
    private AnimationCurve _scaleCurve;

    [SerializeField]
    private GameObject mh_particle;

    public int id;
    public string name = string.Empty;
    /// <summary>
    /// Set once the wire is matched and cleared by StartGame.
    /// </summary>
    public bool _used;


    public void StartGame()
    {
        _used = false;
        mh_spriteRenderer.enabled = true;
        // Picks a random sprite for each round.
        mh_spriteRenderer.sprite = ms_sprite[UnityEngine.Random.Range(0, ms_sprite.Length)];
        mh_boxCollider.enabled = true;
        mh_particle.SetActive(false);
    }

    public void Activ()
    {
        if (!_used)
        {
            StopCoroutine("IEActiv");
            mh_particle.SetActive(false);
            StartCoroutine("IEActiv");
        }
            
    }

    private void OnMouseDown()
    {
        mh_particle.SetActive(true);
        // Starts a looped sound with a 1.67 period; OnMouseDrag keeps playing it and OnMouseUp
        // stops it.
        C_Audio.f_SetPeriod((int)E_Audios.BatteryCharging, 1.67f);
    }

    private void OnMouseDrag()
    {
        Vector3 _mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        _mousePos.z = 2;

        mh_particle.transform.position = _mousePos;

        C_Audio.f_PlayPeriod();
        mh_particle.SetActive(true);
    }

    private void OnMouseUp()
    {
        C_Audio.f_StopPeriod();

        mh_particle.SetActive(false);

        // Casts a ray from the camera through the release point for up to 100 units. If it hits
        // nothing, the state is left unchanged.
        Ray _ray = Camera.main.ScreenPointToRay( Input.mousePosition);
        RaycastHit _hit;

        if (Physics.Raycast(_ray, out _hit, 100f))
        {
            if (_hit.collider.gameObject.name == name)
            {
                // The target loses its collider and sprite and this button disappears too, so the
                // pair cannot be matched again this round.
                _hit.collider.gameObject.GetComponent<BoxCollider>().enabled = false;
                _hit.collider.gameObject.GetComponent<SpriteRenderer>().enabled = false;
                mh_spriteRenderer.enabled = false;
                GetComponent<BoxCollider>().enabled = false;
                c_scanerInstrument.Detect(id);
                _used = true;
            }
            else Wrong();
        }

        mh_particle.SetActive(false);
    }
    
    public void Wrong()
    {
        _used = false;
        mh_boxCollider.enabled = true;
    }
    IEnumerator IEActiv()
    {
        float _step = 0f;
        while (_step < 1f)
        {
            // Step rises 0.5 per second, so the pulse lasts two seconds.
            _step += 0.5f * Time.deltaTime;
            transform.localScale = new Vector3(_scaleCurve.Evaluate(_step), _scaleCurve.Evaluate(_step), 1f);
            yield return null;
        }
    }
}
