/*
 * A mud patch that the cleaning tool fades out. Each Clear call lowers alpha by that frame's
 * deltaTime. At zero, alpha is clamped, the patch reports once to C_RegInstrumentCabina.Count and
 * then deactivates.
 */
using UnityEngine;

public class C_MudCabine : MonoBehaviour
{
    [SerializeField] C_RegInstrumentCabina c_regInstrumentCabina;

    [SerializeField] SpriteRenderer mh_spriteRenderer;


    public void StartGame()
    {
        mh_spriteRenderer.color = new Color(1, 1, 1, 1);
    }

    public void Clear()
    {
        mh_spriteRenderer.color = new Color(1, 1, 1, mh_spriteRenderer.color.a - Time.deltaTime);
        if (mh_spriteRenderer.color.a <= 0)
        {
            mh_spriteRenderer.color = new Color(1, 1, 1, 0);
            C_Audio.f_PlayOneShot(13);
            c_regInstrumentCabina.Count(transform.position);
            gameObject.SetActive(false);
        }
    }
}
