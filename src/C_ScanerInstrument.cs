/*
 * Runs a three-round scanner minigame. StartGame resets state and flies the scanner in, and
 * IEActivInstrument then places a pulsing light on a random spot. The player drags the scanner,
 * and holding it on a Red-tagged collider for about a third of a second locks it; IEActivScan then
 * swaps in the big scanner, shuffles the wire heights and resets the wire buttons. SiseWire keeps
 * pulsing random button pairs until Detect has counted three matches. Detect then starts
 * IEReturnScan, which glides the scanner back and either starts the next round or, after the
 * third, reports to the controller and leaves.
 */
using UnityEngine;
using System;
using System.Collections;

using System.Collections.Generic;
using UnityEngine.UI;

public class C_ScanerInstrument : MonoBehaviour {

    [SerializeField]
    private C_RepairAircraftController c_repairAircraftController;

    [SerializeField]
    private C_WireButton[] c_wileButton;

    [SerializeField]
    private C_Particle c_particle;

    [SerializeField]
    private GameObject mh_scanerBig;
    [SerializeField]
    private GameObject mh_scanerSaml;
    [SerializeField]
    private GameObject[] mh_line;
    [SerializeField]
    private Transform mh_aircraftTransform;
    [SerializeField]
    private Transform[] mh_light;
    [SerializeField]
    private Transform[] mh_wireParent;
    [SerializeField]
    private BoxCollider mh_boxCollider;
    [SerializeField]
    private BoxCollider mh_boxColliderChek;
    [SerializeField]
    private SpriteRenderer mh_aircraftSpriteRenderer;
    [SerializeField]
    private Image mh_aircraftImage;
    [SerializeField]
    private Image[] mh_lightImage;

    [SerializeField]
    private Sprite[] ms_aircraft;
    [SerializeField]
    private Sprite[] ms_aircraftScan;

    [SerializeField]
    private AnimationCurve ac_startPosX;
    [SerializeField]
    private AnimationCurve ac_startPosY;
    [SerializeField]
    private AnimationCurve ac_startScale;
    [SerializeField]
    private AnimationCurve ac_doneScale;
    [SerializeField]
    private AnimationCurve _scaleCurve;
    [SerializeField]
    private AnimationCurve ac_bigScanerDoneScale;
    [SerializeField]
    private AnimationCurve ac_smalScanerDoneScale;
    [SerializeField]
    private AnimationCurve ac_scaleLightCurve_0;
    [SerializeField]
    private AnimationCurve ac_scaleLightCurve_1;
    [SerializeField]
    private AnimationCurve ac_lightScale;
    [SerializeField]
    private AnimationCurve ac_rotateScan;

    [SerializeField]
    private AnimationCurve ac_returnX;
    [SerializeField]
    private AnimationCurve ac_returnY;

    /// <summary>
    /// These are working copies refilled from _posYWire and lightPos. Entries are removed as they
    /// are drawn, so no height or light spot repeats.
    /// </summary>
    private List<float> l_posWireY = new List<float>();
    /// <summary>
    /// Holds the wire pair ids 0..2 that are still undetected. SiseWire draws from it and Detect
    /// removes from it.
    /// </summary>
    private List<int> l_countWile = new List<int>(3);
    private List<Vector3> l_lightPos = new List<Vector3>();

    public Vector3[] lightPos;
    public float[] _posYWire;

    private C_WireButton first;
    private C_WireButton second;

    /// <summary>
    /// Set when the scan locks and cleared once the scanner is back. It blocks dragging and stops
    /// the light pulse from restarting.
    /// </summary>
    private bool _used;

    /// <summary>
    /// Dwell time on the Red collider; a value above 1 triggers the scan.
    /// </summary>
    private float _time;

    /// <summary>
    /// _count is the number of finished rounds, and three ends the game. _countWire is the number
    /// of wires matched in the current round.
    /// </summary>
    private int _count;
    private int _countWire;

