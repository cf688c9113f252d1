/*
 * A seat that takes clicks only after ActivGame enables its collider; a click passes its id and
 * world X to c_activPlayer.ChoiseArmchair.
 */
using UnityEngine;

public class C_Armchair : MonoBehaviour
{
    [SerializeField]
    private C_ActivPlayer c_activPlayer;
    [SerializeField]
    private BoxCollider mh_boxCollider;

    public int id;
    public void StartGame()
    {
        mh_boxCollider.enabled = false;
    }
    public void ActivGame()
    {
        mh_boxCollider.enabled = true;
    }

    void OnMouseDown()
    {
        c_activPlayer.ChoiseArmchair(id, transform.position.x);
    }
}
