/*
 * Runs the sorting round. StartGame parks the progress bar and six transforms off screen.
 * ActivGame starts the loop sound and slides them in, after which Work starts conveyors 1 and 2
 * and the three mechanisms. Pistons report each sorted bag through AddCount, which grows the bar a
 * tenth per bag. At five bags each batch shrinks to one bag; at ten, the mechanisms are locked and
 * IEDiectivScaner stops the conveyors, slides everything out and moves on to the next level.
 * DiectivGame aborts all of this and stops the loop sound.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class C_SortingController : MonoBehaviour
{
    [SerializeField]
    private C_GameMananger c_gameMananger;
    [SerializeField]
    private C_Conveyor[] c_conveyor;
    [SerializeField]
    private C_Mechanism[] c_mechanism;
    [SerializeField]
    private C_BorderAuto c_progresBar;
    [SerializeField]
    private C_Particle c_particle;

    [SerializeField]
    private Transform mh_progresBarFon;
    /// <summary>
    /// Entries 0–2 follow _basketAndMehanizmCurve[0] at z -0.5, and entries 3–5 follow
    /// _basketAndMehanizmCurve[1] at z -3. The id passed to AddCount indexes this array for the
    /// particle position, so it must be 0–5.
    /// </summary>
    [SerializeField]
    private Transform[] mh_basketAndMehanizmTran;
    [SerializeField]
    private Transform mh_progresBar;

    [SerializeField]
    private AnimationCurve _progressBarPos;
    [SerializeField]
    private AnimationCurve _progressBarAdd;
    [SerializeField]
    private AnimationCurve[] _basketAndMehanizmCurve;
    [Range(0, 2f)]
    [SerializeField]
    private float _speed;

    /// <summary>
    /// Bags sorted this round; it sets the bar length and the thresholds at 5 and 10.
    /// </summary>
    private int _count;
    List<C_BaggageSorting> cl_bagage = new List<C_BaggageSorting>();
    private int _id;

    public void StartGame()
    {
        // Parked positions: the background sits at y 0.85, the first three entries above at y 2
        // and the last three below at y -2.
        mh_progresBarFon.localPosition = new Vector3(1, 0.85f, 0);
        mh_progresBar.localScale = new Vector3(0, 1, 1);
        mh_basketAndMehanizmTran[0].localPosition = new Vector3(-0.986f, 2, -0.5f);
        mh_basketAndMehanizmTran[1].localPosition = new Vector3(-0.387f, 2, -0.5f);
        mh_basketAndMehanizmTran[2].localPosition = new Vector3(0.216f, 2, -0.5f);
        mh_basketAndMehanizmTran[3].localPosition = new Vector3(-0.986f, -2, -3);
        mh_basketAndMehanizmTran[4].localPosition = new Vector3(-0.387f, -2, -3);
        mh_basketAndMehanizmTran[5].localPosition = new Vector3(0.216f, -2, -3);
        _count = 0;
        cl_bagage.Clear();
    }

    //Влючает процесс сортировки багажа.
    public void ActivGame()
    {
        c_progresBar.StartGame();
        StartCoroutine("IEActiv");
    }

    public void Work()
    {
        c_conveyor[1].StartGame();
        c_conveyor[2].StartGame();
        c_mechanism[0].StartGame();
        c_mechanism[1].StartGame();
        c_mechanism[2].StartGame();
    }

    //Добавление багажа.
    public void AddCount(C_BaggageSorting bagage, int id)
    {
        // Counts 1–10 each animate the bar, while an 11th or later bag is only recorded. For
        // example, the fifth bag grows the bar toward 0.5 and sets every conveyor to one bag per
        // batch.
        _count++;
        _id = id; 
        cl_bagage.Add(bagage);
        if(_count < 11)
        {
            StartCoroutine("IEAddCount");
            if (_count == 5)
            {
                c_conveyor[0]._changeBagage = 1;
                c_conveyor[1]._changeBagage = 1;
                c_conveyor[2]._changeBagage = 1;
            }
        }
        if(_count == 10)
        {
            
            c_mechanism[0]._done = true;
            c_mechanism[1]._done = true;
            c_mechanism[2]._done = true;
            // This runs once, exactly when the tenth bag arrives.
            StartCoroutine("IEDiectivScaner");
        }
    }

    //Выполнаяется если нажата кнопка.
    IEnumerator IEActiv()
    {
        C_Audio.f_SetLoopVolume(40, 0.55f);
        C_Audio.f_PlayLoopVolume();
        float _step = 0;
        while(_step < 1)
        {
            // A pause of about 1/_speed seconds comes before anything moves; the slide-in then
            // takes about as long again.
            _step += _speed * Time.deltaTime;
            yield return null;
        }

        _step = 0;
        while(_step < 1)
        {
            _step += _speed * Time.deltaTime;
            // While in play the background sits at y 0.73, against 0.85 when parked or sliding
            // out.
            mh_progresBarFon.localPosition = new Vector3(_progressBarPos.Evaluate(_step), 0.73f, 0);
            mh_basketAndMehanizmTran[0].localPosition = new Vector3(-0.986f, _basketAndMehanizmCurve[0].Evaluate(_step), -0.5f);
            mh_basketAndMehanizmTran[1].localPosition = new Vector3(-0.387f, _basketAndMehanizmCurve[0].Evaluate(_step), -0.5f);
            mh_basketAndMehanizmTran[2].localPosition = new Vector3(0.216f, _basketAndMehanizmCurve[0].Evaluate(_step), -0.5f);
            mh_basketAndMehanizmTran[3].localPosition = new Vector3(-0.986f, _basketAndMehanizmCurve[1].Evaluate(_step), -3);
            mh_basketAndMehanizmTran[4].localPosition = new Vector3(-0.387f, _basketAndMehanizmCurve[1].Evaluate(_step), -3);
            mh_basketAndMehanizmTran[5].localPosition = new Vector3(0.216f, _basketAndMehanizmCurve[1].Evaluate(_step), -3);
            yield return null;
        }

        // Conveyor 0 is not started here, although it still receives the batch-size change and
        // DoneWork.
        Work();
    }

    //Добавляет.
    IEnumerator IEAddCount()
    {
        float _step = 0;
        int _idBin = _id;
        // Rebuilds the shared curve from the current scale to a tenth per bag counted, so bags
        // landing close together still leave the bar full at ten.
        Keyframe startKey = new Keyframe(0, mh_progresBar.localScale.x);
        Keyframe endKey = new Keyframe(1, _count * 0.1f);
        _progressBarAdd.MoveKey(0, startKey);
        _progressBarAdd.MoveKey(1, endKey);
        while(_step < 1)
        {
            // Each bar update lasts about 1 s. A run started while another is still going takes
            // its start from the scale reached so far.
            _step += 1 * Time.deltaTime;
            mh_progresBar.localScale = new Vector3(_progressBarAdd.Evaluate(_step), 1, 1);
            yield return null;
        }
        // The bin is the one this run's bag went into, even if another bag arrived meanwhile.
        c_particle.ActivParticle(mh_basketAndMehanizmTran[_idBin].position, -3f);
    }
    
    //Выключение сореровки.
    IEnumerator IEDiectivScaner()
    {
        float _step = 0;
        while (_step < 1)
        {
            // After the tenth bag, about 2 s (1 / 0.5) pass before the conveyors wind down.
            _step += 0.5f * Time.deltaTime;
            yield return null;
        }
        
        c_conveyor[0].DoneWork();
        c_conveyor[1].DoneWork();
        c_conveyor[2].DoneWork();

        // The slide-out runs the slide-in curves from 1 back to 0.
        _step = 1;
        while (_step > 0)
        {
            _step -= _speed * Time.deltaTime;
            mh_progresBarFon.localPosition = new Vector3(_progressBarPos.Evaluate(_step), 0.85f, 0);
            mh_basketAndMehanizmTran[0].localPosition = new Vector3(-0.986f, _basketAndMehanizmCurve[0].Evaluate(_step), -0.5f);
            mh_basketAndMehanizmTran[1].localPosition = new Vector3(-0.387f, _basketAndMehanizmCurve[0].Evaluate(_step), -0.5f);
            mh_basketAndMehanizmTran[2].localPosition = new Vector3(0.216f, _basketAndMehanizmCurve[0].Evaluate(_step), -0.5f);
            mh_basketAndMehanizmTran[3].localPosition = new Vector3(-0.986f, _basketAndMehanizmCurve[1].Evaluate(_step), -3);
            mh_basketAndMehanizmTran[4].localPosition = new Vector3(-0.387f, _basketAndMehanizmCurve[1].Evaluate(_step), -3);
            mh_basketAndMehanizmTran[5].localPosition = new Vector3(0.216f, _basketAndMehanizmCurve[1].Evaluate(_step), -3);
            yield return null;
        }
        C_Audio.f_PlayOneShot(13);
        c_particle.DoneLevel();
        c_gameMananger.NextLevel(3);
    }

    public void DiectivGame()
    {
        // This also cancels a pending shutdown, so NextLevel is not reached from it.
        StopAllCoroutines();
        C_Audio.f_StopLoopVolume();
    }

}
