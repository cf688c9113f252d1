/*
 * Sets up a bank of C_Tumbler switches and finishes the task when Count reaches eight, notifying
 * the particles and the cabina controller.
 */
using UnityEngine;

public class C_TumblerController : MonoBehaviour
{
    [SerializeField] C_CabinaController c_cabinaController;
    [SerializeField] C_Tumbler[] c_tumbler;
    [SerializeField] C_Particle c_particle;
    private int _count;
    public void StartGame()
    {
        // Reset before the loop, because a tumbler started on calls Count from inside its
        // StartGame.
        _count = 0;
        for (int i = 0; i < c_tumbler.Length; i++)
        {
            // Only 0 out of 0 to 4 starts a tumbler on, a 1-in-5 chance each.
            int _random = Random.Range(0, 5);
            switch (_random)
            {
                case 0:
                    c_tumbler[i].StartGame(true);
                    break;
                case 1:
                    c_tumbler[i].StartGame(false);
                    break;
                case 2:
                    c_tumbler[i].StartGame(false);
                    break;
                case 3:
                    c_tumbler[i].StartGame(false);
                    break;
                case 4:
                    c_tumbler[i].StartGame(false);
                    break;
            }
        }
    }
    public void Count()
    {
        _count++;
        // Exact equality fires the completion only once, on the eighth call.
        if (_count == 8)
        {
            c_particle.NextPlayer();
            c_cabinaController.DiectivTumbler();
            C_Audio.f_PlayOneShot(13);
        }
    }
}
