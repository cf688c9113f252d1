/*
 * A belt that moves along its local up each frame. Once past local y 6.5, it jumps back below
 * mh_point and replaces its bags: the old ones get Diectiv and a fresh batch of _changeBagage is
 * instantiated at the bag points. cl_baggageSorting tracks the live bags so DoneWork can forward
 * to each one.
 */
using UnityEngine;
using System.Collections.Generic;

public class C_Conveyor : MonoBehaviour
{
    [SerializeField]
    private C_BaggageSorting c_bagageSortingPrefabs;

    [SerializeField]
    private Transform mh_point;
    [SerializeField]
    private Transform[] mh_bagagePoint;

    [Range(0, 2f)]
    [SerializeField]
    private float _speed;

    /// <summary>
    /// Bags per batch, used by StartGame and every Restart. The sorting controller lowers it to 1
    /// after five sorts, and it must not exceed mh_bagagePoint.Length.
    /// </summary>
    public int _changeBagage;

    public List<C_BaggageSorting> cl_baggageSorting = new List<C_BaggageSorting>();

    public void StartGame()
    {
        cl_baggageSorting.Clear();
        for (int ints = 0; ints < _changeBagage; ints++)
        {
            C_BaggageSorting _baggageSorting = Instantiate(c_bagageSortingPrefabs);
            _baggageSorting.ActivBagage(this, mh_bagagePoint[ints].gameObject);
            cl_baggageSorting.Add(_baggageSorting);
        }
        
    }

    void Update()
    {
        Move();
    }

    //Движение. Конвеер.
    private void Move()
    {
        transform.Translate(Vector3.up * _speed * Time.deltaTime);
        if (transform.localPosition.y > 6.5f)
        {
            Restart();
        }
    }

    //Перезапуск.
    private void Restart()
    {
        // The belt restarts 4.538 below mh_point's local y and takes mh_point's z, keeping its own
        // x.
        transform.localPosition = new Vector3(transform.localPosition.x, mh_point.localPosition.y - 4.538f, mh_point.localPosition.z);
        if (cl_baggageSorting.Count > 0)
        {
            for (int ints = 0;  ints < cl_baggageSorting.Count; ints++)
            {
                cl_baggageSorting[ints].Diectiv();
            }
        }
        cl_baggageSorting.Clear();
        for (int ints = 0; ints < _changeBagage; ints++)
        {
            C_BaggageSorting _baggageSorting = Instantiate(c_bagageSortingPrefabs);
            _baggageSorting.ActivBagage(this, mh_bagagePoint[ints].gameObject);
            cl_baggageSorting.Add(_baggageSorting);
        }
    }

    //Удаление багажа из списка.
    public void RemoveBagage(C_BaggageSorting bagage)
    {
        // List.Remove drops the first match and does nothing if the bag is not listed.
        cl_baggageSorting.Remove(bagage);
    }

    //Последушие выполнытся.
    public void DoneWork()
    {
        for (int ints = 0; ints < cl_baggageSorting.Count; ints++)
        {
            cl_baggageSorting[ints].DoneWork();
        }
    }
}
