// Part of the stand-in for the Unity engine (stubs/UnityEngine): not the engine, but own code written from
// the project's callers. What the engine's serializer does: default-filled fields, cloned fields and JSON.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using System.IO;
using System.Text;

namespace UnityEngine
{
	internal static class Serializer
	{
		const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		static IEnumerable<FieldInfo> AllFields(Type type)
		{
			for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
				foreach (var f in t.GetFields(Flags)) yield return f;
		}

		internal static bool IsSerialized(FieldInfo f) =>
			!f.IsInitOnly && !f.IsNotSerialized && !typeof(Delegate).IsAssignableFrom(f.FieldType)
			&& (f.IsPublic || f.IsDefined(typeof(SerializeField))) && f.DeclaringType.Assembly != typeof(Object).Assembly;

		static bool IsSerializableClass(Type t) =>
			t.IsClass && !typeof(Object).IsAssignableFrom(t) && t != typeof(string) && !t.IsAbstract && !t.IsArray
			&& t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(t);

		// Fills null serialized lists, arrays, strings, events and [Serializable] classes with empty instances.
		internal static void FillDefaults(object target, int depth = 0)
		{
			if (depth > 7) return;
			foreach (var f in AllFields(target.GetType()))
			{
				if (!IsSerialized(f) || f.GetValue(target) != null) continue;
				Type t = f.FieldType;
				object value = null;
				if (t == typeof(string)) value = "";
				else if (t.IsArray) value = Array.CreateInstance(t.GetElementType(), 0);
				else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) value = Activator.CreateInstance(t);
				else if (IsSerializableClass(t) && t.GetConstructor(Type.EmptyTypes) != null)
				{
					value = Activator.CreateInstance(t);
					FillDefaults(value, depth + 1);
				}
				if (value != null) f.SetValue(target, value);
			}
		}

		// Copies a component's fields into its clone: the engine's own components whole, a script's serialized fields.
		internal static void CopyFields(Component from, Component to, Dictionary<object, object> map)
		{
			foreach (var f in AllFields(from.GetType()))
			{
				if (f.DeclaringType == typeof(Object) || f.DeclaringType == typeof(Component) || f.DeclaringType == typeof(Behaviour) && f.FieldType == typeof(bool) && f.Name != "m_Enabled") continue;
				if (f.DeclaringType == typeof(Transform) && (f.Name == "parentInternal" || f.Name == "children")) continue;
				bool own = f.DeclaringType.Assembly == typeof(Object).Assembly;
				if (!own && !IsSerialized(f)) continue;
				f.SetValue(to, Copy(f.GetValue(from), map, 0));
			}
		}

