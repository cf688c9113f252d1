/*
 * On a mouse press, passes the configured E_Enums value to the UI controller's ClickAction.
 */
using UnityEngine;

public class C_Button : MonoBehaviour
{
    [SerializeField] private E_Enums e_enum;
    [SerializeField] private C_UIController c_uiController;

    private void OnMouseDown()
    {
        c_uiController.ClickAction(e_enum);
    }
}
