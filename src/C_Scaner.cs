/*
 * Controls the scanner's visuals. ScanerWork sweeps the scanner sprite along _scanerCurve and
 * back, blinking light 2 between the legs and calling StopScaner at the end. LightActiv shows one
 * of four lights: it blinks for ids 0 and 2 and stays steady otherwise. The lights form two pairs,
 * 0–1 and 2–3, and LightOff picks the pair to clear from the stored scan id.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class C_Scaner : MonoBehaviour
{
    [SerializeField]
    private C_TamognyController c_tamognyController;

    [SerializeField]
    private SpriteRenderer mh_scanerSpriteRenderer;
    [SerializeField]
    private GameObject[] mh_light;

    [SerializeField]
    private AnimationCurve _scanerCurve;
    /// <summary>
    /// IEActivLight reads this at each step, so a new LightActiv during a blink changes which light
    /// the rest of the blink toggles.
    /// </summary>
    private int _lightId;
    private int _id;

    //Начало уровня.
    public void StartGame()
    {
        transform.localPosition = new Vector3(-0.06f, -0.6f, -0.6f);
        transform.localScale = new Vector3(1, 1, 1);
        mh_scanerSpriteRenderer.enabled = false;
        mh_light[0].SetActive(false);
        mh_light[1].SetActive(false);
        mh_light[2].SetActive(false);
        mh_light[3].SetActive(false);
    }

    public void LightActiv(int id, int idScane)
    {
        _lightId = id;
        _id = idScane;
        if (id == 0 || id == 2)
        {
            StartCoroutine("IEActivLight");
        }
        else
        {
            LightOff();
            C_Audio.f_PlayOneShot(33);
            mh_light[id].SetActive(true);
        }
    }

    public void LightOff()
    {
        // A scan id other than 0 or 1 turns nothing off.
        switch (_id)
        {
            case 0:
                mh_light[0].SetActive(false);
                mh_light[1].SetActive(false);
                break;
            case 1:
                mh_light[2].SetActive(false);
                mh_light[3].SetActive(false);
                break;
        }
    }

    //Конец миниигры.
    public void DoneLevel()
    {
        // This also ends a blink or sweep in progress; the scanner sprite's visibility is left as
        // it was.
        StopAllCoroutines();
        mh_light[0].SetActive(false);
        mh_light[1].SetActive(false);
        mh_light[2].SetActive(false);
        mh_light[3].SetActive(false);
    }

    //Скан.
    public void ScanerWork()
    {
        mh_scanerSpriteRenderer.enabled = true;
        StartCoroutine("Work");
    }

    IEnumerator Work()
    {
        C_Audio.f_PlayOneShot(32);
        float _step = 0;
        while (_step < 1)
        {
            // Each leg lasts about 2 s (1 / 0.5), and the return leg flips the sprite with y scale
            // -1.
            _step += 0.5f * Time.deltaTime;
            transform.localPosition = new Vector3(-0.06f, _scanerCurve.Evaluate(_step), -3);
            transform.localScale = new Vector3(1, 1, 1);
            yield return null;
        }
        LightActiv(2, 1);

        _step = 1;
        while (_step > 0)
        {
            _step -= 0.5f * Time.deltaTime;
            transform.localPosition = new Vector3(-0.06f, _scanerCurve.Evaluate(_step), -3);
            transform.localScale = new Vector3(1, -1, 1);
            yield return null;
        }

        c_tamognyController.StopScaner();
        mh_scanerSpriteRenderer.enabled = false;
    }

    //Подсветка.
    IEnumerator IEActivLight()
    {
        C_Audio.f_PlayOneShot(34);
        LightOff();
        mh_light[_lightId].SetActive(true);

        // Each wait is about 0.2 s (1 / 5). The sequence is on, off, on, off, on, so the light
        // ends lit and the sound plays three times.
        float _step = 0;
        while(_step < 1)
        {
            _step += 5 * Time.deltaTime;
            yield return null;
        }

        LightOff();

        _step = 0;
        while (_step < 1)
        {
            _step += 5 * Time.deltaTime;
            yield return null;
        }

        C_Audio.f_PlayOneShot(34);
        mh_light[_lightId].SetActive(true);

        _step = 0;
        while (_step < 1)
        {
            _step += 5 * Time.deltaTime;
            yield return null;
        }

        LightOff();

        _step = 0;
        while (_step < 1)
        {
            _step += 5 * Time.deltaTime;
            yield return null;
        }
        C_Audio.f_PlayOneShot(34);
        mh_light[_lightId].SetActive(true);
    }

}
