/*
 * Holds the Android plugin object and forwards ad, pause, exit and banner-height calls to it.
 * f_InitPlugin creates the object only on Android, passing the current Unity activity, ad IDs,
 * interstitial period and banner position to the plugin's static init. On other platforms m_java
 * stays null, so each forwarder does nothing and returns 0 or false where a value is expected.
 */
using UnityEngine;

namespace NorraRen
{
	public class C_JavaBridge
	{
		static AndroidJavaObject m_java;

		public C_JavaBridge()
		{
			
		}

		public static void f_InitPlugin(string[] _admobInterId,
			int _periodThroughWhichWeShowInter, 
			string[] _admobBannerId,
			int _posBanner)
		{
			if(Application.platform == RuntimePlatform.Android)
			{
				// определяем активити
				AndroidJavaClass classPlayer = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
				// The plugin needs the current Unity activity, read from UnityPlayer's static
				// field.
				AndroidJavaObject activity = classPlayer.GetStatic<AndroidJavaObject>("currentActivity");
				// подключение основного JAVA-класса библиотеки
				AndroidJavaClass classPlugin = new AndroidJavaClass ("com.yovostudio.plugin.DradetecSDKUnity");
				// The object returned by the plugin's init is kept, and every later call goes
				// through it.
				m_java = classPlugin.CallStatic<AndroidJavaObject>("fInit", activity, _admobInterId, 
				_periodThroughWhichWeShowInter,	_admobBannerId, _posBanner);
			}
		}
		// -------------------  ПОЛУЧЕНИЕ ВЫСОТЫ БАНЕРА  --------------------------
		public static int f_GetBannerHeight()
		{
			if(m_java != null)
			{
				// Returns 0 whenever the plugin was never initialised.
				return m_java.CallStatic<int>("fGetBannerHeight");
			}
			else
				return 0;
		}
		//	-------------------  ВЫХОД ИЗ ПРИЛОЖЕНИЯ  ---------------------------
		public static void f_OuitApp()
		{
			if(m_java != null)
				m_java.CallStatic("fFinish");
		}
		//	-------------------  ПАУЗА  --------------------------
		public static void f_OnPause(bool _isPause)
		{
			if(m_java != null)
				m_java.CallStatic("fOnPause", _isPause);
		}
		public static bool f_IsPause(bool _isPause)
		{
			if(m_java != null)
				return m_java.CallStatic<bool>("fIsOnPause");
			return false;
		}

		//  -------------------  РАБОТА С РЕКЛАМНЫМИ БЛОКАМИ  ------------------

		public static void f_AdsBannerHide(bool _isHide)
		{
			if(m_java != null)
				m_java.CallStatic("fAdsBannerHide", _isHide);
		}

		public static void f_AdsInterHide(bool _isHide)
		{
			if(m_java != null)
				m_java.CallStatic("fAdsInterHide", _isHide);	
		}	

		public static void f_AdsInterShow()
		{
			if(m_java != null)
				m_java.CallStatic("fShowInter");
		}
	}
}
