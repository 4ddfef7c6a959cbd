// Stand-in for Unity's engine API: the object world, callbacks, frame loop and scenes behind
// EngineHost (the host's side of the engine), written from the game's callers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class EngineHost
	{
		/// <summary>Fresh world: every object goes without callbacks; scenes, prefabs, Resources, PlayerPrefs, input, time and screen start over.</summary>
		public static void Reset() => World.Reset();
		public static void RegisterScene(string name, Action build) => World.scenes.Add((name, build));
		/// <summary>Resources.Load(path) returns the prefab. A GameObject becomes an asset: taken out of the scene, never called back, root active so that copies are.</summary>
		public static void RegisterPrefab(string path, Object prefab)
		{
			if (prefab is GameObject go) World.MakeAsset(go);
			World.prefabs[path] = prefab;
		}
		public static void LoadScene(string name) => World.LoadLevel(name, true);
		public static void RunFrame(float deltaTime) => World.RunFrame(deltaTime);
		public static void RunFor(float seconds, float frame = 0.1f)
		{
			for (float t = 0; t < seconds - 1e-4f; t += frame) RunFrame(frame);
		}
	}

	internal static class World
	{
		/// <summary>Removal by reference: a destroyed Object equals null and every other destroyed Object.</summary>
		internal static void RemoveRef<T>(this List<T> list, T item) where T : class
		{
			int i = list.FindIndex(x => ReferenceEquals(x, item));
			if (i >= 0) list.RemoveAt(i);
		}

		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Behaviour> behaviours = new List<Behaviour>();
		internal static List<(string name, Action build)> scenes = new List<(string, Action)>();
		internal static Dictionary<string, Object> prefabs = new Dictionary<string, Object>();
		internal static Dictionary<string, Object> resources = new Dictionary<string, Object>();
		static List<Coroutine> coroutines = new List<Coroutine>();
		static List<(Object obj, float at)> destroyQueue = new List<(Object, float)>();
		static int? pendingLevel;
		internal static int frame;

		internal static void Reset()
		{
			foreach (var go in objects) { go.destroyed = true; foreach (var c in go.components) c.destroyed = true; }
			foreach (var p in prefabs.Values) p.destroyed = true;
			objects.Clear(); behaviours.Clear(); scenes.Clear(); prefabs.Clear(); resources.Clear();
			coroutines.Clear(); destroyQueue.Clear(); pendingLevel = null; frame = 0;
			Resources.placeholders.Clear();
			PlayerPrefs.DeleteAll();
			Input.SetTouches();
			Time.Reset();
			Screen.width = 1080; Screen.height = 1920;
			Application.loadedLevelName = ""; Application.loadedLevel = -1; Application.targetFrameRate = -1;
		}

		// ---- callbacks ----
		static readonly Dictionary<(Type, string), MethodInfo[]> methodCache = new Dictionary<(Type, string), MethodInfo[]>();
		const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		static MethodInfo[] Methods(Type type, string name)
		{
			if (methodCache.TryGetValue((type, name), out var found)) return found;
			var list = new List<MethodInfo>();
			for (var t = type; t != null && t != typeof(Object); t = t.BaseType)
				list.AddRange(t.GetMethods(Declared).Where(m => m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition));
			return methodCache[(type, name)] = list.ToArray();
		}
		internal static MethodInfo FindMessageMethod(Type type, string name, bool withValue) =>
			Methods(type, name).OrderBy(m => m.GetParameters().Length == (withValue ? 1 : 0) ? 0 : 1).FirstOrDefault();

		internal static object Call(object target, string name)
		{
			var m = Methods(target.GetType(), name).FirstOrDefault(x => x.GetParameters().Length == 0);
			return m != null ? Invoke(target, m, null) : null;
		}
		internal static object Invoke(object target, MethodInfo m, object[] args)
		{
			try { return m.Invoke(target, args); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); return null; }
		}

		internal static void Refresh(Behaviour b)
		{
			var go = b.gameObject;
			if (b.destroyed || go is null || go.isAsset || go.destroyed) return;
			bool active = go.activeInHierarchy;
			if (active && !b.awoken)
			{
				b.awoken = true;
				Call(b, "Awake");
				if (b.destroyed) return;
				active = go.activeInHierarchy;
			}
			bool shouldLive = active && b.enabledFlag;
			if (shouldLive && !b.live) { b.live = true; Call(b, "OnEnable"); }
			else if (!shouldLive && b.live) { b.live = false; Call(b, "OnDisable"); }
			if (!go.activeInHierarchy && b is MonoBehaviour mb) StopCoroutines(mb, c => true);
		}
		internal static void RefreshTree(GameObject go)
		{
			if (go.isAsset) return;
			foreach (var t in go.transform.SelfAndDescendants().ToList())
				foreach (var b in t.gameObject.components.OfType<Behaviour>().ToList()) Refresh(b);
		}

		internal static void MakeAsset(GameObject root)
		{
			foreach (var t in root.transform.SelfAndDescendants())
			{
				var go = t.gameObject;
				go.isAsset = true;
				objects.RemoveRef(go);
				foreach (var b in go.components.OfType<Behaviour>()) { behaviours.RemoveRef(b); if (b is MonoBehaviour mb) StopCoroutines(mb, c => true); }
			}
			root.transform.parentT?.children.RemoveRef(root.transform);
			root.transform.parentT = null;
			root.activeFlag = true;
		}

		// ---- messages and lookups ----
		internal static void SendMessage(GameObject go, string name, object value, bool withValue, SendMessageOptions options)
		{
			bool received = false;
			if (!go.destroyed && go.activeInHierarchy)
				foreach (var mb in go.components.OfType<MonoBehaviour>().ToList())
				{
					if (mb.destroyed) continue;
					var m = FindMessageMethod(mb.GetType(), name, withValue);
					if (m == null) continue;
					var ps = m.GetParameters();
					object arg = null;
					if (ps.Length == 1)
					{
						var pt = ps[0].ParameterType;
						if (withValue && value != null && !pt.IsInstanceOfType(value)) continue;
						arg = withValue && value != null ? value : !withValue && ps[0].HasDefaultValue ? ps[0].DefaultValue : pt.IsValueType ? Activator.CreateInstance(pt) : null;
					}
					received = true;
					Invoke(mb, m, ps.Length == 1 ? new[] { arg } : null);
				}
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + name + " has no receiver!");
		}

		internal static GameObject Find(string path)
		{
			bool rooted = path.StartsWith("/");
			var parts = path.Split('/').Where(p => p.Length > 0).ToArray();
			foreach (var go in objects)
			{
				if (go.destroyed || !go.activeInHierarchy) continue;
				var t = go.transform;
				int i = parts.Length - 1;
				for (; i >= 0 && t is not null && t.gameObject.name == parts[i]; i--) t = t.parentT;
				if (i < 0 && (!rooted || t is null)) return go;
			}
			return null;
		}

		static IEnumerable<Object> Live(Type type) =>
			objects.Where(g => !g.destroyed && g.activeInHierarchy)
				.SelectMany(g => type.IsInstanceOfType(g) ? new Object[] { g } : g.components.Where(c => !c.destroyed && type.IsInstanceOfType(c)).Cast<Object>());
		internal static Object FindFirst(Type type) => Live(type).FirstOrDefault();
		internal static Array FindAll(Type type) { var l = Live(type).ToArray(); var a = Array.CreateInstance(type, l.Length); Array.Copy(l, a, l.Length); return a; }

		// ---- destruction ----
		internal static void Destroy(Object obj, float delay)
		{
			if (!Object.IsNull(obj)) destroyQueue.Add((obj, Time.time + delay));
		}
		internal static void DestroyNow(Object obj)
		{
			if (obj is null || obj.destroyed) return;
			if (obj is Transform) { Debug.LogError("Can't destroy Transform component of '" + obj.name + "'."); return; }
			if (obj is GameObject go)
			{
				var all = go.transform.SelfAndDescendants().Select(t => t.gameObject).ToList();
				var bs = all.SelectMany(g => g.components.OfType<Behaviour>()).ToList();
				foreach (var b in bs) if (b.live && !b.destroyed) { b.live = false; Call(b, "OnDisable"); }
				foreach (var b in bs) if (b.awoken && !b.destroyed && !go.isAsset) Call(b, "OnDestroy");
				go.transform.parentT?.children.RemoveRef(go.transform);
				go.transform.parentT = null;
				foreach (var g in all)
				{
					g.destroyed = true;
					objects.RemoveRef(g);
					foreach (var c in g.components) Forget(c);
				}
			}
			else if (obj is Component c)
			{
				if (c is Behaviour b)
				{
					if (b.live) { b.live = false; Call(b, "OnDisable"); }
					if (b.awoken) Call(b, "OnDestroy");
				}
				c.gameObject?.components.RemoveRef(c);
				Forget(c);
			}
			obj.destroyed = true;
		}
		static void Forget(Component c)
		{
			c.destroyed = true;
			if (c is Behaviour b) behaviours.RemoveRef(b);
			if (c is MonoBehaviour mb) StopCoroutines(mb, x => true);
		}

		// ---- coroutines ----
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName = null)
		{
			if (routine == null) return null;
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			var co = new Coroutine { owner = owner, routine = routine, methodName = methodName };
			coroutines.Add(co);
			Step(co);
			return co;
		}
		static void Step(Coroutine co)
		{
			while (!co.done)
			{
				bool more;
				try { more = co.routine.MoveNext(); }
				catch (Exception e) { Debug.LogException(e); more = false; }
				if (co.done) return;
				if (!more) { Finish(co); return; }
				object cur = co.routine.Current;
				co.yieldFrame = frame;
				co.resumeAt = float.NegativeInfinity;
				// Only WaitForSeconds, WaitForEndOfFrame, Coroutine and IEnumerator are told
				// apart, so any other yielded value, such as an AsyncOperation or
				// WaitForFixedUpdate, resumes on the next frame. Unity instead waits for the
				// operation to finish or for the next physics step.
				if (cur is WaitForSeconds w) co.resumeAt = Time.time + w.seconds;
				else if (cur is WaitForEndOfFrame) co.endOfFrame = true;
				else if (cur is Coroutine || cur is IEnumerator)
				{
					var inner = cur as Coroutine ?? StartCoroutine(co.owner, (IEnumerator)cur);
					if (inner == null || inner.done) continue;
					inner.waiter = co;
					co.waitOn = inner;
				}
				return;
			}
		}
		static void Finish(Coroutine co)
		{
			co.done = true;
			var w = co.waiter;
			if (w != null && !w.done) { w.waitOn = null; Step(w); }
		}
		internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> which)
		{
			foreach (var co in coroutines) if (co.owner == (object)owner && which(co)) co.done = true;
		}
		static void RunCoroutines(bool endOfFrame)
		{
			foreach (var co in coroutines.ToList())
			{
				if (co.done || co.waitOn != null || co.endOfFrame != endOfFrame) continue;
				if (!endOfFrame && (co.yieldFrame >= frame || Time.time + 1e-4f < co.resumeAt)) continue;
				co.endOfFrame = false;
				Step(co);
			}
			coroutines.RemoveAll(c => c.done);
		}

		// ---- frame loop and scenes ----
		internal static void RunFrame(float dt)
		{
			frame++;
			Time.Advance(dt);
			foreach (var b in behaviours.ToList())
				if (b.live && !b.started)
				{
					b.started = true;
					if (Call(b, "Start") is IEnumerator routine) StartCoroutine((MonoBehaviour)b, routine);
				}
			foreach (var b in behaviours.ToList())
				if (b.live && b.started) Call(b, "Update");
			RunCoroutines(false);
			foreach (var a in behaviours.OfType<Animation>().ToList())
				if (a.live) a.Advance(Time.deltaTime);
			foreach (var b in behaviours.ToList())
				if (b.live && b.started) Call(b, "LateUpdate");
			RunCoroutines(true);
			DestroyDue();
			if (pendingLevel is int level) { pendingLevel = null; DoLoad(level); }
		}
		static void DestroyDue()
		{
			for (var due = destroyQueue.Where(d => d.at <= Time.time).ToList(); due.Count > 0; due = destroyQueue.Where(d => d.at <= Time.time).ToList())
			{
				destroyQueue.RemoveAll(d => d.at <= Time.time);
				foreach (var d in due) DestroyNow(d.obj);
			}
		}

		internal static void LoadLevel(object level, bool now)
		{
			int index = level is int i ? i : scenes.FindIndex(s => s.name == (string)level);
			if (index < 0 || index >= scenes.Count)
			{
				Debug.LogError(level is int
					? "Level " + level + " couldn't be loaded because it has not been added to the build settings."
					: "Level '" + level + "' (-1) couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			if (now) DoLoad(index); else pendingLevel = index;
		}
		static void DoLoad(int index)
		{
			foreach (var go in objects.Where(g => g.transform.parentT is null && !g.dontDestroy).ToList()) DestroyNow(go);
			Application.loadedLevel = index;
			Application.loadedLevelName = scenes[index].name;
			scenes[index].build();
			DestroyDue(); // what the new scene's Awakes destroyed goes before any Start
		}
	}
}
