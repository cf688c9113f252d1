/*
 * Sends analytics events at startup and keeps a first-start tick count in PlayerPrefs. f_Init logs
 * a fixed series of events with constant parameters, then f_IsNextEnterGames checks the stored
 * time.
 */
using UnityEngine;

using Firebase.Analytics;

namespace NorraRen
{
	public class C_Firebase
	{
		public C_Firebase()
		{

		}

		public static void f_Init()
		{
			f_InitAnalytics ();
		}

		static void f_InitAnalytics()
		{
			FirebaseAnalytics.LogEvent(FirebaseAnalytics.EventLogin);

			FirebaseAnalytics.LogEvent("progress", "percent", 0.4f);

			FirebaseAnalytics.LogEvent(FirebaseAnalytics.EventPostScore, FirebaseAnalytics.ParameterScore, 42);

			FirebaseAnalytics.LogEvent(FirebaseAnalytics.EventJoinGroup, FirebaseAnalytics.ParameterGroupId, "spoon_welders");

			Parameter[] LevelUpParameters = {
				new Parameter(FirebaseAnalytics.ParameterLevel, 5),
				new Parameter(FirebaseAnalytics.ParameterCharacter, "mrspoon"),
				new Parameter("hit_accuracy", 3.14f)	// Custom parameter
			};
			FirebaseAnalytics.LogEvent(FirebaseAnalytics.EventLevelUp, LevelUpParameters);

			f_IsNextEnterGames ();
		}

		// ------------  следующий вход в игру через определенное время  ---------
		static void f_IsNextEnterGames()
		{
			// ---- установка времени первого входа в игру  -------------
			string s_timeStartFirst = "timeStartFirst_8_Hour";
			// The first run stores the current time as a tick string.
			if(PlayerPrefs.HasKey(s_timeStartFirst) == false)
			{
				PlayerPrefs.SetString (s_timeStartFirst, System.DateTime.Now.Ticks.ToString());
			}
			else
			{
				// On later runs the stored ticks are parsed and moved forward eight hours; the
				// stored string must parse as a long, or this throws.
				long longOld 	= long.Parse(PlayerPrefs.GetString(s_timeStartFirst));
				long longNew 	= System.DateTime.Now.Ticks;
				System.DateTime startDateOld;
				var timeStartFirst = new System.DateTime(longOld);
				startDateOld = timeStartFirst.AddHours(8);
				// When more than eight hours have passed, the stored value is replaced by a fixed
				// tick count built from a default DateTime, and later runs compare against that
				// value instead.
				if(longNew - startDateOld.Ticks > 0)
				{
					PlayerPrefs.SetString (s_timeStartFirst, new System.DateTime().AddYears(2026).Ticks.ToString());
				}
			}
			// ----------------------------
		}
	}
}
