/*
 * A trigger zone that accepts bags whose tag equals its name field. It parents each accepted bag
 * to mh_parent at a z that steps down 0.1 every time (-2.1, then -2.2, and so on), reports the bag
 * with its id, and disables its own collider. Any other tag makes the mechanism run WrongBagage.
 */
using UnityEngine;

public class C_Pistons : MonoBehaviour
{
    [SerializeField]
    private C_SortingController c_sortingController;
    [SerializeField]
    private C_Mechanism c_mechanicm;
    [SerializeField]
    private GameObject mh_parent;
    [SerializeField]
    private BoxCollider mh_boxCollider;

    public int id;
    public string name = string.Empty;
    float _zPos = -2f;

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject != null)
        {
            if(other.gameObject.tag == name)//tag
            {
                other.gameObject.GetComponent<C_BaggageSorting>().MoveBagage(mh_parent, _zPos -= 0.1f);
                c_sortingController.AddCount(other.gameObject.GetComponent<C_BaggageSorting>(), id);
                mh_boxCollider.enabled = false;
            }
            else if(other.gameObject.tag != name)///tag
            {
                c_mechanicm.WrongBagage();
            }
        }
    }

}
