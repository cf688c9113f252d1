/*
 * Shows an Android toast through a Java plugin class using the current Unity activity; on other
 * platforms the call does nothing.
 */
using UnityEngine;

namespace NorraRen
{
	public class C_JavaToast
	{
		public C_JavaToast()
		{

		}

		public static void f_ToastShow(string _message, int _duration)
		{
			if(Application.platform == RuntimePlatform.Android)
			{
				// определяем активити
				AndroidJavaClass classPlayer = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
				AndroidJavaObject activity = classPlayer.GetStatic<AndroidJavaObject>("currentActivity");
				// подключение основного JAVA-класса библиотеки
				AndroidJavaClass classPlugin = new AndroidJavaClass ("toast.ToastY");
				classPlugin.CallStatic("fToastShow", activity, _message, _duration);
			}

		}
	}
}
