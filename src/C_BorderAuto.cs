/*
 * When StartGame is called, moves this object onto an edge of the camera view. MiddleLeft and
 * MiddleRight set only x, to the left or right screen edge. LowerCenter sets only y. Any other
 * anchor leaves the object where it is.
 */
using UnityEngine;

public class C_BorderAuto : MonoBehaviour {

    public Camera _camera;
    public TextAnchor me_position;

    public void StartGame()
    {


        if (me_position == TextAnchor.MiddleLeft)
        {                        
            transform.position = new Vector3(_camera.ScreenToWorldPoint(Vector3.zero).x, transform.position.y, transform.position.z);            
        }
        else if (me_position == TextAnchor.MiddleRight)
        {
            transform.position = new Vector3(_camera.ScreenToWorldPoint(new Vector3(Screen.width, 0, 0)).x, transform.position.y, transform.position.z);
        }
        else if (me_position == TextAnchor.LowerCenter)
        {
            transform.position = new Vector3(transform.position.x, _camera.ScreenToWorldPoint(new Vector3(0, _camera.nearClipPlane, 0)).y, transform.position.z);            
        }
    }    
}
