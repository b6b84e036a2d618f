// Part of the stand-in for the Unity engine (stubs/UnityEngine): not the engine, but own code written from
// the project's callers. Logging, the application and screen, player prefs, scenes and the engine's attributes.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public enum LogType { Error, Assert, Warning, Log, Exception }

	public interface ILogger
	{
		bool logEnabled { get; set; }
	}

	public static class Debug
	{
		class Logger : ILogger { public bool logEnabled { get; set; } = true; }
		public static ILogger unityLogger { get; } = new Logger();
		public static bool developerConsoleVisible { get; set; }

		internal static void Write(LogType type, object message)
		{
			if (!unityLogger.logEnabled) return;
			string text = message?.ToString() ?? "Null";
			Console.WriteLine(text);
			Application.Raise(text, Environment.StackTrace, type);
		}

		public static void Log(object message) => Write(LogType.Log, message);
		/// <summary>
		/// The context is ignored, while Unity uses it to pick out the object from the Editor
		/// console.
		/// </summary>
		public static void Log(object message, Object context) => Write(LogType.Log, message);
		public static void LogError(object message) => Write(LogType.Error, message);
		public static void LogErrorFormat(string format, params object[] args) => Write(LogType.Error, string.Format(format, args));
		public static void LogException(Exception exception) => Write(LogType.Exception, exception);
		/// <summary>
		/// Draws nothing, while Unity draws the line in the Scene view.
		/// </summary>
		public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration = 0f) { }
	}

	public enum RuntimePlatform { LinuxPlayer = 13, WebGLPlayer = 17 }

	public static class Application
	{
		public delegate void LogCallback(string condition, string stackTrace, LogType type);
		public static event LogCallback logMessageReceivedThreaded;
		internal static void Raise(string text, string stack, LogType type) => logMessageReceivedThreaded?.Invoke(text, stack, type);
		internal static void ClearLogCallbacks() => logMessageReceivedThreaded = null;

		/// <summary>
		/// isEditor, isPlaying and platform are fixed here, while Unity reports the real state and
		/// platform.
		/// </summary>
		public static bool isEditor => false;
		public static bool isPlaying => true;
		public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
		public static int targetFrameRate { get; set; } = -1;
		public static string persistentDataPath
		{
			get
			{
				// A temporary folder per process, created on every read; Unity gives a fixed
				// per-application folder.
				string path = Path.Combine(Path.GetTempPath(), "unity-standin-" + Environment.ProcessId);
				Directory.CreateDirectory(path);
				return path;
			}
		}
	}

	public enum ScreenOrientation { LandscapeLeft = 3 }

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	public static class Screen
	{
		public static int width { get; internal set; } = 1920;
		public static int height { get; internal set; } = 1080;
		public static bool fullScreen { get; set; } = true;
		public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
		public static void SetResolution(int w, int h, bool full) { width = w; height = h; fullScreen = full; }
		/// <summary>
		/// The refresh rate is ignored.
		/// </summary>
		public static void SetResolution(int w, int h, bool full, int preferredRefreshRate) => SetResolution(w, h, full);
	}

	public static class QualitySettings
	{
		public static int vSyncCount { get; set; } = 1;
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Kept in memory only, while Unity saves prefs so they outlast the process.
		/// </summary>
		internal static Dictionary<string, object> values = new Dictionary<string, object>();
		public static bool HasKey(string key) => values.ContainsKey(key);
		public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
		public static void SetInt(string key, int value) => values[key] = value;
	}

	// Resets the static state of this file back as at a new start.
	internal static class Platform
	{
		internal static void Reset()
		{
			Debug.unityLogger.logEnabled = true;
			Debug.developerConsoleVisible = false;
			Application.ClearLogCallbacks();
			Application.targetFrameRate = -1;
			Screen.SetResolution(1920, 1080, true);
			Screen.sleepTimeout = SleepTimeout.SystemSetting;
			QualitySettings.vSyncCount = 1;
			PlayerPrefs.values.Clear();
			SceneManagement.SceneManager.Reset();
		}
	}

	[AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
	public abstract class PropertyAttribute : Attribute { }
	public class HeaderAttribute : PropertyAttribute { public HeaderAttribute(string header) { } }
	public class TooltipAttribute : PropertyAttribute { public TooltipAttribute(string tooltip) { } }
	public class RangeAttribute : PropertyAttribute { public RangeAttribute(float min, float max) { } }
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public class RequireComponent : Attribute
	{
		public Type m_Type0;
		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
	}
	public class CreateAssetMenuAttribute : Attribute { public string fileName { get; set; } public string menuName { get; set; } public int order { get; set; } }
	public class ExecuteInEditMode : Attribute { }
	public class ContextMenu : Attribute { public ContextMenu(string itemName) { } }
	public enum RuntimeInitializeLoadType { AfterSceneLoad, SubsystemRegistration = 4 }
	[AttributeUsage(AttributeTargets.Method)]
	public class RuntimeInitializeOnLoadMethodAttribute : Attribute
	{
		public RuntimeInitializeLoadType loadType { get; }
		public RuntimeInitializeOnLoadMethodAttribute() : this(RuntimeInitializeLoadType.AfterSceneLoad) { }
		public RuntimeInitializeOnLoadMethodAttribute(RuntimeInitializeLoadType loadType) { this.loadType = loadType; }
	}
}

namespace UnityEngine.Serialization
{
	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
	public class FormerlySerializedAsAttribute : Attribute { }
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name { get; internal set; }
	}

	public static class SceneManager
	{
		static Scene active = new Scene { name = "SampleScene" };
		public static Scene GetActiveScene() => active;
		/// <summary>
		/// Only renames the active scene; Unity loads the scene and destroys the current objects.
		/// </summary>
		public static void LoadScene(string sceneName) => active = new Scene { name = sceneName };
		internal static void Reset() => active = new Scene { name = "SampleScene" };
	}
}
