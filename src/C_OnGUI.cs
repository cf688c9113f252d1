/*
 * Draws a grid of immediate-mode test buttons that trigger the ad, reward, toast and quit calls by
 * hand.
 */
using UnityEngine;

public class C_OnGUI : MonoBehaviour
{
    Vector2 m_sizeScreen;
    
	void Start ()
    {
        // Screen size is read once at start, so button layout does not follow later resolution
        // changes.
        m_sizeScreen = new Vector2(Screen.width, Screen.height);
    }
	
	void OnGUI()
    {

        // Each rectangle is given as fractions of the screen: x, y, then width 15% and height 15%,
        // with rows at 5%, 22%, 39%, 56% and 72% of the height.
        if (GUI.Button(new Rect(m_sizeScreen.x * 0.1f, m_sizeScreen.y * 0.05f, m_sizeScreen.x * 0.15f, m_sizeScreen.y * 0.15f), "Inter_Show"))
        {
            C_ManagerDradetec.f_InterShow();
        }
        if (GUI.Button(new Rect(m_sizeScreen.x * 0.28f, m_sizeScreen.y * 0.05f, m_sizeScreen.x * 0.15f, m_sizeScreen.y * 0.15f), "Banner_Show"))
        {
			C_ManagerDradetec.f_AdsBannerHide(false);
        }
        if (GUI.Button(new Rect(m_sizeScreen.x * 0.44f, m_sizeScreen.y * 0.05f, m_sizeScreen.x * 0.15f, m_sizeScreen.y * 0.15f), "Banner_Hide"))
        {
			C_ManagerDradetec.f_AdsBannerHide(true);
        }

        if (GUI.Button(new Rect(m_sizeScreen.x * 0.1f, m_sizeScreen.y * 0.22f, m_sizeScreen.x * 0.15f, m_sizeScreen.y * 0.15f), "Reward_Init"))
        {
            // These reward buttons use the C_Reward on the same object, so that component must be
            // present.
            GetComponent<C_Reward>().f_Init();
        }
        if (GUI.Button(new Rect(m_sizeScreen.x * 0.28f, m_sizeScreen.y * 0.22f, m_sizeScreen.x * 0.15f, m_sizeScreen.y * 0.15f), "Reward_Load"))
        {
            GetComponent<C_Reward>().f_Load();
        }
        if (GUI.Button(new Rect(m_sizeScreen.x * 0.44f, m_sizeScreen.y * 0.22f, m_sizeScreen.x * 0.15f, m_sizeScreen.y * 0.15f), "Reward_Show"))
        {
			// The key "key_1" matches none of the aircraft keys in C_Reward, so a completed view
			// here unlocks nothing.
			GetComponent<C_Reward>().f_Show("key_1", 1);
        }

        if (GUI.Button(new Rect(m_sizeScreen.x * 0.1f, m_sizeScreen.y * 0.39f, m_sizeScreen.x * 0.15f, m_sizeScreen.y * 0.15f), "---"))
        {
            
        }

        if (GUI.Button(new Rect(m_sizeScreen.x * 0.1f, m_sizeScreen.y * 0.56f, m_sizeScreen.x * 0.15f, m_sizeScreen.y * 0.15f), "Toast"))
        {
            C_ManagerDradetec.f_ToastShow("test message", 1);
        }

        if (GUI.Button(new Rect(m_sizeScreen.x * 0.1f, m_sizeScreen.y * 0.72f, m_sizeScreen.x * 0.15f, m_sizeScreen.y * 0.15f), "App quit"))
        {
            C_ManagerDradetec.f_AppExitTry();
        }
    }
}
