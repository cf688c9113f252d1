/*
 * Shows one aircraft in a selection list as either locked or unlocked. Clicking an unlocked one
 * reports idAircraft to the controller, while clicking a locked one asks for a rewarded ad.
 */
using UnityEngine;

public class C_SelectionAircraft : MonoBehaviour
{
    [SerializeField]
    private C_RepairAircraftController c_aircraftController;
    [SerializeField]
    private C_Particle c_particle;
    [SerializeField]
    private GameObject mh_lock;
    [SerializeField]
    private SpriteRenderer mh_aircraftSpriteRenderer;
    [SerializeField]
    private BoxCollider mh_boxCollider;
    public int idAircraft;

    public string namaAircraft = string.Empty;

    private bool _activ;

    public void StartGame( bool activ )
    {
        _activ = activ;
        if (_activ) mh_lock.SetActive(false);
        else mh_lock.SetActive(true);
        mh_boxCollider.enabled = true;
    }

    private void OnMouseDown()
    {
        if (_activ)
        {
            C_Audio.f_PlayOneShot((int)E_Audios.OpenDoor);
            c_aircraftController.SelectionAircraft(idAircraft);
            // The collider goes off so a click selects only once, and StartGame turns it back on.
            mh_boxCollider.enabled = false;
        }
        else
        {
            // namaAircraft is passed as the reward key. A false return means no ad was shown, so a
            // toast is shown instead.
            if (!C_ManagerDradetec.f_RewardShow(namaAircraft, 1)) C_ManagerDradetec.f_ToastShow("Try it in a few seconds, there is no video advertising at the moment.", 1);
        }
            
    }

    /// <summary>
    /// Unlocks the aircraft without touching the collider and plays a particle burst at its
    /// position.
    /// </summary>
    public void OpenAircraft()
    {
        print(121212);
        _activ = true;
        mh_lock.SetActive(false);
        c_particle.ActivParticle(transform.position, -0.1f);
    }
}