    public void StartGame(int id)
    {
        transform.localPosition = new Vector3(0.23f, 0.47f, -3.1f);
        mh_boxCollider.enabled = true;
        mh_boxColliderChek.enabled = true;
        _used = false;
        _time = 0;
        l_countWile.Clear();
        for (int i = 0; i < 3; i++) l_countWile.Add(i);

        mh_line[0].SetActive(false);
        mh_line[1].SetActive(false);
        mh_line[2].SetActive(false);

        mh_scanerBig.transform.localScale = new Vector3(0.8f, 0.8f, 1f);
        l_posWireY.Clear();
        for (int i = 0; i < _posYWire.Length; i++)  l_posWireY.Add(_posYWire[i]);

        mh_scanerBig.SetActive(false);
        _count = 0;
        _countWire = 0;
        // id indexes ms_aircraftScan, so it must be within that array's length.
        mh_aircraftImage.sprite = ms_aircraftScan[id];
        mh_aircraftTransform.localScale = new Vector3(1.9f, 1f, 1f);

        // Light positions are refilled, so a second StartGame call starts from all of them again.
        l_lightPos.Clear();
        for (int i = 0; i < lightPos.Length; i++)   l_lightPos.Add(lightPos[i]);

        StartCoroutine("IEActivInstrument");
    }

    /// <summary>
    /// Starts one light pulse. IEUsedLight calls back here when it ends, so the pulse repeats every
    /// two seconds until _used is set.
    /// </summary>
    public void ActivLight()
    {
        if (!_used) StartCoroutine("IEUsedLight");

    }

    public void SiseWire() {

        // Each call activates both buttons of one random undetected pair. Pair k uses buttons 2k
        // and 2k+1, so six buttons are needed. It then schedules the next call through IESiseWire.
        if (l_countWile.Count > 0)
        {
            int _id = l_countWile[UnityEngine.Random.Range( 0, l_countWile.Count )];
            switch (_id)
            {
                case 0:
                    c_wileButton[0].Activ();
                    c_wileButton[1].Activ();
                    break;
                case 1:
                    c_wileButton[2].Activ();
                    c_wileButton[3].Activ();
                    break;
                case 2:
                    c_wileButton[4].Activ();
                    c_wileButton[5].Activ();
                    break;
            }
            StartCoroutine("IESiseWire");
        }
        else StartCoroutine("IEDone");
        
    }

    private IEnumerator IESiseWire()
    {
        float _step = 0f;
        while (_step < 1f)
        {
            // Step rises 0.5 per second, so this waits about two seconds before picking another
            // pair.
            _step += 0.5f * Time.deltaTime;
            yield return null;
        }
        SiseWire();
    }
    private void OnMouseDown()
    {
        if (!_used) C_Audio.f_PlayOneShot( (int)E_Audios.OPorch );
    }
    private void OnMouseDrag()
    {
        if (!_used)
        {

            Vector3 _mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            _mousePos.z = 7;

            transform.position = _mousePos;
        }
    }

    private void Update()
    {
        // Holds the aircraft sprite at one fixed world position every frame, whatever the scanner
        // itself does.
        mh_aircraftTransform.position = new Vector3(0.2f, 0.05f, 7.5f);
    }

    private void OnTriggerStay(Collider other)
    {
        if( other.CompareTag("Red") )
        {
            // Grows 3 per second while the scanner stays on a Red collider, so the scan fires
            // after about 0.33 s. Leaving the collider does not reset the value.
            _time += 3 * Time.deltaTime;
            if(_time > 1f)
            {
                C_Audio.f_PlayOneShot((int)E_Audios.Radar);
                // Both colliders go off so the trigger cannot fire again. The big scanner is
                // placed 0.32 above the small one, and the lines and pair list are reset for a
                // fresh round.
                mh_boxCollider.enabled = false;
                mh_boxColliderChek.enabled = false;
                _time = 0f;
                mh_scanerBig.transform.localPosition = new Vector3(mh_scanerSaml.transform.localPosition.x, mh_scanerSaml.transform.localPosition.y + 0.32f, mh_scanerSaml.transform.localPosition.z);
                mh_line[0].SetActive(false);
                mh_line[1].SetActive(false);
                mh_line[2].SetActive(false);
                l_countWile.Clear();
                for (int i = 0; i < 3; i++) l_countWile.Add(i);

                StartCoroutine("IEActivScan");
                _used = true;
            }
        }
    }

