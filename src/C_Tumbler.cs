/*
 * A switch that can only be turned on. StartGame sets its sprite (index 0 off, 1 on), and a switch
 * started on reports to C_TumblerController.Count at once. A click on an off switch turns it on
 * and reports once.
 */
using UnityEngine;

public class C_Tumbler : MonoBehaviour
{
    [SerializeField] C_TumblerController c_tumblerController;
    [SerializeField] SpriteRenderer mh_spriteRenderer;
    [SerializeField] Sprite[] ms_sprite;
    private bool _activ;
    public void StartGame(bool activ)
    {
        _activ = activ;
        switch(_activ)
        {
            case false:
                mh_spriteRenderer.sprite = ms_sprite[0];
                break;
            case true:
                mh_spriteRenderer.sprite = ms_sprite[1];
                c_tumblerController.Count();
                break;
        }
    }
    private void OnMouseDown()
    {
        if (!_activ)
        {
            C_Audio.f_PlayOneShot(69);
            mh_spriteRenderer.sprite = ms_sprite[1];
            c_tumblerController.Count();
            _activ = true;
        }
    }
}
