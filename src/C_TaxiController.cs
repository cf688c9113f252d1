/*
 * Runs the taxi level in two phases over passenger indices 0 to 3. ActivGame opens the doors, then
 * ActivPlayer and IEWait call each other, sending one random unused index to TaxiActivPlayer about
 * every 6.7 seconds. Once the list is empty, it is refilled, the doors close and the taxi moves.
 * ActivPlayerDone and IEWaitDone then send each index to TaxiGo in a new random order about every
 * 3.3 seconds. After the last one, the taxi drives off and NextLevel(9) is called.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class C_TaxiController : MonoBehaviour
{
    [SerializeField]
    private C_GameMananger c_gameMananger;
    [SerializeField]
    private C_Player c_player;
    [SerializeField]
    private C_Particle c_particle;
    [SerializeField]
    private C_Taxi c_taxi;
    [SerializeField]
    private Transform mh_taxi;
    [SerializeField]
    private Transform[] mh_door;

    [SerializeField]
    private AnimationCurve ac_taxiStart;
    [SerializeField]
    private AnimationCurve ac_taxiDone;
    [SerializeField]
    private AnimationCurve ac_leftDoor;
    [SerializeField]
    private AnimationCurve ac_rightDoor;

    /// <summary>
    /// Indices not yet used in the current phase; AddListPlayer refills it with 0 to 3, so each
    /// index is used once per phase.
    /// </summary>
    private List<int> l_countPlayer = new List<int>();

    /// <summary>
    /// Shared by every coroutine in this class, so two of them running at once would disturb each
    /// other's timing.
    /// </summary>
    private float _step;

    public void StartGame()
    {
    }
    public void ActivGame()
    {
        c_player.TaxiActiv();
        AddListPlayer();
        StartCoroutine("IEActivGame");
    }

    private void AddListPlayer()
    {
        l_countPlayer.Clear();
        for (int a = 0; a < 4; a++)
        {
            l_countPlayer.Add(a);
        }
    }

    private IEnumerator IEActivGame()
    {
        C_Audio.f_PlayOneShot(73);
        _step = 0;

        while (_step < 1)
        {
            _step += 1 * Time.deltaTime;
            mh_door[0].localPosition = new Vector3(ac_leftDoor.Evaluate(_step), mh_door[0].localPosition.y, mh_door[0].localPosition.z);
            mh_door[1].localPosition = new Vector3(ac_rightDoor.Evaluate(_step), mh_door[1].localPosition.y, mh_door[1].localPosition.z);
            yield return null;
        }
        ActivPlayer();
    }

    public void ActivPlayer()
    {
        if (l_countPlayer.Count > 0)
        {
            // Random.Range with int bounds excludes the maximum; for example, with 3 indices left,
            // _Id is 0, 1 or 2.
            int _Id = Random.Range(0, l_countPlayer.Count);
            c_player.TaxiActivPlayer(l_countPlayer[_Id]);
            // The values are unique, so removing by value deletes exactly the index just chosen.
            l_countPlayer.Remove(l_countPlayer[_Id]);
            StartCoroutine("IEWait");
        }       
        else
        {
            // Refilling before the doors close gives the second phase all four indices again.
            AddListPlayer();
            c_player.f_OffSaundIddle(0, false);
            c_player.f_OffSaundIddle(1, false);
            c_player.f_OffSaundIddle(2, false);
            c_player.f_OffSaundIddle(3, false);
            StartCoroutine("IEDoorClose");
        }
    }
    public void ActivPlayerDone()
    {
        if (l_countPlayer.Count > 0)
        {
            int _Id = Random.Range(0, l_countPlayer.Count);
            c_player.TaxiGo(l_countPlayer[_Id]);
            l_countPlayer.Remove(l_countPlayer[_Id]);
            StartCoroutine("IEWaitDone");
        }
        else
        {
            StartCoroutine("IEDone");
        }
    }

    private IEnumerator IEDone()
    {
        // After a one-second pause the taxi runs out along ac_taxiDone over 5 seconds before the
        // next level loads.
        yield return new WaitForSeconds(1);
        C_Audio.f_PlayOneShot(C_Audio.ef_lets_do_it_again);
        c_particle.DoneLevel();
        c_taxi.ActivTaxi();
        _step = 0;
        while (_step < 1)
        {
            _step += 0.2f * Time.deltaTime;
            mh_taxi.localPosition = new Vector3(ac_taxiDone.Evaluate(_step), -0.3f, -8);
            yield return null;
        }
        c_gameMananger.NextLevel(9);
    }

    private IEnumerator IEWait()
    {
        _step = 0;
        while (_step < 1)
        {
            _step += 0.15f * Time.deltaTime;         
            yield return null;
        }
        ActivPlayer();
    }
    private IEnumerator IEDoorClose()
    {
        C_Audio.f_PlayOneShot(73);
        _step = 1;

        while (_step > 0)
        {
            _step -= 1 * Time.deltaTime;
            mh_door[0].localPosition = new Vector3(ac_leftDoor.Evaluate(_step), mh_door[0].localPosition.y, mh_door[0].localPosition.z);
            mh_door[1].localPosition = new Vector3(ac_rightDoor.Evaluate(_step), mh_door[1].localPosition.y, mh_door[1].localPosition.z);
            yield return null;
        }
        c_taxi.ActivTaxi();
        _step = 0;
        while (_step < 1)
        {
            _step += 0.2f * Time.deltaTime;
            mh_taxi.localPosition = new Vector3(ac_taxiStart.Evaluate(_step), -0.3f, -8);
            yield return null;
        }
        // The second phase begins only after the taxi's 5-second move along ac_taxiStart.
        ActivPlayerDone();
    }

    private IEnumerator IEWaitDone()
    {
        _step = 0;
        while (_step < 1)
        {
            _step += 0.3f * Time.deltaTime;
            yield return null;
        }
        ActivPlayerDone();
    }

    public void DiectivGame()
    {
        // Halts the current phase chain, so no further passengers are sent and the doors and taxi
        // stay where they are.
        StopAllCoroutines();
    }
}
