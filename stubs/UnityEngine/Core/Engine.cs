// Part of the stand-in for the Unity engine (stubs/UnityEngine): not the engine, but own code written from
// the project's callers. The host's side: the frame loop, coroutines, time and input, set by the host program.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal static List<(Object obj, float at)> destroys = new List<(Object, float)>();
		static List<Coroutine> coroutines = new List<Coroutine>();
		static bool initialized;

		// Runs one frame: FixedUpdate, Update, coroutines, LateUpdate, the cameras' rendering, then the destroys due.
		public static void Step(float deltaTime = 1f / 60f)
		{
			// RuntimeInitializeOnLoadMethod methods run at the first Step, after anything the host
			// built beforehand, not at load as in Unity.
			if (!initialized) { initialized = true; RunInitializers(); }
			Time.Advance(deltaTime);
			Input.BeginFrame();
			foreach (var b in Behaviours()) if (!b.started && b.isActiveAndEnabled) Start(b);
			// FixedUpdate runs exactly once per Step whatever Time.fixedDeltaTime is, while Unity
			// runs it zero or more times a frame to keep to fixedDeltaTime.
			Send("FixedUpdate", false);
			Send("Update", true);
			// A coroutine started in this frame has run to its first yield already: it goes on next frame.
			foreach (var c in coroutines.ToArray()) if (!c.done && c.startFrame != Time.frameCount) c.Resume();
			coroutines.RemoveAll(c => c.done);
			Send("LateUpdate", false);
			RenderHooks.Render();
			foreach (var d in destroys.ToArray())
				if (d.at <= Time.time)
				{
					destroys.Remove(d);
					Object.DestroyImmediate(d.obj);
				}
			Input.EndFrame();
		}

		// Destroys every object and sets time, input, screen, player prefs and the loaded scene back as at a new start.
		public static void Reset()
		{
			foreach (var go in GameObject.all.ToArray())
				if (go.transform == null || go.transform.parent == null) Object.DestroyImmediate(go);
			GameObject.all.Clear();
			destroys.Clear();
			coroutines.Clear();
			initialized = false;
			Time.Reset();
			Input.Reset();
			Platform.Reset();
			Random.ResetState();
			RenderHooks.Reset();
		}

		static IEnumerable<MonoBehaviour> Behaviours()
		{
			foreach (var go in GameObject.all.ToArray())
				foreach (var c in go.components.ToArray())
					if (c is MonoBehaviour b) yield return b;
		}

		static void Start(MonoBehaviour b)
		{
			b.started = true;
			b.Send("Start");
		}

		static void Send(string message, bool startFirst)
		{
			foreach (var b in Behaviours())
			{
				if (b.destroyed || !b.isActiveAndEnabled) continue;
				if (!b.started) { if (startFirst) Start(b); else continue; }
				if (!b.destroyed && b.isActiveAndEnabled) b.Send(message);
			}
		}

		static void RunInitializers()
		{
			var methods = new List<(MethodInfo m, RuntimeInitializeLoadType when)>();
			foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
			{
				string n = asm.GetName().Name;
				if (asm.IsDynamic || n.StartsWith("System") || n.StartsWith("Microsoft") || n.StartsWith("xunit") || n == "mscorlib" || n == "netstandard") continue;
				Type[] types;
				try { types = asm.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
				foreach (var t in types)
					foreach (var m in t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (m.GetCustomAttribute<RuntimeInitializeOnLoadMethodAttribute>() is RuntimeInitializeOnLoadMethodAttribute a)
							methods.Add((m, a.loadType));
			}
			foreach (var (m, _) in methods.OrderBy(x => x.when == RuntimeInitializeLoadType.SubsystemRegistration ? 0 : 1))
				m.Invoke(null, null);
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			var c = new Coroutine(owner, routine);
			coroutines.Add(c);
			c.Resume();
			return c;
		}

		internal static void StopCoroutines(Component owner, Func<Coroutine, bool> which = null)
		{
			foreach (var c in coroutines.ToArray())
				if (c.owner == owner && (which == null || which(c))) { c.done = true; coroutines.Remove(c); }
		}
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator root;
		internal bool done;
		internal readonly int startFrame = Time.frameCount;
		readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		float waitUntil = float.MinValue;
		Coroutine waitFor;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine) { this.owner = owner; root = routine; stack.Push(routine); }

		internal static string NameOf(IEnumerator routine)
		{
			string n = routine.GetType().Name;
			int a = n.IndexOf('<'), b = n.IndexOf('>');
			return a >= 0 && b > a ? n.Substring(a + 1, b - a - 1) : n;
		}

		internal void Resume()
		{
			if (done) return;
			if (owner == null || !owner.gameObject.activeInHierarchy) { done = true; return; }
			if (Time.time < waitUntil || (waitFor != null && !waitFor.done)) return;
			waitFor = null;
			while (stack.Count > 0)
			{
				IEnumerator top = stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { Debug.LogException(e); done = true; return; }
				if (done) return;
				if (!more) { stack.Pop(); continue; }
				switch (top.Current)
				{
					case WaitForSeconds w: waitUntil = Time.time + w.seconds; return;
					case Coroutine c: waitFor = c; return;
					case IEnumerator nested: stack.Push(nested); continue;
					default: return;
				}
			}
			done = true;
		}
	}

	public static class Time
	{
		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static float unscaledTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		public static float timeScale { get; set; } = 1f;
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static int frameCount { get; private set; }

		internal static void Advance(float dt)
		{
			unscaledDeltaTime = dt;
			deltaTime = dt * timeScale;
			unscaledTime += dt;
			time += deltaTime;
			frameCount++;
		}

		internal static void Reset()
		{
			time = deltaTime = unscaledTime = unscaledDeltaTime = 0f;
			timeScale = 1f;
			fixedDeltaTime = 0.02f;
			frameCount = 0;
		}
	}

	/// <summary>
	/// Only a subset of Unity's key codes, with the same numbers as Unity's.
	/// </summary>
	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		Delete = 127, UpArrow = 273, DownArrow, RightArrow, LeftArrow,
		RightShift = 303, LeftShift, RightControl, LeftControl, RightAlt, LeftAlt,
		Mouse0 = 323, Mouse1, Mouse2,
	}

	// Input is set by the host between frames; the Down and Up forms are true in the one frame in which the state changed.
	public static class Input
	{
		static HashSet<object> held = new HashSet<object>(), last = new HashSet<object>(), frame = new HashSet<object>();
		public static Vector3 mousePosition { get; set; }

		public static void SetKey(KeyCode key, bool down) => Set(key, down);
		public static void SetMouseButton(int button, bool down) => Set(KeyCode.Mouse0 + button, down);
		public static void SetButton(string name, bool down) => Set(name, down);
		static void Set(object what, bool down) { if (down) held.Add(what); else held.Remove(what); }

		public static bool GetKey(KeyCode key) => frame.Contains(key);
		public static bool GetKeyDown(KeyCode key) => frame.Contains(key) && !last.Contains(key);
		public static bool GetKeyUp(KeyCode key) => !frame.Contains(key) && last.Contains(key);
		public static bool GetMouseButton(int button) => GetKey(KeyCode.Mouse0 + button);
		public static bool GetMouseButtonDown(int button) => GetKeyDown(KeyCode.Mouse0 + button);
		public static bool GetMouseButtonUp(int button) => GetKeyUp(KeyCode.Mouse0 + button);
		public static bool GetButton(string name) => frame.Contains(name);
		public static bool GetButtonDown(string name) => frame.Contains(name) && !last.Contains(name);
		public static bool GetButtonUp(string name) => !frame.Contains(name) && last.Contains(name);

		/// <summary>
		/// Unlike Unity, whose input comes from devices, input here is whatever the host set before
		/// this Step; a press and release with no Step between them is never seen.
		/// </summary>
		internal static void BeginFrame() => frame = new HashSet<object>(held);
		internal static void EndFrame() => last = frame;
		internal static void Reset()
		{
			held.Clear(); last.Clear(); frame.Clear();
			mousePosition = Vector3.zero;
		}
	}
}
