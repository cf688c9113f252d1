/*
 * A stain with foam, handled by two tools in turn. ActivBuble raises foam alpha by twice the frame
 * time per call and updates the bar in rising mode; at full foam it clamps, turns its collider off
 * and counts on the washing tool. Activ re-enables the collider, and Clear fades stain and foam
 * together, with the bar in clearing mode, until foam reaches 0; it then counts on the reg tool
 * and disables itself.
 */
using UnityEngine;

public class C_Puddle : MonoBehaviour
{
    [SerializeField]
    private C_WashingInstrument c_washingInstrument;
    [SerializeField]
    private C_Reg c_regInstrument;
    [SerializeField]
    private C_Particle c_particle;

    [SerializeField]
    private GameObject mh_buble;
    [SerializeField]
    private SpriteRenderer mh_spriteRendererPatno;
    [SerializeField]
    private SpriteRenderer mh_spriteRendererBuble;

    public void StartGame()
    {
        mh_spriteRendererPatno.color = new Color(1f, 1f, 1f, 1f);
        mh_spriteRendererBuble.color = new Color(1f, 1f, 1f, 0f);
        mh_buble.SetActive(false);
    }
    public void ActivBuble()
    {
        mh_buble.SetActive(true);
        mh_spriteRendererBuble.color = new Color(1f, 1f, 1f, mh_spriteRendererBuble.color.a + 2f * Time.deltaTime);
        C_AircraftCleaning.mc_this.f_Progress_Bubles(true);
        if (mh_spriteRendererBuble.color.a >= 1f)
        {
            mh_spriteRendererBuble.color = new Color(1f, 1f, 1f, 1f);
            C_AircraftCleaning.mc_this.f_Progress_Bubles(true);
            C_Audio.f_PlayOneShot((int)E_Audios.Rustle);
            c_particle.ActivParticle(transform.position, -0.5f);
            GetComponent<BoxCollider>().enabled = false;
            c_washingInstrument.Count();
        }
    }
    public void Activ()
    {
        GetComponent<BoxCollider>().enabled = true;
    }
    public void Clear()
    {
        mh_spriteRendererPatno.color = new Color(1f, 1f, 1f, mh_spriteRendererPatno.color.a - 2f * Time.deltaTime);
        mh_spriteRendererBuble.color = new Color(1f, 1f, 1f, mh_spriteRendererBuble.color.a - 2f * Time.deltaTime);
        C_AircraftCleaning.mc_this.f_Progress_Bubles(false);
        // The end check reads foam alpha; when foam was full, it reaches 0 on the same call as the
        // stain, since both start at 1 and fall by the same amount.
        if (mh_spriteRendererBuble.color.a <= 0f)
        {
            mh_spriteRendererPatno.color = new Color(1f, 1f, 1f, 0f);
            mh_spriteRendererBuble.color = new Color(1f, 1f, 1f, 0f);
            C_AircraftCleaning.mc_this.f_Progress_Bubles(false);
            C_Audio.f_PlayOneShot((int)E_Audios.Rustle);
            c_particle.ActivParticle(transform.position, -0.5f);
            c_regInstrument.Count();
            gameObject.SetActive(false);
        }
    }
    public float f_GetOpacityBuble()
    {
        return mh_spriteRendererBuble.color.a;
    }
}
