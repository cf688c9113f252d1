/*
 * The lever that ends the cabin stage. It stays disabled until the controller calls ActivGame,
 * once the tumbler has moved away. One click disables it again and pulls it down along ac_move
 * over a second. It then plays sounds and starts the road and the particles, and after about 5.84
 * s more it calls DoneWorkCabina.
 */
using System.Collections;
using UnityEngine;

public class C_Ruchag : MonoBehaviour
{
    [SerializeField] C_CabinaController c_cabinaController;
    [SerializeField] C_Arrows c_arrows;
    [SerializeField] C_Particle c_particle;
    [SerializeField] C_Road c_road;

    [SerializeField] BoxCollider mh_boxCollider;
    [SerializeField] AnimationCurve ac_move;


    public void StartGame()
    {
        transform.localPosition = new Vector3(0.005f, 0.28f, -0.1f);
        mh_boxCollider.enabled = false;
    }

    public void ActivGame()
    {
        c_arrows.ActivArrow(gameObject);
        mh_boxCollider.enabled = true;
    }

    void OnMouseDown()
    {
        C_Audio.f_PlayOneShot(30);
        c_arrows.DiectivArrow();
        mh_boxCollider.enabled = false;
        StartCoroutine("IEDown");
    }

    IEnumerator IEDown()
    {
        float _step = 0;
        while (_step < 1)
        {
            _step += 1 * Time.deltaTime;
            transform.localPosition = new Vector3(0.01f, ac_move.Evaluate(_step), -0.1f);
            yield return null;
        }
        // The road and particles start together; the two waits give 1.44 s until the next sound
        // and 4.4 s more until the level change.
        C_Audio.f_PlayOneShot(C_Audio.ef_lets_do_it_again);
        c_particle.DoneLevel();
        c_road.StartGame();
        yield return new WaitForSeconds(1.44f);
        C_Audio.f_PlayOneShot(70);
        yield return new WaitForSeconds(4.4f);
        c_cabinaController.DoneWorkCabina();
    }
}
