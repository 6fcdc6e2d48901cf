// Stand-in for the Unity engine's scene loader (not a Unity type): fills null serialized fields of a new script with blanks and placeholders, as no scene or prefab is written.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	internal static class SerializedFields {
		const int PlaceholderLevels = 3;
		const int NestingLimit = 10;
		internal const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		internal static bool IsSerialized(FieldInfo f) {
			return !f.IsStatic && !f.IsLiteral && !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && (f.IsPublic || f.IsDefined(typeof(SerializeField), true));
		}

		internal static bool IsSerializableClass(Type t) {
			return t.IsClass && !t.IsAbstract && !t.IsGenericType && t.IsDefined(typeof(SerializableAttribute), false)
				&& !typeof(Delegate).IsAssignableFrom(t) && !typeof(Object).IsAssignableFrom(t) && t.Assembly != typeof(object).Assembly;
		}

		internal static bool IsSerializableType(Type t) {
			if (t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t))
				return true;
			var element = ElementType(t);
			if (element != null)
				return !element.IsArray && !typeof(IList).IsAssignableFrom(element) && IsSerializableType(element);
			return IsSerializableClass(t);
		}

		static Type ElementType(Type t) {
			return t.IsArray ? t.GetElementType() : t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) ? t.GetGenericArguments()[0] : null;
		}

		internal static void Fill(Component c, int depth) {
			if (c is MonoBehaviour)
				FillFields(c, c, depth, 0);
		}

		static void FillFields(object target, Component owner, int depth, int nesting) {
			for (var t = target.GetType(); t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType) {
				if (t.Namespace != null && t.Namespace.StartsWith("UnityEngine"))
					continue;
				foreach (var f in t.GetFields(Declared))
					if (IsSerialized(f) && f.GetValue(target) == null) {
						bool wiredInEditor = !f.IsDefined(typeof(HideInInspector), false);
						var blank = Blank(f.FieldType, f.Name, owner, wiredInEditor ? depth : PlaceholderLevels, nesting);
						if (blank != null)
							f.SetValue(target, blank);
					}
			}
		}

		static bool IsReference(Type t) {
			return t == typeof(Sprite) || t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t);
		}

		static object Blank(Type type, string name, Component owner, int depth, int nesting) {
			if (type == typeof(string))
				return "";
			var element = ElementType(type);
			if (element != null) {
				// In Unity, an unassigned array or list of references is empty; here it gets one
				// placeholder element.
				var one = IsReference(element) ? Blank(element, name, owner, depth, nesting) : null;
				var list = type.IsArray ? Array.CreateInstance(element, one == null ? 0 : 1) : (IList)Activator.CreateInstance(type);
				if (one != null) {
					if (type.IsArray)
						list[0] = one;
					else
						list.Add(one);
				}
				return list;
			}
			// Unity leaves an unassigned Sprite field null; here a Sprite named after the field
			// fills it.
			if (type == typeof(Sprite))
				return new Sprite(name);
			if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
				return Placeholder(type, name, owner, depth);
			if (nesting < NestingLimit && IsSerializableClass(type) && type.GetConstructor(Declared & ~BindingFlags.DeclaredOnly, Type.EmptyTypes) != null) {
				var value = Activator.CreateInstance(type, true);
				FillFields(value, owner, depth, nesting + 1);
				return value;
			}
			return null;
		}

		/// <summary>
		/// Unity leaves an unassigned GameObject or component field null. This stub instead makes a
		/// new object named after the field, parented to the owner unless the name contains
		/// "prefab", and adds the component to it.
		/// </summary>
		static object Placeholder(Type type, string name, Component owner, int depth) {
			bool inAsset = owner.gameObject.asset;
			if (depth >= PlaceholderLevels || type.IsAbstract || inAsset && IsSingleton(type))
				return null;
			bool prefab = name.IndexOf("prefab", StringComparison.OrdinalIgnoreCase) >= 0;
			int was = Engine.assetDepth;
			Engine.assetDepth = prefab || inAsset ? 1 : 0;
			try {
				var go = new GameObject(name);
				if (!prefab)
					go.transform.SetParent(owner.transform, false);
				if (type == typeof(GameObject))
					return go;
				return go.AddComponent(type, depth + 1);
			} finally {
				Engine.assetDepth = was;
			}
		}

		static bool IsSingleton(Type type) {
			const BindingFlags statics = BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.FlattenHierarchy;
			return type.GetProperty("Instance", statics) != null || type.GetField("Instance", statics) != null;
		}
	}
}