		static object Copy(object value, Dictionary<object, object> map, int depth)
		{
			switch (value)
			{
				case null: return null;
				case Object o: return map.TryGetValue(o, out var mapped) ? mapped : o;
				case string _: return value;
				case Delegate _: return null;
			}
			Type t = value.GetType();
			if (t.IsValueType || depth > 7) return value;
			if (value is Array a)
			{
				var copy = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) copy.SetValue(Copy(a.GetValue(i), map, depth + 1), i);
				return copy;
			}
			if (value is IList list && t.IsGenericType)
			{
				var copy = (IList)Activator.CreateInstance(t);
				foreach (var item in list) copy.Add(Copy(item, map, depth + 1));
				return copy;
			}
			if (IsSerializableClass(t) && t.GetConstructor(Type.EmptyTypes) != null)
			{
				var copy = Activator.CreateInstance(t);
				foreach (var f in AllFields(t))
					if (IsSerialized(f)) f.SetValue(copy, Copy(f.GetValue(value), map, depth + 1));
				return copy;
			}
			// A public field of a type this serializer skips, such as a Dictionary, is shared with
			// the clone, while Unity does not copy such a field at all.
			return value;
		}

		internal static IEnumerable<FieldInfo> JsonFields(Type t) =>
			AllFields(t).Where(f => !f.IsStatic && !f.IsNotSerialized && !f.IsInitOnly && (f.IsPublic || f.IsDefined(typeof(SerializeField)) || t.Assembly == typeof(Object).Assembly && t.IsValueType)).Reverse();
	}

	public static class JsonUtility
	{
		public static string ToJson(object obj) => ToJson(obj, false);
		public static string ToJson(object obj, bool prettyPrint)
		{
			if (obj == null) return "";
			using var stream = new MemoryStream();
			using (var w = new Utf8JsonWriter(stream, new JsonWriterOptions { Indented = prettyPrint }))
				Write(w, obj, obj.GetType());
			return Encoding.UTF8.GetString(stream.ToArray());
		}

		static void Write(Utf8JsonWriter w, object value, Type t)
		{
			if (value == null) { if (t == typeof(string)) w.WriteStringValue(""); else w.WriteStartObject(); if (t != typeof(string)) w.WriteEndObject(); return; }
			switch (value)
			{
				case string s: w.WriteStringValue(s); return;
				case bool b: w.WriteBooleanValue(b); return;
				case Enum e: w.WriteNumberValue(Convert.ToInt64(e)); return;
				case float f: w.WriteNumberValue(f); return;
				case double d: w.WriteNumberValue(d); return;
				case Object o: w.WriteStartObject(); w.WriteNumber("instanceID", o.GetInstanceID()); w.WriteEndObject(); return;
			}
			if (t.IsPrimitive) { w.WriteNumberValue(Convert.ToDecimal(value)); return; }
			if (value is IList list)
			{
				w.WriteStartArray();
				Type et = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
				foreach (var item in list) Write(w, item, et);
				w.WriteEndArray();
				return;
			}
			// Any class is written field by field here, while Unity's JsonUtility writes a nested
			// class only if it is marked [Serializable].
			w.WriteStartObject();
			foreach (var f in Serializer.JsonFields(t))
			{
				w.WritePropertyName(f.Name);
				Write(w, f.GetValue(value), f.FieldType);
			}
			w.WriteEndObject();
		}

		public static T FromJson<T>(string json) => (T)FromJson(json, typeof(T));
		public static object FromJson(string json, Type type)
		{
			if (string.IsNullOrEmpty(json)) return null;
			try
			{
				using var doc = JsonDocument.Parse(json);
				if (doc.RootElement.ValueKind != JsonValueKind.Object) throw new ArgumentException("JSON must represent an object type.");
				return Read(doc.RootElement, type, null);
			}
			catch (JsonException e) { throw new ArgumentException("JSON parse error: " + e.Message); }
		}

		static object Read(JsonElement e, Type t, object into)
		{
			if (t == typeof(string)) return e.ValueKind == JsonValueKind.String ? e.GetString() : "";
			if (t == typeof(bool)) return e.ValueKind == JsonValueKind.True;
			if (t.IsEnum) return Enum.ToObject(t, e.GetInt64());
			if (t.IsPrimitive) return Convert.ChangeType(e.GetDouble(), t);
			if (typeof(Object).IsAssignableFrom(t)) return null;
			if (t.IsArray || t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				Type et = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
				var items = e.ValueKind == JsonValueKind.Array ? e.EnumerateArray().Select(x => Read(x, et, null)).ToList() : new List<object>();
				IList list = t.IsArray ? Array.CreateInstance(et, items.Count) : (IList)Activator.CreateInstance(t);
				for (int i = 0; i < items.Count; i++) if (t.IsArray) list[i] = items[i]; else list.Add(items[i]);
				return list;
			}
			object obj = into ?? Activator.CreateInstance(t);
			if (e.ValueKind != JsonValueKind.Object) return obj;
			foreach (var f in Serializer.JsonFields(t))
				if (e.TryGetProperty(f.Name, out var v)) f.SetValue(obj, Read(v, f.FieldType, null));
			return obj;
		}
	}
}
