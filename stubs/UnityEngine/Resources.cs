// Stand-in for Unity's engine API: Resources.Load, written from the game's callers. Host-registered
// prefabs first, else <AppContext.BaseDirectory>/Resources/<path>.json filled into a ScriptableObject.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
	public static class Resources
	{
		internal static Dictionary<(Type, string), Object> placeholders = new Dictionary<(Type, string), Object>();

		public static Object Load(string path) => Load(path, typeof(Object));
		public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;
		public static Object Load(string path, Type systemTypeInstance)
		{
			if (World.prefabs.TryGetValue(path, out var p) || World.resources.TryGetValue(path, out p) && !p.destroyed)
				return systemTypeInstance.IsInstanceOfType(p) ? p
					: p is GameObject g && typeof(Component).IsAssignableFrom(systemTypeInstance) ? g.GetComponent(systemTypeInstance) : null;
			// Unity's Resources.Load reads assets built from the project's Resources folders and
			// can return any asset type. This stub, after the registered prefabs, reads only a
			// JSON file beside the program and returns null unless the resolved type is a concrete
			// ScriptableObject.
			var file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
			if (!File.Exists(file)) return null;
			using var doc = JsonDocument.Parse(File.ReadAllText(file), new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true });
			var type = systemTypeInstance;
			if (doc.RootElement.TryGetProperty("$type", out var tn))
				type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(tn.GetString())).FirstOrDefault(t => t != null) ?? type;
			if (!typeof(ScriptableObject).IsAssignableFrom(type) || type.IsAbstract || !systemTypeInstance.IsAssignableFrom(type)) return null;
			var so = (ScriptableObject)Activator.CreateInstance(type, true);
			so.name = Path.GetFileName(path);
			World.resources[path] = so;
			Fill(so, doc.RootElement);
			World.Call(so, "OnEnable");
			return so;
		}

		/// <summary>Every object of the type: the scene's (inactive ones too), then the registered prefabs' and loaded data.</summary>
		public static Object[] FindObjectsOfTypeAll(Type type)
		{
			var assets = World.prefabs.Values.SelectMany(o => o is GameObject g ? g.transform.SelfAndDescendants().Select(t => (Object)t.gameObject) : new[] { o });
			var all = World.objects.Where(g => !g.destroyed).Concat(assets).Concat(World.resources.Values)
				.SelectMany(o => o is GameObject g ? new Object[] { g }.Concat(g.components) : new Object[] { o })
				.Where(o => !o.destroyed && type.IsInstanceOfType(o)).Distinct().ToArray();
			var a = Array.CreateInstance(type, all.Length);
			Array.Copy(all, a, all.Length);
			return (Object[])a;
		}
		public static T[] FindObjectsOfTypeAll<T>() where T : Object => (T[])FindObjectsOfTypeAll(typeof(T));

		const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		static void Fill(object target, JsonElement json)
		{
			for (var t = target.GetType(); t != null && t != typeof(Object) && t != typeof(ScriptableObject); t = t.BaseType)
				foreach (var f in t.GetFields(Fields))
					if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsDefined(typeof(NonSerializedAttribute)) && json.TryGetProperty(f.Name, out var v))
						f.SetValue(target, Convert(v, f.FieldType));
		}

		static object Convert(JsonElement v, Type t)
		{
			if (v.ValueKind == JsonValueKind.Null) return t.IsValueType ? Activator.CreateInstance(t) : null;
			var u = Nullable.GetUnderlyingType(t);
			if (u != null) t = u;
			if (t == typeof(string)) return v.ValueKind == JsonValueKind.String ? v.GetString() : v.GetRawText();
			if (t == typeof(bool)) return v.ValueKind == JsonValueKind.True || v.ValueKind == JsonValueKind.String && bool.Parse(v.GetString());
			if (t.IsEnum) return v.ValueKind == JsonValueKind.String ? Enum.Parse(t, v.GetString(), true) : Enum.ToObject(t, v.GetInt64());
			if (t.IsPrimitive || t == typeof(decimal))
				return System.Convert.ChangeType(v.ValueKind == JsonValueKind.String ? double.Parse(v.GetString(), System.Globalization.CultureInfo.InvariantCulture) : v.GetDouble(), t);
			if (typeof(Object).IsAssignableFrom(t)) return Reference(v.GetString(), t);
			if (t.IsArray)
			{
				var items = v.EnumerateArray().Select(e => Convert(e, t.GetElementType())).ToArray();
				var a = Array.CreateInstance(t.GetElementType(), items.Length);
				Array.Copy(items, a, items.Length);
				return a;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				var l = (IList)Activator.CreateInstance(t);
				foreach (var e in v.EnumerateArray()) l.Add(Convert(e, t.GetGenericArguments()[0]));
				return l;
			}
			var o = t.IsValueType || t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
				? Activator.CreateInstance(t, true) : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
			if (o is Color) o = new Color(0, 0, 0, 1);
			foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsDefined(typeof(NonSerializedAttribute)) && v.TryGetProperty(f.Name, out var fv))
					f.SetValue(o, Convert(fv, f.FieldType));
			return o;
		}

		/// <summary>A name naming an Object: what Resources.Load gives for it, else a blank placeholder of that type and name.</summary>
		static Object Reference(string name, Type t)
		{
			if (string.IsNullOrEmpty(name)) return null;
			var found = Load(name, t);
			if (found != null) return found;
			if (placeholders.TryGetValue((t, name), out var ph)) return ph;
			if (t == typeof(GameObject)) ph = new GameObject(name, true);
			else if (typeof(Component).IsAssignableFrom(t)) ph = new GameObject(name, true).AddComponent(t);
			else if (typeof(ScriptableObject).IsAssignableFrom(t)) ph = (Object)Activator.CreateInstance(t, true);
			else ph = (Object)Activator.CreateInstance(t.IsAbstract ? typeof(Object) : t, true);
			ph.name = name;
			return placeholders[(t, name)] = ph;
		}
	}
}
