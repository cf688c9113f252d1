/*
 * A clickable button that slides in and out along curves set in the editor. It reports clicks,
 * with a sound, only while active. Each slide samples the X and Y curves at a step that rises from
 * 0 to 1 at _speed per second, and keeps the local z.
 */
using UnityEngine;
using System.Collections;

public class C_ButtonMove : MonoBehaviour
{
    [SerializeField] private E_Enums e_enum;
    [SerializeField] private C_UIController c_uiController;

    [SerializeField]
    [Range(0.01f, 1f)]
    private float _speed;
    [SerializeField]
    private AnimationCurve _activX;
    [SerializeField]
    private AnimationCurve _activY;
    [SerializeField]
    private AnimationCurve _diactivX;
    [SerializeField]
    private AnimationCurve _diactivY;

    public bool _activ;

    private void OnMouseDown()
    {
        if (_activ)
        {
            C_Audio.f_PlayOneShot((int)E_Audios.ButtonClick);
            c_uiController.ClickAction(e_enum);
        }     
    }

    public void ActiveButton()
    {        
        // Stopping the running slide first keeps two curves from writing the position in the same
        // frame.
        StopAllCoroutines();
        StartCoroutine("IEActiveButton");
    }

    public void DiectivButton()
    {
        StopAllCoroutines();
        StartCoroutine("IEDiectivButton");
    }

    private IEnumerator IEActiveButton()
    {
        float _step = 0f;
        while (_step < 1f)
        {
            _step +=Time.deltaTime * _speed;            
            transform.localPosition = new Vector3(_activX.Evaluate(_step),_activY.Evaluate(_step), transform.localPosition.z);
            yield return null;
        }
        // Set only after the slide-in ends, so clicks during the motion are ignored.
        _activ = true;
    }


    private IEnumerator IEDiectivButton()
    {
        float _step = 0f;
        // Cleared before moving, so clicks are ignored for the whole slide-out.
        _activ = false;
        while (_step < 1f)
        {
            _step += Time.deltaTime * _speed;
            transform.localPosition = new Vector3(_diactivX.Evaluate(_step), _diactivY.Evaluate(_step), transform.localPosition.z);
            yield return null;
        }
    }
}
