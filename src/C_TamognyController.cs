/*
 * Runs the customs scanning step for a series of passengers. ActivTamogny resets the basket and
 * belt and, after a delay, brings in the current passenger and their baggage. Each press of the
 * scanner button either sends baggage through, while fewer than three counts are in, or moves the
 * basket left and scans the passenger. Every AddCount call advances the count and returns a
 * slightly lower z value. The sixth count lifts the basket out and brings the next passenger,
 * unless StopScaner has raised the passenger count to 4, in which case the level ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class C_TamognyController : MonoBehaviour
{
    [SerializeField]
    private C_GameMananger c_gameMananger;
    [SerializeField]
    private C_Player c_player;
    [SerializeField]
    private C_ButtonMove c_buttonMuve;
    [SerializeField]
    private C_Baggage c_baggage;
    [SerializeField]
    private C_Scaner c_scaner;

    [SerializeField]
    private C_Particle c_particle;

    [SerializeField]
    private SpriteRenderer mh_buttonSpriteRenderer;

    [SerializeField]
    private SpriteRenderer mh_lentaSpriteRenderer;
    [SerializeField]
    private Sprite[] ms_buttnoSprite;
    [SerializeField]
    private Sprite[] ms_lentaSprite;

    [SerializeField]
    private Transform mh_korzina;

    [SerializeField]
    private AnimationCurve ac_korzinaLeft;
    [SerializeField]
    private AnimationCurve ac_korzinaRight;
    [SerializeField]
    private AnimationCurve ac_korzinaStop;
    [SerializeField]
    private AnimationCurve ac_korzinaUp;

    /// <summary>
    /// Rate for the basket and start-delay loops. A value of 0, allowed by the range, would keep
    /// those loops from ever ending.
    /// </summary>
    [SerializeField]
    [Range(0,2)]
    private float _speed;

    /// <summary>
    /// Raised only by StopScaner. IEDiectivScaner compares it with 4 and passes it to ActivTamogny
    /// as the passenger index.
    /// </summary>
    public int _countPlayer;
    /// <summary>
    /// AddCall tally for one passenger: below 3 a button press scans baggage, 3 switches to the
    /// passenger scan, and 6 closes the round.
    /// </summary>
    private int _count;

    /// <summary>
    /// Starts at -0.01 and drops 0.0001 per AddCount, so every caller gets a distinct value; for
    /// example, the third call returns -0.0103.
    /// </summary>
    private float _laerObj;

    public void StartGame()
    {
        _countPlayer = 0;
        _count = 0;
        c_scaner.StartGame();
        mh_buttonSpriteRenderer.sprite = ms_buttnoSprite[0];
        _laerObj = -0.01f;
    }


    public void ActivTamogny()
    {
        mh_korzina.localPosition = new Vector3(0, -1.5f, -6.5f);
        mh_lentaSpriteRenderer.sprite = ms_lentaSprite[0];
        StartCoroutine("IEActivTamogny");
    }

    public void CheckBaggage()
    {
        mh_buttonSpriteRenderer.sprite = ms_buttnoSprite[0];
        C_Audio.f_PlayOneShot(37);
        c_buttonMuve.ActiveButton();
    }
    public void ActivScaner()
    {
        mh_buttonSpriteRenderer.sprite = ms_buttnoSprite[1];
        C_Audio.f_PlayOneShot(39);
        c_buttonMuve.DiectivButton();
        // From a count of 3 onward a press scans the passenger instead of more baggage.
        if (_count < 3)
        {
            c_baggage.ScanBaggege();
            StartCoroutine("IELentaMove");
            StartCoroutine("IEActivScaner");
        }
        else
        {
            StartCoroutine("IELeftScaner");
        }
    }
    public float AddCount()
    {
        _count++;
        // At 6 the count restarts at 0 so the next passenger begins fresh; at 3 the button is
        // offered again for the passenger scan.
        if (_count == 6)
        {
            _count = 0;
            c_scaner.LightActiv(3, 1);
            StartCoroutine("IEDiectivScaner");
        }
        else if (_count == 3)
        {         
            c_buttonMuve.ActiveButton();
            mh_buttonSpriteRenderer.sprite = ms_buttnoSprite[0];
            c_scaner.LightActiv(1, 0);
        }
        _laerObj -= 0.0001f;
        return _laerObj;
    }

    public void StopScaner()
    {
        _countPlayer++;      
    }

    private IEnumerator IEDiectivScaner()
    {
        C_Audio.f_PlayOneShot(36);
        float _step = 0;
        while (_step < 1)
        {
            _step += 1 * Time.deltaTime;
            mh_korzina.localPosition = new Vector3(ac_korzinaStop.Evaluate(_step), -0.65f, -6.5f);
            yield return null;
        }

        C_Audio.f_PlayOneShot(37);
        _step = 1;
        while (_step > 0)
        {
            // The step runs from 1 down, so ac_korzinaUp plays backwards here, which is the
            // reverse of the rise in IEActivScaner.
            _step -= _speed * Time.deltaTime;
            mh_korzina.localPosition = new Vector3(0, ac_korzinaUp.Evaluate(_step), -6.5f);
            yield return null;
        }
        c_baggage.DoneScane();
        StartCoroutine("IELentaDone");

        // Below 4, the next passenger comes after about 5 seconds (0.2 per second) with the
        // scanner, baggage and z value reset. At exactly 4 the level ends after the same wait.
        if (_countPlayer < 4)
        {
            c_player.DiectivTamogny();
            c_particle.NextPlayer();
            C_Audio.f_PlayOneShot(13);

            _step = 0;
            while (_step < 1)
            {
                _step += 0.2f * Time.deltaTime;
                yield return null;
            }
            c_scaner.StartGame();
            c_player.ActivTamogny(_countPlayer);
            c_baggage.ActivBaggage();
            _laerObj = -0.01f;
        }
        else if (_countPlayer == 4)
        {
            c_player.DiectivTamogny();
            c_particle.DoneLevel();
            C_Audio.f_PlayOneShot(C_Audio.ef_lets_do_it_again);
            _step = 0;
            while (_step < 1)
            {
                _step += 0.2f * Time.deltaTime;
                yield return null;
            }
            c_scaner.DoneLevel();
            c_gameMananger.NextLevel(2);
        }       
    }



    private IEnumerator IELentaMove()
    {      
        float _step = 0;
        while (_step < 1)
        {
            // The belt starts one second after the press and then animates for about 1.67 seconds.
            _step += 1 * Time.deltaTime;
            yield return null;
        }      
        float _index = 0;
        _step = 0;
        
        while (_step < 1)
        {
            _step += 0.6f * Time.deltaTime;      
            // Cycles through belt frames 0 to 2 at roughly 7 frames per second. The reset when the
            // value reaches 3 keeps the index inside the three sprites, so ms_lentaSprite needs at
            // least 3 entries.
            _index += 7 * Time.deltaTime;
            if (_index >= 3)
            {
                _index = 0;
            }
            mh_lentaSpriteRenderer.sprite = ms_lentaSprite[(int)_index];
            yield return null;
        }       
    }

    private IEnumerator IELentaDone()
    {        
        float _step = 0;
        float _index = 0;
        while (_step < 1)
        {
            // Runs the belt for about 2 seconds after the baggage is done, using the same frame
            // cycling as IELentaMove.
            _step += 0.5f * Time.deltaTime;
            _index += 7 * Time.deltaTime;
            if (_index >= 3)
            {
                _index = 0;
            }
            mh_lentaSpriteRenderer.sprite = ms_lentaSprite[(int)_index];
            yield return null;
        }
    }
    private IEnumerator IEActivScaner()
    {
        // After a 2-second pause the basket rises along ac_korzinaUp, then slides right; each leg
        // lasts 1/_speed seconds.
        float _step = 0;
        while (_step < 1)
        {
            _step += 0.5f * Time.deltaTime;
            yield return null;
        }
        _step = 0;
        C_Audio.f_PlayOneShot(37);
        while (_step < 1)
        {
            _step += _speed * Time.deltaTime;
            mh_korzina.localPosition = new Vector3(0, ac_korzinaUp.Evaluate(_step), -6.5f);
            yield return null;
        }
        C_Audio.f_PlayOneShot(36);
        _step = 0;
        while (_step < 1)
        {
            _step += _speed * Time.deltaTime;
            mh_korzina.localPosition = new Vector3(ac_korzinaRight.Evaluate(_step), -0.65f, -6.5f);
            yield return null;
        }       
    }
    private IEnumerator IELeftScaner()
    {
        // Slides the basket left over one second and waits another second before starting the
        // scanner and the passenger scan.
        c_player.ActivScaner();
        C_Audio.f_PlayOneShot(36);
        float _step = 0;
        while (_step < 1)
        {
            _step += 1 * Time.deltaTime;
            mh_korzina.localPosition = new Vector3(ac_korzinaLeft.Evaluate(_step), -0.65f, -6.5f);
            yield return null;
        }
        _step = 0;
        while (_step < 1)
        {
            _step += 1 * Time.deltaTime;
            yield return null;
        }
        c_scaner.ScanerWork();
        c_baggage.ScanPlayer();
    }
    private IEnumerator IEActivTamogny()
    {
        float _step = 0;
        while (_step < 1)
        {
            // Waits 1/_speed seconds before the passenger and baggage appear.
            _step += _speed * Time.deltaTime;
            yield return null;
        }
        c_player.ActivTamogny(_countPlayer);
        c_baggage.ActivBaggage();
    }

    public void DiectivGame()
    {
        // Halts every belt, basket and round coroutine, leaving objects wherever they stopped.
        StopAllCoroutines();
    }
}