    public void Detect(int id)
    {

        // id is a wire pair from 0 to 2 and also indexes mh_line. The third match in a round stops
        // the pair pulsing, counts the round and starts the return.
        mh_line[id].SetActive(true);
        _countWire++;
        l_countWile.Remove(id);
        if(_countWire == 3)
        {
            StopCoroutine("IESiseWire");
            StartCoroutine("IEReturnScan");
            _count++;
            _countWire = 0;
        }
    }

    private IEnumerator IEReturnScan()
    {
        // Waits 1.25 s first, because step falls from 1 at 0.8 per second, and only then glides
        // back.
        float _step = 1f;
        C_Audio.f_PlayOneShot((int)E_Audios.WoodenBeamHit);
        c_particle.ActivParticle(new Vector3(0, 0, transform.position.z), -0.1f);
        while (_step > 0f)
        {
            _step -= 0.8f * Time.deltaTime;
            yield return null;
        }

        // Key 1 of the return curves becomes the current spot, and key 0 holds the rest spot saved
        // in IEActivInstrument. Evaluating step from 1 down to 0 therefore moves the scanner from
        // here back to rest.
        Keyframe _xPos = new Keyframe(1f, transform.localPosition.x);
        Keyframe _yPos = new Keyframe(1f, transform.localPosition.y);
        ac_returnX.MoveKey(1, _xPos);
        ac_returnY.MoveKey(1, _yPos);

        _step = 1f;
        while (_step > 0f)
        {
            _step -= 0.8f * Time.deltaTime;
            transform.localPosition = new Vector3(ac_returnX.Evaluate(_step), ac_returnY.Evaluate(_step), 0f);
            mh_scanerBig.transform.localScale = new Vector3(ac_bigScanerDoneScale.Evaluate(_step), ac_bigScanerDoneScale.Evaluate(_step), 1f);
            mh_scanerBig.transform.localPosition = Vector3.Lerp(mh_scanerBig.transform.localPosition, new Vector3(0f, 0.32f, 0f), 2 * Time.deltaTime);
            yield return null;
        }

        // Dragging is allowed again, and the small scanner returns and scales up over 1.25 s.
        _used = false;
        mh_scanerSaml.SetActive(true);
        mh_scanerBig.SetActive(false);
        C_Audio.f_PlayOneShot((int)E_Audios.WoodenBeamHit);
        _step = 0f;
        while (_step < 1f)
        {
            _step += 0.8f * Time.deltaTime;
            mh_scanerSaml.transform.localScale = new Vector3(ac_smalScanerDoneScale.Evaluate(_step), ac_smalScanerDoneScale.Evaluate(_step), 1f);
            yield return null;
        }
        // Each further round takes an unused light spot. StartGame and two rounds use three
        // entries, so lightPos needs at least three.
        if (_count < 3)
        {

            mh_boxCollider.enabled = true;
            mh_boxColliderChek.enabled = true;
            int _idLightPos = UnityEngine.Random.Range(0, l_lightPos.Count);
            mh_light[1].localPosition = l_lightPos[_idLightPos];
            mh_light[0].localPosition = l_lightPos[_idLightPos];
            l_lightPos.RemoveAt(_idLightPos);
            ActivLight();
        }
        else if (_count == 3)
        {
            // After the third round the controller is told with 0. The start curves then run
            // backward, step 1 to 0, to fly the scanner out before it is deactivated.
            c_particle.NextPlayer();
            c_repairAircraftController.DoneWorkInstrument( 0 );
            C_Audio.f_PlayOneShot((int)E_Audios.WoodenBeamHit);
            _step = 1f;
            while (_step > 0f)
            {
                _step -= 0.8f * Time.deltaTime;
                transform.localPosition = new Vector3(ac_startPosX.Evaluate(_step), ac_startPosY.Evaluate(_step), -3.1f);
                transform.localScale = new Vector3(ac_doneScale.Evaluate(_step), ac_doneScale.Evaluate(_step), 1f);
                yield return null;
            }

            gameObject.SetActive(false);
        }
    }

