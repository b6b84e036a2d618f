// Part of the stand-in for the Unity engine (stubs/UnityEngine): not the engine, but own code written from
// the project's callers. Objects, game objects, components and the messages the engine sends them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string m_Name = "";
		internal bool destroyed;

		public string name { get => GetName(); set => SetName(value); }
		internal virtual string GetName() => m_Name;
		internal virtual void SetName(string value) => m_Name = value;

		static bool IsNull(Object o) => o is null || o.destroyed;
		public static bool operator ==(Object a, Object b) => IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => !IsNull(o);
		public override bool Equals(object other) => other is Object o ? this == o : other is null && IsNull(this);
		public override int GetHashCode() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
		/// <summary>
		/// Here GetInstanceID returns the runtime's identity hash, which is not guaranteed unique
		/// among live objects, unlike Unity's instance ID.
		/// </summary>
		public int GetInstanceID() => GetHashCode();
		public override string ToString() => $"{name} ({GetType().FullName})";

		public static void Destroy(Object obj) => Destroy(obj, 0f);
		public static void Destroy(Object obj, float t)
		{
			if (IsNull(obj)) return;
			Engine.destroys.Add((obj, Time.time + t));
		}
		public static void DestroyImmediate(Object obj)
		{
			if (IsNull(obj)) return;
			if (obj is GameObject go) go.DestroyNow();
			else if (obj is Component c) c.DestroyComponent();
			else obj.destroyed = true;
		}
		/// <summary>
		/// The body is empty in this stub, so nothing is kept when a scene loads; in Unity the
		/// target survives loading a new scene.
		/// </summary>
		public static void DontDestroyOnLoad(Object target) { }

		public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();
		/// <summary>
		/// This stub searches only the components of active game objects, so asking for GameObject
		/// itself gives an empty array, while Unity returns the active game objects.
		/// </summary>
		public static T[] FindObjectsOfType<T>() where T : Object
		{
			var found = new List<T>();
			foreach (var go in GameObject.all.ToArray())
				if (go.activeInHierarchy)
					foreach (var c in go.components.ToArray())
						if (c is T t && !(c is Behaviour b && !b.enabled)) found.Add(t);
			return found.ToArray();
		}

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object => (T)Clone(original, parent, false, position, rotation);

		static Object Clone(Object original, Transform parent, bool stays, Vector3? position, Quaternion? rotation)
		{
			if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject source = original is GameObject g ? g : (original as Component)?.gameObject;
			if (source == null)
			{
				var copy = (Object)original.MemberwiseClone();
				copy.name = original.name + "(Clone)";
				return copy;
			}
			var map = new Dictionary<object, object>();
			GameObject clone = source.CloneTree(map);
			clone.name = source.name + "(Clone)";
			foreach (var pair in map)
				if (pair.Key is Component c) Serializer.CopyFields(c, (Component)pair.Value, map);
			Transform tr = clone.transform;
			if (stays && parent != null)
			{
				tr.SetParent(parent, false);
				tr.position = source.transform.position;
				tr.rotation = source.transform.rotation;
			}
			else if (parent != null) tr.SetParent(parent, false);
			if (position.HasValue) tr.position = position.Value;
			if (rotation.HasValue) tr.rotation = rotation.Value;
			clone.m_Active = source.activeSelf;
			clone.WakeTree();
			return original is GameObject ? clone : (Object)map[original];
		}
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public sealed class GameObject : Object
	{
		internal static List<GameObject> all = new List<GameObject>();
		internal List<Component> components = new List<Component>();
		internal bool m_Active = true;
		Transform m_Transform;
		/// <summary>
		/// This stub accepts any string as a tag; Unity throws when a tag is set that is not
		/// defined in the project's tag list.
		/// </summary>
		public string tag = "Untagged";
		public int layer;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			all.Add(this);
			m_Transform = (Transform)AddComponent(components.Contains(typeof(RectTransform)) ? typeof(RectTransform) : typeof(Transform));
			foreach (var t in components) if (!typeof(Transform).IsAssignableFrom(t)) AddComponent(t);
		}
		GameObject(string name, bool bare) { this.name = name; all.Add(this); }

		public Transform transform => m_Transform;
		public bool activeSelf => m_Active;
		public bool activeInHierarchy => !destroyed && m_Active && (m_Transform == null || m_Transform.parent == null || m_Transform.parent.gameObject.activeInHierarchy);
		public bool CompareTag(string t) => tag == t;

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(Type type)
		{
			foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (req.m_Type0 != null && GetComponent(req.m_Type0) == null) AddComponent(req.m_Type0);
			var c = (Component)Activator.CreateInstance(type, true);
			c.m_GameObject = this;
			Serializer.FillDefaults(c);
			components.Add(c);
			if (activeInHierarchy) c.Wake();
			return c;
		}

		public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
		public Component GetComponent(Type type) => components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c));
		public bool TryGetComponent<T>(out T component) => (component = GetComponent<T>()) != null;
		public T[] GetComponents<T>() => components.Where(c => !c.destroyed).OfType<T>().ToArray();
		public T GetComponentInChildren<T>(bool includeInactive = false) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			var list = new List<T>();
			if (includeInactive || activeInHierarchy) list.AddRange(GetComponents<T>());
			foreach (Transform child in transform) list.AddRange(child.gameObject.GetComponentsInChildren<T>(includeInactive));
			return list.ToArray();
		}

		public void SetActive(bool value)
		{
			if (m_Active == value) return;
			ChangeActive(() => m_Active = value);
		}

		// Applies a change and sends OnEnable / OnDisable (and a first Awake) to what it activated or deactivated.
		internal void ChangeActive(Action change)
		{
			var tree = Tree().ToList();
			var before = tree.Select(g => g.activeInHierarchy).ToList();
			change();
			for (int i = 0; i < tree.Count; i++)
			{
				bool now = tree[i].activeInHierarchy;
				if (now == before[i]) continue;
				foreach (var c in tree[i].components.ToArray())
					if (now) c.Wake();
					else if (c is Behaviour b && b.enabled && b.awoken) { Engine.StopCoroutines(b); b.Send("OnDisable"); }
			}
		}

		internal IEnumerable<GameObject> Tree()
		{
			yield return this;
			foreach (Transform child in transform.children.ToArray())
				foreach (var g in child.gameObject.Tree()) yield return g;
		}

		internal void WakeTree()
		{
			foreach (var g in Tree().ToList())
				if (g.activeInHierarchy) foreach (var c in g.components.ToArray()) c.Wake();
		}

		internal GameObject CloneTree(Dictionary<object, object> map)
		{
			var clone = new GameObject(name, true) { tag = tag, layer = layer, m_Active = m_Active };
			map[this] = clone;
			foreach (var c in components)
			{
				var cc = (Component)Activator.CreateInstance(c.GetType(), true);
				cc.m_GameObject = clone;
				clone.components.Add(cc);
				map[c] = cc;
			}
			clone.m_Transform = (Transform)map[transform];
			foreach (Transform child in transform)
			{
				var cg = child.gameObject.CloneTree(map);
				cg.transform.parentInternal = clone.transform;
				clone.transform.children.Add(cg.transform);
			}
			return clone;
		}

		internal void DestroyNow()
		{
			if (destroyed) return;
			foreach (Transform child in transform.children.ToArray()) child.gameObject.DestroyNow();
			foreach (var c in components.ToArray()) c.DestroyComponent(true);
			if (transform.parent != null) transform.parent.children.Remove(transform);
			destroyed = true;
			all.Remove(this);
		}

		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			bool received = false;
			foreach (var c in components.ToArray())
				if (c is MonoBehaviour mb && !mb.destroyed)
				{
					var m = Messages.Find(mb.GetType(), methodName, true);
					if (m == null) continue;
					received = true;
					Messages.Call(mb, m, m.GetParameters().Length == 1 ? new[] { value } : null);
				}
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError($"SendMessage {methodName} has no receiver!");
		}
	}

	public class Component : Object
	{
		internal GameObject m_GameObject;
		public GameObject gameObject => m_GameObject;
		public Transform transform => m_GameObject?.transform;
		/// <summary>
		/// This stub has only a setter; Unity's Component.tag can also be read and returns the game
		/// object's tag.
		/// </summary>
		public string tag { set => gameObject.tag = value; }
		internal override string GetName() => m_GameObject != null ? m_GameObject.name : base.GetName();
		internal override void SetName(string value) { if (m_GameObject != null) m_GameObject.name = value; else base.SetName(value); }

		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public bool TryGetComponent<T>(out T component) => gameObject.TryGetComponent(out component);
		public T GetComponentInChildren<T>(bool includeInactive = false) => gameObject.GetComponentInChildren<T>(includeInactive);
		public void SendMessage(string methodName, SendMessageOptions options) => gameObject.SendMessage(methodName, null, options);

		internal bool awoken;
		internal virtual void Wake() { }

		internal void DestroyComponent(bool withObject = false)
		{
			if (destroyed) return;
			// This stub keeps a lone Transform without a word; Unity also refuses to destroy it on
			// its own, but logs an error saying so.
			if (this is Transform && !withObject) return;
			if (this is Behaviour b && awoken)
			{
				if (b.enabled && gameObject.activeInHierarchy) { Engine.StopCoroutines(b); b.Send("OnDisable"); }
				b.Send("OnDestroy");
			}
			Engine.StopCoroutines(this);
			destroyed = true;
			if (!withObject) gameObject.components.Remove(this);
		}
	}

	public class Behaviour : Component
	{
		bool m_Enabled = true;
		public bool enabled
		{
			get => m_Enabled;
			set
			{
				if (m_Enabled == value) return;
				m_Enabled = value;
				if (!awoken || gameObject == null || !gameObject.activeInHierarchy) return;
				Send(value ? "OnEnable" : "OnDisable");
			}
		}
		public bool isActiveAndEnabled => enabled && gameObject != null && gameObject.activeInHierarchy;
		internal bool started;

		internal override void Wake()
		{
			if (!awoken) { awoken = true; Send("Awake"); }
			if (enabled && !destroyed && gameObject.activeInHierarchy) Send("OnEnable");
		}

		internal void Send(string message)
		{
			var m = Messages.Find(GetType(), message, false);
			if (m != null) Messages.Call(this, m, null);
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
		public void StopCoroutine(string methodName) => Engine.StopCoroutines(this, c => Coroutine.NameOf(c.root) == methodName);
		public void StopCoroutine(IEnumerator routine) => Engine.StopCoroutines(this, c => c.root == routine);
		public void StopAllCoroutines() => Engine.StopCoroutines(this);
	}

	public class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));
		public static ScriptableObject CreateInstance(Type type)
		{
			var so = (ScriptableObject)Activator.CreateInstance(type, true);
			Serializer.FillDefaults(so);
			foreach (var message in new[] { "Awake", "OnEnable" })
			{
				var m = Messages.Find(type, message, false);
				if (m != null) Messages.Call(so, m, null);
			}
			return so;
		}
	}

	// Finds the engine's messages by name on a class or its bases, public or not, most derived first.
	internal static class Messages
	{
		static readonly Dictionary<(Type, string, bool), MethodInfo> cache = new Dictionary<(Type, string, bool), MethodInfo>();
		const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		internal static MethodInfo Find(Type type, string name, bool oneParameter)
		{
			if (cache.TryGetValue((type, name, oneParameter), out var found)) return found;
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(ScriptableObject) && t != typeof(object); t = t.BaseType)
			{
				found = t.GetMethods(Flags).FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= (oneParameter ? 1 : 0) && !m.IsGenericMethod);
				if (found != null) break;
			}
			return cache[(type, name, oneParameter)] = found;
		}

		internal static void Call(Object target, MethodInfo m, object[] args)
		{
			try
			{
				object result = m.Invoke(target, args);
				if (result is IEnumerator routine && target is MonoBehaviour mb) mb.StartCoroutine(routine);
			}
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
		}
	}
}
