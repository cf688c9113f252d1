/*
 * Prints each string passed to f_OnUnity to the Unity log.
 */
using UnityEngine;

public class C_CallbackOnUnity : MonoBehaviour
{
	public void f_OnUnity(string _data)
	{
		print ("f_OnUnity ->" + _data);
	}
}
