// Stand-in for Unity's engine API: Object.Instantiate, written from the game's callers.
// A copy takes every instance field of the scripts: Object references inside the copied
// hierarchy point at the copies, lists/arrays and [Serializable] classes are copied, other
// plain objects (dictionaries...) keep what the copy's own initialisers made.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	internal static class Cloner
	{
		const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		static readonly Type[] engineBases = { typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour), typeof(ScriptableObject), typeof(Transform) };

		internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
		{
			if (Object.IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			var srcGo = original as GameObject ?? (original as Component)?.gameObject;
			if (srcGo is null)
			{
				var copy = (Object)Activator.CreateInstance(original.GetType(), true);
				map[original] = copy;
				CopyFields(original, copy, map);
				copy.name = original.name + "(Clone)";
				if (copy is ScriptableObject) World.Call(copy, "OnEnable");
				return copy;
			}
			var pairs = new List<(Component src, Component dst)>();
			var root = CloneTree(srcGo, null, map, pairs);
			root.name = srcGo.name + "(Clone)";
			foreach (var (src, dst) in pairs)
			{
				CopyFields(src, dst, map);
				if (src is Behaviour sb) ((Behaviour)dst).enabledFlag = sb.enabledFlag;
			}
			if (position.HasValue) root.transform.position = position.Value;
			if (rotation.HasValue) root.transform.rotation = rotation.Value;
			foreach (var (_, dst) in pairs) if (dst is Behaviour b) World.behaviours.Add(b);
			World.RefreshTree(root);
			return (Object)map[original];
		}

		static GameObject CloneTree(GameObject src, Transform parent, Dictionary<object, object> map, List<(Component, Component)> pairs)
		{
			var go = new GameObject(src.name, false) { activeFlag = src.activeFlag, layer = src.layer, tag = src.tag };
			map[src] = go;
			var t = go.transform;
			if (src.transform is RectTransform sr) { var r = go.transform.ToRect(); r.sizeDelta = sr.sizeDelta; t = r; }
			t.localPosition = src.transform.localPosition;
			t.localScale = src.transform.localScale;
			t.localRotation = src.transform.localRotation;
			map[src.transform] = t;
			if (parent is not null) { t.parentT = parent; parent.children.Add(t); }
			foreach (var c in src.components.Skip(1))
			{
				if (c.destroyed) continue;
				var prev = Component.pendingOwner;
				Component.pendingOwner = go;
				Component copy;
				try { copy = (Component)Activator.CreateInstance(c.GetType(), true); }
				finally { Component.pendingOwner = prev; }
				copy.Attach(go);
				go.components.Add(copy);
				map[c] = copy;
				pairs.Add((c, copy));
			}
			foreach (var child in src.transform.children) CloneTree(child.gameObject, t, map, pairs);
			return go;
		}

		/// <summary>
		/// Copies every declared instance field not marked [NonSerialized], private ones included.
		/// Unity's Instantiate copies only serialized fields (public, or marked [SerializeField]),
		/// so a private unmarked field keeps the original's value in a copy here but starts from
		/// its initialiser in Unity.
		/// </summary>
		internal static void CopyFields(object src, object dst, Dictionary<object, object> map)
		{
			for (var type = src.GetType(); type != null && !engineBases.Contains(type); type = type.BaseType)
				foreach (var f in type.GetFields(Fields))
				{
					if (f.IsDefined(typeof(NonSerializedAttribute))) continue;
					var v = f.GetValue(src);
					if (Copy(v, f.FieldType, map, out var copy)) f.SetValue(dst, copy);
				}
		}

		/// <summary>False when the copy keeps its own value (plain objects that Unity does not serialize).</summary>
		static bool Copy(object v, Type declared, Dictionary<object, object> map, out object result)
		{
			result = v;
			if (v == null || v is string || v.GetType().IsValueType) return true;
			if (map.TryGetValue(v, out var mapped)) { result = mapped; return true; }
			if (v is Object) return true;
			// A single-target delegate whose target was cloned is rebound to the copy, and any
			// other delegate is shared as it is. Unity does not serialize delegates, so its copies
			// never carry them over.
			if (v is Delegate d)
			{
				if (d.Target != null && map.TryGetValue(d.Target, out var target) && d.GetInvocationList().Length == 1)
					result = Delegate.CreateDelegate(d.GetType(), target, d.Method);
				return true;
			}
			if (v is Array a)
			{
				var na = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) { Copy(a.GetValue(i), null, map, out var e); na.SetValue(e, i); }
				result = na;
				return true;
			}
			var vt = v.GetType();
			if (vt.IsGenericType && vt.GetGenericTypeDefinition() == typeof(List<>))
			{
				var nl = (IList)Activator.CreateInstance(vt);
				foreach (var e in (IList)v) { Copy(e, null, map, out var ne); nl.Add(ne); }
				result = nl;
				return true;
			}
			if (vt.IsDefined(typeof(SerializableAttribute), false) && !(v is IEnumerable))
			{
				var copy = vt.GetConstructor(Type.EmptyTypes) != null ? Activator.CreateInstance(vt)
					: System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(vt);
				map[v] = copy;
				CopyFields(v, copy, map);
				result = copy;
				return true;
			}
			return false;
		}
	}
}
