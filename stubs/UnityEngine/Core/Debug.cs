// Stand-in for the Unity engine's Debug, SendMessageOptions and the UnityEngine.Assertions namespace, written for this project: log lines go to EngineHost.Print.
using System;

namespace UnityEngine
{
	public static class Debug
	{
		/// <summary>
		/// Always false in this stub; Unity gives true in the Editor and development builds.
		/// </summary>
		public static bool isDebugBuild { get { return false; } }
		static string Text(object message) { return message == null ? "Null" : message.ToString(); }
		public static void Log(object message) { EngineHost.Print("log: " + Text(message)); }
		public static void LogWarning(object message) { EngineHost.Print("warning: " + Text(message)); }
		public static void LogError(object message) { EngineHost.Print("error: " + Text(message)); }
		public static void LogException(Exception exception) { EngineHost.Report(exception); }
		/// <summary>
		/// Draws nothing here, unlike Unity.
		/// </summary>
		public static void DrawLine(Vector3 start, Vector3 end, Color color = default(Color), float duration = 0f, bool depthTest = true) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color = default(Color), float duration = 0f, bool depthTest = true) { }
	}

	public enum SendMessageOptions
	{
		RequireReceiver,
		DontRequireReceiver
	}
}

namespace UnityEngine.Assertions
{
	public class AssertionException : Exception
	{
	}
}
