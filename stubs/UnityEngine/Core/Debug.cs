// Stand-in for the Unity engine's Debug and UnityEngine.Assertions.Assert, written for this project: log lines go to EngineHost.Print.
using System;

namespace UnityEngine
{
	public static class Debug
	{
		public static bool isDebugBuild { get { return false; } }
		static string Text(object message) { return message == null ? "Null" : message.ToString(); }
		public static void Log(object message) { EngineHost.Print("log: " + Text(message)); }
		public static void Log(object message, Object context) { Log(message); }
		public static void LogWarning(object message) { EngineHost.Print("warning: " + Text(message)); }
		public static void LogWarning(object message, Object context) { LogWarning(message); }
		public static void LogError(object message) { EngineHost.Print("error: " + Text(message)); }
		public static void LogError(object message, Object context) { LogError(message); }
		public static void LogException(Exception exception) { EngineHost.Report(exception); }
		public static void LogException(Exception exception, Object context) { EngineHost.Report(exception); }
		public static void DrawLine(Vector3 start, Vector3 end, Color color = default(Color), float duration = 0f, bool depthTest = true) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color = default(Color), float duration = 0f, bool depthTest = true) { }
		public static void Break() { }
	}

	public enum SendMessageOptions
	{
		RequireReceiver,
		DontRequireReceiver
	}

	[Flags]
	public enum HideFlags
	{
		None = 0, HideInHierarchy = 1, HideInInspector = 2, DontSaveInEditor = 4, NotEditable = 8, DontSaveInBuild = 16, DontUnloadUnusedAsset = 32,
		DontSave = 52, HideAndDontSave = 61
	}
}

namespace UnityEngine.Assertions
{
	public class AssertionException : Exception
	{
		public AssertionException(string message, string userMessage) : base(message + (userMessage != null ? " " + userMessage : "")) { }
	}

	public static class Assert
	{
		static void Check(bool ok, string what, string message)
		{
			if (!ok)
				Debug.LogException(new AssertionException("Assertion failed. " + what, message));
		}
		public static void IsTrue(bool condition, string message = null) { Check(condition, "Value was False", message); }
		public static void IsFalse(bool condition, string message = null) { Check(!condition, "Value was True", message); }
		public static void IsNull(object value, string message = null) { Check(value == null || value is Object o && o == null, "Value was not Null", message); }
		public static void IsNotNull(object value, string message = null) { Check(!(value == null || value is Object o && o == null), "Value was Null", message); }
		public static void AreEqual<T>(T expected, T actual, string message = null) { Check(Equals(expected, actual), "Values are not equal: " + expected + " != " + actual, message); }
		public static void AreNotEqual<T>(T expected, T actual, string message = null) { Check(!Equals(expected, actual), "Values are equal: " + expected, message); }
	}
}
