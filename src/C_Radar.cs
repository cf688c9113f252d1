/*
 * Turns the object about -z at 100 degrees per second.
 */
using UnityEngine;

public class C_Radar : MonoBehaviour
{
    void Update()
    {
        transform.Rotate(-Vector3.forward * 100 * Time.deltaTime);
    }
}
