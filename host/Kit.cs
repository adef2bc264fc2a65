// The host's helpers for building scenes and prefabs in code, as Unity's scene files would hold them.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
	public static class Kit
	{
		const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		public static GameObject Obj(string name, Transform parent = null, params Type[] components)
		{
			var go = new GameObject(name, components);
			if (parent != null) go.transform.SetParent(parent, false);
			return go;
		}

		public static GameObject Obj(string name, GameObject parent, params Type[] components) { return Obj(name, parent == null ? null : parent.transform, components); }

		public static GameObject At(this GameObject go, float x, float y)
		{
			go.transform.localPosition = new Vector3(x, y, 0f);
			return go;
		}

		static FieldInfo Field(Type type, string field)
		{
			for (Type t = type; t != null; t = t.BaseType)
			{
				FieldInfo f = t.GetField(field, Fields | BindingFlags.DeclaredOnly);
				if (f != null) return f;
			}
			throw new MissingFieldException(type.Name, field);
		}

		/// <summary>Sets a serialized field, as the inspector does, whatever its access.</summary>
		public static T Set<T>(this T target, string field, object value) where T : Component
		{
			Field(target.GetType(), field).SetValue(target, value);
			return target;
		}

		public static object Get(this Component target, string field) { return Field(target.GetType(), field).GetValue(target); }

		/// <summary>Fills each unset serialized GameObject or Component field with a child object named after the field (made when missing).</summary>
		public static T Fill<T>(this T target) where T : Component
		{
			for (Type t = target.GetType(); t != null && t.Assembly == target.GetType().Assembly; t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(Fields | BindingFlags.DeclaredOnly))
				{
					if (!(f.IsPublic || f.IsDefined(typeof(SerializeField), false)) || f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
					bool isGo = f.FieldType == typeof(GameObject);
					if (!isGo && !(typeof(Component).IsAssignableFrom(f.FieldType) && !f.FieldType.IsAbstract)) continue;
					if (f.GetValue(target) as UnityEngine.Object) continue;
					Transform child = target.transform.Find(f.Name) ?? Obj(f.Name, target.transform).transform;
					if (isGo) f.SetValue(target, child.gameObject);
					else f.SetValue(target, child.GetComponent(f.FieldType) ?? child.gameObject.AddComponent(f.FieldType));
				}
			return target;
		}

		public static Sprite Sprite(string name) { return UnityEngine.Sprite.Create(name, 100f, 100f); }

		public static Sprite[] Sprites(string prefix, int count) { return Enumerable.Range(0, count).Select(i => Sprite(prefix + i)).ToArray(); }

		public static AudioClip Clip(string name, float seconds) { return AudioClip.Create(name, (int)(seconds * 44100), 1, 44100, false); }

		/// <summary>A Button with an Image, wired to a public handler as the inspector's OnClick list would be.</summary>
		public static Button Button(string name, Transform parent, UnityEngine.Object target = null, string method = null)
		{
			GameObject go = Obj(name, parent, typeof(RectTransform), typeof(Image), typeof(Button));
			Button button = go.GetComponent<Button>();
			button.targetGraphic = go.GetComponent<Image>();
			if (target != null) button.onClick.AddPersistentListener(target, method);
			return button;
		}

		/// <summary>The digit prefabs 0 to 9 that NumberTextImage copies (made in the prefab builder that calls it).</summary>
		public static GameObject[] Digits()
		{
			var digits = new GameObject[10];
			for (int i = 0; i < 10; i++)
			{
				digits[i] = Obj("Digit" + i, (Transform)null, typeof(RectTransform), typeof(Image));
				digits[i].GetComponent<Image>().sprite = Sprite("number_" + i);
			}
			return digits;
		}

		/// <summary>A NumberTextImage showing up to max with the given digit prefabs.</summary>
		public static NumberTextImage Number(string name, Transform parent, int max, GameObject[] digits)
		{
			return Obj(name, parent, typeof(RectTransform), typeof(NumberTextImage)).GetComponent<NumberTextImage>()
				.Set("max", max).Set("numberImage", digits);
		}

		public static Text Text(string name, Transform parent, string text = "")
		{
			Text t = Obj(name, parent, typeof(RectTransform), typeof(Text)).GetComponent<Text>();
			t.text = text;
			return t;
		}
	}
}
