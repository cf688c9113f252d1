/*
 * One dust patch the brush fades: each Clear call lowers alpha by twice the frame time and
 * refreshes the bar; at 0 it clamps, counts once on the brush, plays a particle and disables
 * itself.
 */
using UnityEngine;

public class C_Dust : MonoBehaviour
{
    [SerializeField]
    private C_Particle c_particle;
    [SerializeField]
    private C_BrushInstrument c_brushInstrument;

    [SerializeField]
    private SpriteRenderer mh_spriteRenderer;

    public void StartGame()
    {
        mh_spriteRenderer.color = new Color(0f, 0f, 0f, 1f);
    }
    public void Clear()
    {
        mh_spriteRenderer.color = new Color(0f, 0f, 0f, mh_spriteRenderer.color.a - 2f * Time.deltaTime);
        C_AircraftCleaning.mc_this.f_Progress_Dust();
        if (mh_spriteRenderer.color.a <= 0f)
        {
            mh_spriteRenderer.color = new Color(0f, 0f, 0f, 0f);
            C_Audio.f_PlayOneShot((int)E_Audios.Rustle);
            C_AircraftCleaning.mc_this.f_Progress_Dust();
            c_brushInstrument.Count();
            c_particle.ActivParticle(transform.position, -0.5f);
            gameObject.SetActive(false);
        }
    }
    public float f_Getopacity()
    {
        return mh_spriteRenderer.color.a;
    }
}
