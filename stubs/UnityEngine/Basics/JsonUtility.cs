// Stand-in for Unity's engine (UnityEngine.JsonUtility, ISerializationCallbackReceiver): JSON of the fields Unity
// serializes (public or [SerializeField], not static, readonly or [NonSerialized]): primitives, strings, enums,
// arrays, List<T> and nested [Serializable] types.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace UnityEngine
{
	public interface ISerializationCallbackReceiver
	{
		void OnBeforeSerialize();
		void OnAfterDeserialize();
	}

	public static class JsonUtility
	{
		public static string ToJson(object obj) { return ToJson(obj, false); }

		public static string ToJson(object obj, bool prettyPrint)
		{
			if (obj == null)
				return "";
			MemoryStream stream = new MemoryStream();
			JsonWriterOptions options = new JsonWriterOptions { Indented = prettyPrint, IndentSize = 4, Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
			using (Utf8JsonWriter w = new Utf8JsonWriter(stream, options))
				WriteObject(w, obj);
			return Encoding.UTF8.GetString(stream.ToArray());
		}

		public static T FromJson<T>(string json)
		{
			if (string.IsNullOrEmpty(json))
				return default(T);
			using (JsonDocument doc = JsonDocument.Parse(json))
			{
				if (doc.RootElement.ValueKind != JsonValueKind.Object)
					throw new ArgumentException("JSON must represent an object type.");
				// Create builds any T here with no check on its kind, whereas Unity's FromJson
				// refuses types derived from UnityEngine.Object, such as MonoBehaviour, and
				// throws.
				return (T)ReadObject(doc.RootElement, Create(typeof(T)));
			}
		}

		// The serialized fields of a type, base class fields first.
		static List<FieldInfo> Fields(Type type)
		{
			List<Type> chain = new List<Type>();
			for (Type t = type; t != null && t != typeof(object) && t != typeof(ValueType); t = t.BaseType)
				chain.Insert(0, t);
			List<FieldInfo> fields = new List<FieldInfo>();
			foreach (Type t in chain)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && (f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && Supported(f.FieldType))
						fields.Add(f);
			return fields;
		}

		static bool IsList(Type t) { return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>); }

		static Type ElementType(Type t) { return t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0]; }

		static bool Supported(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string))
				return t != typeof(IntPtr) && t != typeof(UIntPtr);
			if ((t.IsArray && t.GetArrayRank() == 1) || IsList(t))
			{
				Type e = ElementType(t);
				return !e.IsArray && !IsList(e) && Supported(e);
			}
			// A nested type is written when it is [Serializable] and not one of the runtime's own (Dictionary, delegates...).
			return t.IsDefined(typeof(SerializableAttribute), false) && !t.IsAbstract && !t.IsGenericTypeDefinition
				&& t.Assembly != typeof(object).Assembly && !typeof(Delegate).IsAssignableFrom(t);
		}

		static object Create(Type t)
		{
			if (t.IsValueType || t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
				return Activator.CreateInstance(t, true);
			return RuntimeHelpers.GetUninitializedObject(t);
		}

		static void WriteObject(Utf8JsonWriter w, object obj)
		{
			ISerializationCallbackReceiver receiver = obj as ISerializationCallbackReceiver;
			if (receiver != null)
				receiver.OnBeforeSerialize();
			w.WriteStartObject();
			foreach (FieldInfo f in Fields(obj.GetType()))
			{
				w.WritePropertyName(f.Name);
				WriteValue(w, f.FieldType, f.GetValue(obj));
			}
			w.WriteEndObject();
		}

		static void WriteValue(Utf8JsonWriter w, Type t, object value)
		{
			if (t == typeof(string))
				w.WriteStringValue((string)value ?? "");
			else if (t == typeof(bool))
				w.WriteBooleanValue((bool)value);
			else if (t.IsEnum)
				w.WriteNumberValue(Convert.ToInt64(value));
			else if (t == typeof(float))
				w.WriteNumberValue((float)value);
			else if (t == typeof(double))
				w.WriteNumberValue((double)value);
			else if (t == typeof(ulong))
				w.WriteNumberValue((ulong)value);
			else if (t.IsPrimitive)
				w.WriteNumberValue(Convert.ToInt64(value));
			else if (t.IsArray || IsList(t))
			{
				w.WriteStartArray();
				if (value != null)
					foreach (object item in (IEnumerable)value)
						WriteValue(w, ElementType(t), item);
				w.WriteEndArray();
			}
			else
				WriteObject(w, value ?? Create(t));
		}

		static object ReadObject(JsonElement e, object target)
		{
			foreach (FieldInfo f in Fields(target.GetType()))
			{
				JsonElement p;
				if (e.TryGetProperty(f.Name, out p))
					f.SetValue(target, ReadValue(p, f.FieldType, f.GetValue(target)));
				// As in Unity, a serialized field is never left null: strings, arrays, lists and objects get empty ones.
				if (f.GetValue(target) == null)
					f.SetValue(target, f.FieldType == typeof(string) ? "" : f.FieldType.IsArray ? Array.CreateInstance(f.FieldType.GetElementType(), 0) : Create(f.FieldType));
			}
			ISerializationCallbackReceiver receiver = target as ISerializationCallbackReceiver;
			if (receiver != null)
				receiver.OnAfterDeserialize();
			return target;
		}

		// Reads one value of type t; a value of the wrong JSON kind leaves the current one.
		static object ReadValue(JsonElement p, Type t, object current)
		{
			switch (p.ValueKind)
			{
				case JsonValueKind.String:
					return t == typeof(string) ? p.GetString() : current;
				case JsonValueKind.True:
				case JsonValueKind.False:
					return t == typeof(bool) ? p.GetBoolean() : current;
				case JsonValueKind.Number:
					if (t.IsEnum)
						return Enum.ToObject(t, p.GetInt64());
					if (t == typeof(float))
						return p.GetSingle();
					if (t == typeof(double))
						return p.GetDouble();
					if (t == typeof(ulong))
						return p.GetUInt64();
					if (t.IsPrimitive && t != typeof(bool))
					{
						long l;
						return p.TryGetInt64(out l) ? Convert.ChangeType(l, t) : Convert.ChangeType(p.GetDouble(), t);
					}
					return current;
				case JsonValueKind.Array:
					if (!t.IsArray && !IsList(t))
						return current;
					Type et = ElementType(t);
					List<object> items = new List<object>();
					foreach (JsonElement item in p.EnumerateArray())
						items.Add(ReadValue(item, et, et.IsValueType ? Activator.CreateInstance(et) : null));
					IList list = t.IsArray ? Array.CreateInstance(et, items.Count) : (IList)Activator.CreateInstance(t);
					for (int i = 0; i < items.Count; i++)
					{
						if (t.IsArray)
							list[i] = items[i];
						else
							list.Add(items[i]);
					}
					return list;
				case JsonValueKind.Object:
					if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t.IsArray || IsList(t))
						return current;
					return ReadObject(p, current ?? Create(t));
				default:
					return current;
			}
		}
	}
}
