/*
 * Runs one round of a cash-till minigame. RandomBancnotes picks how many notes of each of four
 * denominations to deal and returns their total value. ActivKassa then opens the till and deals
 * that many C_Banknotes, and each note dropped on its matching target calls Count. When every
 * dealt note has been counted, the till closes in reverse order and C_KassaController.DiectivKassa
 * is called. RandomBancnotes must run before ActivKassa, which reads the counts it stores.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class C_Kassa : MonoBehaviour
{
    [SerializeField] C_KassaController c_kassaController;
    [SerializeField] C_Banknotes[] c_banknotes_1, c_banknotes_5, c_banknotes_10, c_banknotes_20;
    [SerializeField] SpriteRenderer mh_fonSpriteRenderer;
    [SerializeField] Transform mh_kassaTop, mh_kassaDesk;
    [SerializeField] Transform[] mh_banknotesUsed;
    [SerializeField] AnimationCurve _kassaMove, _deskMove, _foonCurve;
    /// <summary>
    /// _speed scales every open and close stage, each taking about 1/_speed seconds; at 0 the step
    /// never grows and the coroutine waits indefinitely.
    /// </summary>
    [SerializeField][Range(0f ,2f)] float _speed;
    private float _xPos, _zPos;
    private int _count, _countBanknotes, random_1, random_5, random_10, random_20;
    public void StartGame()
    {
        // Indices 0 to 3 are reset explicitly, so each denomination array needs at least four
        // notes.
        c_banknotes_1[0].StartGame();
        c_banknotes_1[1].StartGame();
        c_banknotes_1[2].StartGame();
        c_banknotes_1[3].StartGame();
        c_banknotes_5[0].StartGame();
        c_banknotes_5[1].StartGame();
        c_banknotes_5[2].StartGame();
        c_banknotes_5[3].StartGame();
        c_banknotes_10[0].StartGame();
        c_banknotes_10[1].StartGame();
        c_banknotes_10[2].StartGame();
        c_banknotes_10[3].StartGame();
        c_banknotes_20[0].StartGame();
        c_banknotes_20[1].StartGame();
        c_banknotes_20[2].StartGame();
        c_banknotes_20[3].StartGame();
        for (int i = 0; i < mh_banknotesUsed.Length; i++)
        {
            // Each used pile gets a fresh random tilt every round.
            mh_banknotesUsed[i].localRotation = new Quaternion(0f, 0f, Random.Range(-0.2f, 0.2f), 1f);
        }
        _xPos = 0.85f;
        _zPos = 0f;
        _countBanknotes = 0;
    }
    public void ActivKassa()
    {
        // The count is the number of notes dealt, not their value. For example, counts 2, 1, 3, 1
        // need 7 Count calls before the till closes.
        _count = random_1 + random_5 + random_10 + random_20;
        StartCoroutine(IEOpenKassa());
    }
    public int RandomBancnotes()
    {
        // Integer Random.Range excludes the upper bound, so with four notes per array each count
        // is 1 to 3 and every denomination is dealt at least once.
        random_1 = Random.Range(1, c_banknotes_1.Length);
        random_5 = Random.Range(1, c_banknotes_5.Length);
        random_10 = Random.Range(1, c_banknotes_10.Length);
        random_20 = Random.Range(1, c_banknotes_20.Length);
        // Value of the draw: for example, 2, 1, 3, 1 notes give 2 + 5 + 30 + 20 = 57.
        _countBanknotes = random_1 + random_5 * 5 + random_10 * 10 + random_20 * 20;
        return _countBanknotes;
    }
    public void Count()
    {
        _count--;
        if (_count == 0)
        {
            // Stopping by name before starting keeps two close animations from running at once.
            // The string form matters because StopCoroutine by name only stops coroutines started
            // by name.
            StopCoroutine("IECloseKassa");
            StartCoroutine("IECloseKassa");
        }
    }
    IEnumerator IEOpenKassa()
    {
        float _step = 0f;
        // Starts fully transparent; alpha then follows _foonCurve as the step goes to 1.
        Color _color = new Color(1f, 1f, 1f, 0f);
        while (_step < 1f)
        {
            _step += _speed * Time.deltaTime;
            _color.a = _foonCurve.Evaluate(_step);
            mh_fonSpriteRenderer.color = _color;
            yield return null;
        }
        C_Audio.f_PlayOneShot(21);
        _step = 0f;
        while (_step < 1f)
        {
            _step += _speed * Time.deltaTime;
            mh_kassaTop.localPosition = new Vector3(-0.4f, _kassaMove.Evaluate(_step), -0.1f);
            yield return null;
        }
        // Each denomination is dealt from the same start spot, one note every 0.1 s (rate 10),
        // each shifted by x +0.03 and z -0.1. The third note therefore lands at (0.91, -0.2).
        _xPos = 0.85f;
        _zPos = 0f;
        for (int i = 0; i < random_1; i++)
        {
            _step = 0f;
            while (_step < 1f)
            {
                _step += 10f * Time.deltaTime;
                yield return null;
            }
            // i stays below random_1, which is at most Length - 1, so the index is in range; the
            // same holds for the loops below.
            c_banknotes_1[i].Activ(_xPos, _zPos);
            _xPos += 0.03f;
            _zPos -= 0.1f;
        }
        C_Audio.f_PlayOneShot(24);
        _xPos = 0.85f;
        _zPos = 0f;
        for (int i = 0; i < random_5; i++)
        {
            _step = 0f;
            while (_step < 1f)
            {
                _step += 10f * Time.deltaTime;
                yield return null;
            }
            c_banknotes_5[i].Activ(_xPos, _zPos);
            _xPos += 0.03f;
            _zPos -= 0.1f;
        }
        _xPos = 0.85f;
        _zPos = 0f;
        for (int i = 0; i < random_10; i++)
        {
            _step = 0f;
            while (_step < 1f)
            {
                _step += 10f * Time.deltaTime;
                yield return null;
            }
            c_banknotes_10[i].Activ(_xPos, _zPos);
            _xPos += 0.03f;
            _zPos -= 0.1f;
        }
        C_Audio.f_PlayOneShot(24);
        _xPos = 0.85f;
        _zPos = 0f;
        for (int i = 0; i < random_20; i++)
        {
            _step = 0f;
            while (_step < 1f)
            {
                _step += 10f * Time.deltaTime;
                yield return null;
            }
            c_banknotes_20[i].Activ(_xPos, _zPos);
            _xPos += 0.03f;
            _zPos -= 0.1f;
        }
        // A pause of about 0.67 s before the desk slides in.
        _step = 0f;
        while (_step < 1f)
        {
            _step += 1.5f * Time.deltaTime;
            yield return null;
        }
        C_Audio.f_PlayOneShot(22);
        _step = 0f;
        while (_step < 1f)
        {
            _step += _speed * Time.deltaTime;
            mh_kassaDesk.localPosition = new Vector3(0f, _deskMove.Evaluate(_step), 0.05f);
            yield return null;
        }
    }
    IEnumerator IECloseKassa()
    {
        C_Audio.f_PlayOneShot(22);
        // Closing runs the same curves backwards from step 1 down to 0: desk first, then till top,
        // then the background fade, the reverse of IEOpenKassa.
        float _step = 1f;
        while (_step > 0f)
        {
            _step -= _speed * Time.deltaTime;
            mh_kassaDesk.localPosition = new Vector3(0f, _deskMove.Evaluate(_step), 0.05f);
            yield return null;
        }
        C_Audio.f_PlayOneShot(21);
        _step = 1f;
        while (_step > 0f)
        {
            _step -= _speed * Time.deltaTime;
            mh_kassaTop.localPosition = new Vector3(-0.4f, _kassaMove.Evaluate(_step), -0.1f);
            yield return null;
        }
        _step = 1f;
        Color _color = new Color(1f, 1f, 1f, 1f);
        while (_step > 0f)
        {
            _step -= _speed * Time.deltaTime;
            _color.a = _foonCurve.Evaluate(_step);
            mh_fonSpriteRenderer.color = _color;
            yield return null;
        }
        // Called only once the background has faded out.
        c_kassaController.DiectivKassa();
    }
}