    IEnumerator IEActivScan()
    {
        float _step = 0f;
        while( _step < 1f)
        {
            _step += 0.8f * Time.deltaTime;
            // The z rotation comes from ac_rotateScan, while the aircraft sprite is pinned in
            // place with no rotation.
            transform.localRotation = new Quaternion(0f, 0f, ac_rotateScan.Evaluate(_step), 1f);
            mh_aircraftTransform.position = new Vector3(0.2f, 0.05f, 7.5f);
            mh_aircraftTransform.rotation = new Quaternion(0f, 0f, 0f, 1f);
            yield return null;
        }

        _step = 0f;

        mh_scanerSaml.SetActive(false);
        mh_scanerBig.SetActive(true);

        l_posWireY.Clear();
        for (int i = 0; i < _posYWire.Length; i++) l_posWireY.Add(_posYWire[i]);

        // Each wire parent gets a distinct random height drawn without replacement, so _posYWire
        // needs at least as many entries as mh_wireParent.
        for ( int i = 0; i < mh_wireParent.Length; i++)
        {
            int _id = UnityEngine.Random.Range(0, l_posWireY.Count );
            mh_wireParent[i].localPosition = new Vector3(0, l_posWireY[_id], 0);
            l_posWireY.RemoveAt(_id);
        }

        for ( int i = 0; i < c_wileButton.Length; i++) c_wileButton[i].StartGame();

        C_Audio.f_PlayOneShot((int)E_Audios.WoodenBeamHit);
        while (_step < 1f)
        {
            _step += 0.8f * Time.deltaTime;
            // The big scanner eases toward (0, 0.2) in world space and keeps its z, while its
            // scale follows _scaleCurve over 1.25 s. Wire pulsing begins afterwards.
            mh_scanerBig.transform.position = Vector3.Lerp(mh_scanerBig.transform.position, new Vector3(0f, 0.2f, mh_scanerBig.transform.position.z), 2 * Time.deltaTime);
            mh_scanerBig.transform.localScale = new Vector3(_scaleCurve.Evaluate(_step), _scaleCurve.Evaluate(_step), 1f);
            yield return null;
        }
        SiseWire();
    }

    IEnumerator IEActivInstrument()
    {
        C_Audio.f_PlayOneShot((int)E_Audios.OPorch);
        float _step = 0f;
        while (_step < 1f)
        {
            // Step rises 1 per second, so the fly-in along the start curves lasts one second.
            _step += 1f * Time.deltaTime;
            transform.localPosition = new Vector3(ac_startPosX.Evaluate(_step), ac_startPosY.Evaluate(_step), -3.1f);
            transform.localScale = new Vector3(ac_startScale.Evaluate(_step), ac_startScale.Evaluate(_step), 1f);
            yield return null;
        }
        int _idLightPos = UnityEngine.Random.Range( 0, l_lightPos.Count );
        mh_light[1].localPosition = l_lightPos[_idLightPos];
        mh_light[0].localPosition = l_lightPos[_idLightPos];
        // The spot reached here is saved as key 0 of the return curves, which is where
        // IEReturnScan glides back to.
        Keyframe _xPos = new Keyframe(0f, transform.localPosition.x);
        Keyframe _yPos = new Keyframe(0f, transform.localPosition.y);
        ac_returnX.MoveKey(0, _xPos);
        ac_returnY.MoveKey(0, _yPos);
        l_lightPos.RemoveAt(_idLightPos);
        ActivLight();
    }

    private IEnumerator IEUsedLight()
    {
        float _step = 0f;
        // The copies keep each image's RGB, and only alpha is driven by the curves. With step
        // rising 0.5 per second, one pulse lasts two seconds.
        Color[] _color = new Color[2];
        _color[0] =  mh_lightImage[0].color;
        _color[1] = mh_lightImage[1].color;
        while (_step < 1f)
        {
            _step += 0.5f * Time.deltaTime;
            _color[0].a = ac_scaleLightCurve_0.Evaluate(_step);
            _color[1].a = ac_scaleLightCurve_1.Evaluate(_step);
            mh_lightImage[0].color = _color[0];
            mh_lightImage[1].color = _color[1];
            mh_light[0].localScale = new Vector3(ac_lightScale.Evaluate(_step), ac_lightScale.Evaluate(_step), 1f);
            mh_light[1].localScale = new Vector3(ac_lightScale.Evaluate(_step), ac_lightScale.Evaluate(_step), 1f);
            yield return null;
        }

        // Restarts the pulse only while _used is still false.
        ActivLight();
    }
}
