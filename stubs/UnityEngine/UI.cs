// Stand-in for Unity's uGUI (UnityEngine.UI) and UnityEngine.Events, written from the game's callers.
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public class UnityEvent
	{
		readonly List<UnityAction> listeners = new List<UnityAction>();
		public void AddListener(UnityAction call) => listeners.Add(call);
		public void RemoveListener(UnityAction call) => listeners.Remove(call);
		public void RemoveAllListeners() => listeners.Clear();
		public void Invoke() { foreach (var l in listeners.ToArray()) l(); }
	}
}

namespace UnityEngine.UI
{
	/// <summary>
	/// Nothing here raises onClick, unlike Unity's Button, which invokes it when clicked.
	/// </summary>
	public class Button : MonoBehaviour
	{
		public class ButtonClickedEvent : Events.UnityEvent { }
		public bool interactable { get; set; } = true;
		public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
	}

	public class Image : MonoBehaviour
	{
		public Color color { get; set; } = Color.white;
		public Sprite sprite { get; set; }
	}

	public class RawImage : MonoBehaviour
	{
		public Color color { get; set; } = Color.white;
		public Texture texture { get; set; }
	}
}
