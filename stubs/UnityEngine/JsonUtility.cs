// Stand-in for the Unity engine (UnityEngine.JsonUtility): the fields Unity serializes (public or [SerializeField]) of [Serializable] classes, via System.Text.Json.
using System;
using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Text.Json.Serialization.Metadata;

namespace UnityEngine {
	public static class JsonUtility {
		static readonly JsonSerializerOptions options = new JsonSerializerOptions {
			TypeInfoResolver = new DefaultJsonTypeInfoResolver { Modifiers = { SerializedFieldsOnly } },
			NumberHandling = JsonNumberHandling.AllowNamedFloatingPointLiterals
		};

		static void SerializedFieldsOnly(JsonTypeInfo info) {
			if (info.Kind != JsonTypeInfoKind.Object)
				return;
			info.Properties.Clear();
			var chain = new List<Type>();
			for (var t = info.Type; t != null && t != typeof(object) && t != typeof(ValueType); t = t.BaseType)
				chain.Insert(0, t);
			foreach (var t in chain)
				foreach (var f in t.GetFields(SerializedFields.Declared))
					if (SerializedFields.IsSerialized(f) && SerializedFields.IsSerializableType(f.FieldType) && !typeof(Object).IsAssignableFrom(f.FieldType)) {
						var p = info.CreateJsonPropertyInfo(f.FieldType, f.Name);
						p.Get = f.GetValue;
						p.Set = f.SetValue;
						info.Properties.Add(p);
					}
		}

		public static string ToJson(object obj) { return obj == null ? "" : JsonSerializer.Serialize(obj, obj.GetType(), options); }

		/// <summary>
		/// Any T System.Text.Json can build is accepted here, top-level arrays included, which
		/// Unity's FromJson rejects because the JSON must represent an object type.
		/// </summary>
		public static T FromJson<T>(string json) { return JsonSerializer.Deserialize<T>(json, options); }
	}
}
