// Stand-in for Unity's engine API (GameObject, Transform, RectTransform), written from the game's callers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeFlag = true, dontDestroy, isAsset;
		public int layer { get; set; }
		public string tag { get; set; } = "Untagged";

		public GameObject() : this("New Game Object") { }
		public GameObject(string name, params Type[] components) : this(name, false)
		{
			foreach (var t in components) AddComponent(t);
		}
		internal GameObject(string name, bool asset)
		{
			this.name = name;
			isAsset = asset;
			components.Add(new Transform(this));
			if (!asset) World.objects.Add(this);
		}

		public Transform transform => (Transform)components[0];
		public GameObject gameObject => this;
		public bool activeSelf => activeFlag;
		public bool activeInHierarchy => activeFlag && !destroyed && (transform.parentT is null || transform.parentT.gameObject.activeInHierarchy);
		public Renderer renderer => GetComponent<Renderer>();
		public bool CompareTag(string t) => tag == t;

		public void SetActive(bool value)
		{
			if (activeFlag == value) return;
			activeFlag = value;
			World.RefreshTree(this);
		}
		public void SetActiveRecursively(bool state)
		{
			foreach (var t in transform.SelfAndDescendants()) t.gameObject.activeFlag = state;
			World.RefreshTree(this);
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(Type type)
		{
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				foreach (var req in new[] { r.m_Type0, r.m_Type1, r.m_Type2 })
					if (req != null && GetComponent(req) == null) AddComponent(req);
			if (typeof(Transform).IsAssignableFrom(type)) return type == typeof(RectTransform) ? transform.ToRect() : transform;
			var prev = Component.pendingOwner;
			Component.pendingOwner = this;
			Component c;
			try { c = (Component)Activator.CreateInstance(type, true); }
			finally { Component.pendingOwner = prev; }
			c.Attach(this);
			components.Add(c);
			if (c is Behaviour b && !isAsset) { World.behaviours.Add(b); World.Refresh(b); }
			return c;
		}

		public T GetComponent<T>() { foreach (var c in components) if (c is T t) return t; return default; }
		public Component GetComponent(Type type) { foreach (var c in components) if (type.IsInstanceOfType(c)) return c; return null; }
		public T[] GetComponents<T>() => components.OfType<T>().ToArray();
		public Component[] GetComponents(Type type) => components.Where(type.IsInstanceOfType).ToArray();
		public T GetComponentInChildren<T>() => GetComponentsInChildren<T>(false).FirstOrDefault();
		public T GetComponentInChildren<T>(bool includeInactive) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
		public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);
		public T[] GetComponentsInChildren<T>(bool includeInactive) =>
			transform.SelfAndDescendants().Where(t => includeInactive || t.gameObject.activeInHierarchy)
				.SelectMany(t => t.gameObject.components.OfType<T>()).ToArray();
		public T GetComponentInParent<T>()
		{
			for (var t = transform; t is not null; t = t.parentT)
				if (t.gameObject.activeInHierarchy) { var c = t.gameObject.GetComponent<T>(); if (c != null) return c; }
			return default;
		}

		public void SendMessage(string methodName) => World.SendMessage(this, methodName, null, false, SendMessageOptions.RequireReceiver);
		public void SendMessage(string methodName, object value) => World.SendMessage(this, methodName, value, true, SendMessageOptions.RequireReceiver);
		public void SendMessage(string methodName, SendMessageOptions options) => World.SendMessage(this, methodName, null, false, options);
		public void SendMessage(string methodName, object value, SendMessageOptions options) => World.SendMessage(this, methodName, value, true, options);
		/// <summary>
		/// The options argument is ignored and every object is sent DontRequireReceiver, while
		/// Unity honours RequireReceiver and reports an error when nothing receives the message.
		/// </summary>
		public void BroadcastMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			foreach (var t in transform.SelfAndDescendants().ToList())
				World.SendMessage(t.gameObject, methodName, value, value != null, SendMessageOptions.DontRequireReceiver);
		}

		public static GameObject Find(string name) => World.Find(name);
		/// <summary>
		/// An undefined tag just finds nothing and gives null here, unlike Unity, which throws for
		/// a tag that is not defined.
		/// </summary>
		public static GameObject FindWithTag(string tag) => World.objects.FirstOrDefault(g => !g.destroyed && g.activeInHierarchy && g.tag == tag);
		public static GameObject FindGameObjectWithTag(string tag) => FindWithTag(tag);
	}

	public class Transform : Component, IEnumerable
	{
		internal Transform parentT;
		internal List<Transform> children = new List<Transform>();
		Vector3 localPos, localScl = Vector3.one;
		Quaternion localRot = Quaternion.identity;

		internal Transform(GameObject go) : base(go) { }

		public Transform parent { get => parentT; set => SetParent(value, true); }
		public void SetParent(Transform p) => SetParent(p, true);
		public void SetParent(Transform p, bool worldPositionStays)
		{
			if (ReferenceEquals(p, parentT)) return;
			Vector3 pos = position, scl = lossyScale; Quaternion rot = rotation;
			parentT?.children.RemoveRef(this);
			parentT = p;
			p?.children.Add(this);
			if (worldPositionStays) { position = pos; localScale = p is null ? scl : Vector3.Div(scl, p.lossyScale); rotation = rot; }
			World.RefreshTree(gameObject);
		}
		public Transform root { get { var t = this; while (t.parentT is not null) t = t.parentT; return t; } }
		public int childCount => children.Count;
		public Transform GetChild(int index) => children[index];
		public int GetSiblingIndex() => parentT is null ? 0 : parentT.children.FindIndex(x => ReferenceEquals(x, this));
		public bool IsChildOf(Transform p) { for (var t = this; t is not null; t = t.parentT) if (ReferenceEquals(t, p)) return true; return false; }
		public Transform Find(string n)
		{
			Transform t = this;
			foreach (var part in n.Split('/'))
				if ((t = t.children.FirstOrDefault(c => c.gameObject.name == part)) is null) return null;
			return t;
		}
		public Transform FindChild(string n) => Find(n);
		public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
		internal IEnumerable<Transform> SelfAndDescendants() { yield return this; foreach (var c in children.ToList()) foreach (var d in c.SelfAndDescendants()) yield return d; }

		public Vector3 localPosition { get => localPos; set => localPos = value; }
		public Vector3 localScale { get => localScl; set => localScl = value; }
		public Quaternion localRotation { get => localRot; set => localRot = value; }
		public Vector3 localEulerAngles { get => localRot.eulerAngles; set => localRot = Quaternion.Euler(value); }
		public Vector3 lossyScale => parentT is null ? localScl : Vector3.Scale(parentT.lossyScale, localScl);
		public Vector3 position
		{
			get => parentT is null ? localPos : parentT.TransformPoint(localPos);
			set => localPos = parentT is null ? value : parentT.InverseTransformPoint(value);
		}
		public Quaternion rotation
		{
			get => parentT is null ? localRot : parentT.rotation * localRot;
			set => localRot = parentT is null ? value : Quaternion.Euler(value.eulerAngles - parentT.rotation.eulerAngles);
		}
		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }

		/// <summary>
		/// Rotation plays no part in these transforms, only position and lossy scale do, whereas
		/// Unity's TransformPoint and InverseTransformPoint also rotate the point.
		/// </summary>
		public Vector3 TransformPoint(Vector3 p) => position + Vector3.Scale(lossyScale, p);
		public Vector3 TransformVector(Vector3 v) => Vector3.Scale(lossyScale, v);
		public Vector3 InverseTransformPoint(Vector3 p) => Vector3.Div(p - position, lossyScale);
		public Vector3 InverseTransformVector(Vector3 v) => Vector3.Div(v, lossyScale);
		public void Translate(Vector3 v) => position += v;

		internal RectTransform ToRect()
		{
			if (this is RectTransform r) return r;
			var go = gameObject;
			r = new RectTransform(go) { parentT = parentT, children = children, localPos = localPos, localScl = localScl, localRot = localRot };
			if (parentT is not null) parentT.children[parentT.children.FindIndex(x => ReferenceEquals(x, this))] = r;
			foreach (var c in children) c.parentT = r;
			go.components[0] = r;
			return r;
		}
	}

	/// <summary>A Transform with a size: anchoredPosition is the local x/y, corners span sizeDelta around the position.</summary>
	public sealed class RectTransform : Transform
	{
		internal RectTransform(GameObject go) : base(go) { }
		public Vector2 sizeDelta { get; set; }
		public Vector2 anchoredPosition
		{
			get => localPosition;
			set => localPosition = new Vector3(value.x, value.y, localPosition.z);
		}
		/// <summary>
		/// Corners are centred on the position, as if the pivot were the centre, and are not
		/// rotated, while Unity places them from the pivot and anchors and applies rotation.
		/// </summary>
		public void GetWorldCorners(Vector3[] corners)
		{
			float w = sizeDelta.x / 2, h = sizeDelta.y / 2;
			corners[0] = TransformPoint(new Vector3(-w, -h));
			corners[1] = TransformPoint(new Vector3(-w, h));
			corners[2] = TransformPoint(new Vector3(w, h));
			corners[3] = TransformPoint(new Vector3(w, -h));
		}
	}
}
