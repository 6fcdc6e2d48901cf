// Stand-in for the Unity engine's Instantiate (not a Unity type): a deep copy of a GameObject tree whose references into the tree point at the copies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine {
	internal static class Instantiator {
		static readonly Dictionary<Type, FieldInfo[]> copiedFields = new Dictionary<Type, FieldInfo[]>();

		internal static Object Copy(Object original, Transform parent, bool worldPositionStays) {
			var source = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			int was = Engine.assetDepth;
			Engine.assetDepth = 0;
			Engine.suspend++;
			GameObject copy;
			try {
				copy = CopyTree(source, map);
				foreach (var pair in new List<KeyValuePair<object, object>>(map))
					if (pair.Key is Component c)
						CopyComponent(c, (Component)pair.Value, map);
				copy.name = source.name + "(Clone)";
				if (parent == null || worldPositionStays)
					copy.transform.position = source.transform.position;
				copy.transform.SetParent(parent, worldPositionStays);
			} finally {
				Engine.suspend--;
				Engine.assetDepth = was;
			}
			if (Engine.suspend == 0)
				Engine.RefreshTree(copy);
			return original is GameObject ? copy : (Object)map[original];
		}

		static GameObject CopyTree(GameObject source, Dictionary<object, object> map) {
			var go = new GameObject(source.name);
			go.tag = source.tag;
			go.SetActive(source.activeSelf);
			go.transform.CopyFrom(source.transform);
			map[source] = go;
			map[source.transform] = go.transform;
			foreach (var c in source.components)
				if (!(c is Transform) && !c.destroyed) {
					var copy = (Component)Activator.CreateInstance(c.GetType(), true);
					go.Attach(copy);
					map[c] = copy;
				}
			foreach (var child in source.transform.children)
				CopyTree(child.gameObject, map).transform.SetParent(go.transform, false);
			return go;
		}

		static void CopyComponent(Component source, Component copy, Dictionary<object, object> map) {
			if (source is Behaviour b)
				((Behaviour)copy).enabledFlag = b.enabledFlag;
			for (var t = source.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Transform) && t != typeof(RectTransform); t = t.BaseType)
				CopyFields(t, source, copy, map);
		}

		static void CopyFields(Type t, object source, object copy, Dictionary<object, object> map) {
			FieldInfo[] copied;
			if (!copiedFields.TryGetValue(t, out copied))
				copiedFields[t] = copied = Array.FindAll(t.GetFields(SerializedFields.Declared),
					f => !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && SerializedFields.IsSerializableType(f.FieldType));
			foreach (var f in copied)
				f.SetValue(copy, CopyValue(f.GetValue(source), map));
		}

		static object CopyValue(object value, Dictionary<object, object> map) {
			if (value == null || value is string || value.GetType().IsValueType)
				return value;
			object done;
			if (map.TryGetValue(value, out done))
				return done;
			if (value is Object)
				return value;
			if (value is Array array) {
				var arrayCopy = (Array)array.Clone();
				for (int i = 0; i < arrayCopy.Length; i++)
					arrayCopy.SetValue(CopyValue(array.GetValue(i), map), i);
				return arrayCopy;
			}
			if (value is IList list) {
				var listCopy = (IList)Activator.CreateInstance(value.GetType());
				foreach (var e in list)
					listCopy.Add(CopyValue(e, map));
				return listCopy;
			}
			var type = value.GetType();
			var copy = type.GetConstructor(SerializedFields.Declared & ~BindingFlags.DeclaredOnly, Type.EmptyTypes) != null
				? Activator.CreateInstance(type, true) : RuntimeHelpers.GetUninitializedObject(type);
			// The copy is recorded before its fields are filled, so a plain object reached twice
			// in one Instantiate becomes one shared copy and cycles end; Unity's serializer copies
			// such [Serializable] objects by value, once for each field that holds them.
			map[value] = copy;
			for (var t = type; t != typeof(object); t = t.BaseType)
				CopyFields(t, value, copy, map);
			return copy;
		}
	}
}
