// Stand-in for Firebase Analytics for Unity (Firebase.Analytics): events are printed.
using System.Globalization;
using System.Linq;
using UnityEngine;

namespace Firebase.Analytics
{
	public class Parameter
	{
		internal readonly string text;
		public Parameter(string name, long value) { text = name + "=" + value; }
		public Parameter(string name, string value) { text = name + "=" + value; }
		public Parameter(string name, double value) { text = name + "=" + FirebaseAnalytics.Number(value); }
	}

	public static class FirebaseAnalytics
	{
		public static string EventLogin => "login";
		public static string EventPostScore => "post_score";
		public static string EventJoinGroup => "join_group";
		public static string EventLevelUp => "level_up";
		public static string ParameterScore => "score";
		public static string ParameterGroupId => "group_id";
		public static string ParameterLevel => "level";
		public static string ParameterCharacter => "character";

		internal static string Number(double value) { return value.ToString("0.######", CultureInfo.InvariantCulture); }

		public static void LogEvent(string name) { LogEvent(name, new Parameter[0]); }
		public static void LogEvent(string name, string parameterName, double parameterValue) { LogEvent(name, new Parameter(parameterName, parameterValue)); }
		public static void LogEvent(string name, string parameterName, int parameterValue) { LogEvent(name, new Parameter(parameterName, parameterValue)); }
		public static void LogEvent(string name, string parameterName, string parameterValue) { LogEvent(name, new Parameter(parameterName, parameterValue)); }

		/// <summary>
		/// Event and parameter names go unchecked here; the real SDK rejects names that break its
		/// length and character rules.
		/// </summary>
		public static void LogEvent(string name, params Parameter[] parameters)
		{
			string text = string.Join(" ", parameters.Select(p => p.text));
			Engine.Print(("analytics: " + name + " " + text).TrimEnd());
		}
	}
}
