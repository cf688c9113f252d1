/*
 * Keeps one manager object alive across scene loads and exposes static entry points for ads,
 * rewarded video, toasts, store pages and quitting. The first instance to run f_Start survives,
 * then initialises ad-ID data, pop-ups, the Android plugin, rewarded video and analytics in that
 * order; any later instance destroys its own object. Order matters, because the plugin and reward
 * setup read IDs through C_YourData.mc_this, which its f_Init sets. The static calls forward to
 * C_JavaBridge, C_Reward or C_JavaToast, so mc_reward must be set before f_RewardLoad or
 * f_RewardShow run.
 */
using UnityEngine;
using Firebase.Analytics;
using NorraRen;

public class C_ManagerDradetec : MonoBehaviour {

	private static C_ManagerDradetec mc_this; // обьект с кем будем работать
	private static C_Reward mc_reward;

	void Start()
	{
		f_Start();
	}

	public void f_Start()
	{
		// Only the first instance sets itself as mc_this; duplicates from reloaded scenes fall to
		// the else branch.
		if (mc_this == null)
		{
			DontDestroyOnLoad (gameObject);
			mc_this = this;

			GetComponent<C_YourData>().f_Init();
			GetComponentInChildren<C_PopUps>().f_Init();
			f_InitNorraRen ();

			//#### adMob Reward

			mc_reward = GetComponent<C_Reward>().f_Init ();
			// Loading starts right away so that a later f_Show can find a ready ad.
			mc_reward.f_Load (); 	// начать загрузку видеоролика

			// Firebase analytics
			C_Firebase.f_Init ();
		}
		else
		{
			Destroy (gameObject);
		}
	}

	void OnApplicationPause(bool _isPause)
	{
		// Passes the pause state on to the Android plugin, which ignores it when the plugin was
		// not created.
		C_JavaBridge.f_OnPause(_isPause);
	}
	//#### FUNCTION ####

	static void f_InitNorraRen()
	{
		C_JavaBridge.f_InitPlugin(
			NorraRen.C_YourData.mc_this.f_GetInterId(),
			NorraRen.C_YourData.mc_this.m_periodThroughWhichWeShowInter,
			NorraRen.C_YourData.mc_this.f_GetBannerId(),
			(int)NorraRen.C_YourData.mc_this.m_posBanner
			);
	}

	public  static void f_AdsBannerHide(bool _isHide)
	{
		C_JavaBridge.f_AdsBannerHide(_isHide);
	}
	public static void f_AdsInterHide(bool _isHide)
	{
		C_JavaBridge.f_AdsInterHide(_isHide);
	}	
	public static void f_InterShow()
	{
		C_JavaBridge.f_AdsInterShow();
	}

	public static void f_RewardLoad()
	{
		mc_reward.f_Load();
	}
	public static bool f_RewardShow(string _key, int _value)
	{	
		return mc_reward.f_Show(_key, _value);
	}
	public static void f_ToastShow(string _message, int _duration)
	{
		C_JavaToast.f_ToastShow(_message, _duration);
	}
	// -- функции по работе с ссылками на приложения --------
	public static void f_GoTo_Site()
	{
		Application.OpenURL("http://games-studio.example/game/" + f_GetPackageName());
	}
	public static void f_GoTo_MoreGames()
	{
		Application.OpenURL("market://search?q=pub:DradetecGames");
	}
	public static void f_GoTo_Rate()
	{
		Application.OpenURL("market://details?id=" + f_GetPackageName());
	}
	public static string f_GetVersionName()
	{
		return Application.version;
	}
	public static string f_GetPackageName()
	{
		return Application.bundleIdentifier;
	}
	// ---------------------------------------------------

	public static void f_AppExitTry()
	{
		// Only opens the confirmation dialog; the game quits later, through C_PopUps, if the
		// confirm answer comes back.
		NorraRen.C_PopUps.f_ShowDialogAppQuit();
	}
	public static void f_AppExit() // выход с игры
	{
		// The plugin is asked to finish before Unity's own quit.
		C_JavaBridge.f_OuitApp();
		Application.Quit();
	}
}
