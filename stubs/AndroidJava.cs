// Stand-in for UnityEngine.AndroidJavaObject/AndroidJavaClass, the device's Java side: each static call is printed as
// "java: CLASS.METHOD(args)"; it returns a default value, or a new object where one is asked for.
using System;
using System.Globalization;
using System.Linq;

namespace UnityEngine
{
	public class AndroidJavaObject
	{
		readonly string className;
		string label;	// how the object prints as an argument

		public AndroidJavaObject(string className) { this.className = label = className; }

		public T GetStatic<T>(string fieldName)
		{
			return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(className) { label = fieldName } : default(T);
		}

		public void CallStatic(string methodName, params object[] args)
		{
			Engine.Print("java: " + className + "." + methodName + "(" + string.Join(", ", args.Select(Format)) + ")");
		}

		public T CallStatic<T>(string methodName, params object[] args)
		{
			CallStatic(methodName, args);
			return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(className) : default(T);
		}

		public override string ToString() { return label; }

		static string Format(object arg)
		{
			if (arg == null) return "null";
			if (arg is string s) return "\"" + s + "\"";
			if (arg is bool b) return b ? "true" : "false";
			if (arg is Array a) return "[" + string.Join(", ", a.Cast<object>().Select(Format)) + "]";
			return Convert.ToString(arg, CultureInfo.InvariantCulture);
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
