// Stand-in for Unity's engine API (Object, Component, Behaviour, MonoBehaviour, ScriptableObject,
// coroutine yields), written from the game's callers.
using System;
using System.Collections;

namespace UnityEngine
{
	public class Object
	{
		string objName = "";
		internal bool destroyed;

		public string name
		{
			get => this is Component c && (object)c.gameObject != null ? c.gameObject.name : objName;
			set { if (this is Component c && (object)c.gameObject != null) c.gameObject.name = value; else objName = value; }
		}

		internal virtual bool Alive => !destroyed;
		internal static bool IsNull(Object o) => (object)o == null || !o.Alive;

		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			return an || bn ? an && bn : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => !IsNull(o);
		public override bool Equals(object o) => o is Object u ? this == u : o == null && !Alive;
		public override int GetHashCode() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
		public override string ToString() => name + " (" + GetType().FullName + ")";
		/// <summary>
		/// The ID comes from the runtime identity hash, which can repeat between different objects,
		/// unlike Unity's instance IDs, which are unique among loaded objects.
		/// </summary>
		public int GetInstanceID() => GetHashCode();

		public static void Destroy(Object obj) => World.Destroy(obj, 0);
		public static void Destroy(Object obj, float t) => World.Destroy(obj, t);
		public static void DestroyImmediate(Object obj) => World.DestroyNow(obj);
		public static void DontDestroyOnLoad(Object obj)
		{
			var go = obj as GameObject ?? (obj as Component)?.gameObject;
			if ((object)go != null) go.transform.root.gameObject.dontDestroy = true;
		}
		public static Object FindObjectOfType(Type type) => World.FindFirst(type);
		public static Object[] FindObjectsOfType(Type type) => (Object[])World.FindAll(type);
		public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));

		public static Object Instantiate(Object original) => Cloner.Instantiate(original, null, null);
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Cloner.Instantiate(original, position, rotation);
		public static T Instantiate<T>(T original) where T : Object => (T)Cloner.Instantiate(original, null, null);
	}

	public class Component : Object
	{
		[ThreadStatic] internal static GameObject pendingOwner;
		GameObject owner;
		internal bool attached;

		public Component() { owner = pendingOwner; pendingOwner = null; attached = owner is not null; }
		internal Component(GameObject go) { owner = go; attached = true; }

		internal override bool Alive => !destroyed && attached && !owner.destroyed;
		internal void Attach(GameObject go) { owner = go; attached = true; }
		internal void Borrow(GameObject go) => owner = go;

		public GameObject gameObject => owner;
		public Transform transform => owner?.transform;
		public string tag { get => owner.tag; set => owner.tag = value; }
		public bool CompareTag(string t) => owner.CompareTag(t);

		public T GetComponent<T>() => owner.GetComponent<T>();
		public Component GetComponent(Type type) => owner.GetComponent(type);
		public T[] GetComponents<T>() => owner.GetComponents<T>();
		public T GetComponentInChildren<T>() => owner.GetComponentInChildren<T>();
		public T GetComponentInChildren<T>(bool includeInactive) => owner.GetComponentInChildren<T>(includeInactive);
		public T[] GetComponentsInChildren<T>() => owner.GetComponentsInChildren<T>();
		public T[] GetComponentsInChildren<T>(bool includeInactive) => owner.GetComponentsInChildren<T>(includeInactive);
		public T GetComponentInParent<T>() => owner.GetComponentInParent<T>();

		public void SendMessage(string methodName) => owner.SendMessage(methodName);
		public void SendMessage(string methodName, object value) => owner.SendMessage(methodName, value);
		public void SendMessage(string methodName, SendMessageOptions options) => owner.SendMessage(methodName, options);
		public void SendMessage(string methodName, object value, SendMessageOptions options) => owner.SendMessage(methodName, value, options);
		public void BroadcastMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) => owner.BroadcastMessage(methodName, value, options);
	}

	public class Behaviour : Component
	{
		internal bool enabledFlag = true, awoken, started, live;
		public bool enabled { get => enabledFlag; set { enabledFlag = value; World.Refresh(this); } }
		public bool isActiveAndEnabled => live;
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine) => World.StartCoroutine(this, routine);
		public Coroutine StartCoroutine(string methodName, object value = null)
		{
			var m = World.FindMessageMethod(GetType(), methodName, value != null);
			return m == null ? null : World.StartCoroutine(this, (IEnumerator)m.Invoke(this, m.GetParameters().Length == 1 ? new[] { value } : null), methodName);
		}
		public void StopCoroutine(IEnumerator routine) => World.StopCoroutines(this, c => c.routine == routine);
		public void StopCoroutine(Coroutine routine) => World.StopCoroutines(this, c => c == routine);
		public void StopCoroutine(string methodName) => World.StopCoroutines(this, c => c.methodName == methodName);
		public void StopAllCoroutines() => World.StopCoroutines(this, c => true);
		public static void print(object message) => Debug.Log(message);
	}

	public class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));
		public static ScriptableObject CreateInstance(Type type)
		{
			var so = (ScriptableObject)Activator.CreateInstance(type, true);
			World.Call(so, "Awake");
			World.Call(so, "OnEnable");
			return so;
		}
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string methodName;
		internal bool done, endOfFrame;
		internal int yieldFrame;
		internal float resumeAt = float.NegativeInfinity;
		internal Coroutine waitOn, waiter;
	}
}
