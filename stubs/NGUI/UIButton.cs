// Stand-in for NGUI's UIButton, EventDelegate and UIEventListener, written from the game's callers:
// a click is the OnClick message (SendMessage), as NGUI sends it to the touched object.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIButton : MonoBehaviour
{
	public List<EventDelegate> onClick = new List<EventDelegate>();
	public bool isEnabled = true;

	void OnClick()
	{
		if (isEnabled)
			EventDelegate.Execute(onClick);
	}
}

/// <summary>A method to call: a script and the name of its parameterless method, or a callback.</summary>
[System.Serializable]
public class EventDelegate
{
	public delegate void Callback();

	MonoBehaviour target;
	string methodName;
	Callback callback;

	public EventDelegate(Callback call) { callback = call; }
	public EventDelegate(MonoBehaviour target, string methodName) { this.target = target; this.methodName = methodName; }

	/// <summary>Calls the method; false when there is nothing to call (no callback, or its script is gone).</summary>
	public bool Execute()
	{
		if (callback != null)
		{
			callback();
			return true;
		}
		if (target == null)
			return false;
		((Callback)Delegate.CreateDelegate(typeof(Callback), target, methodName))();
		return true;
	}

	public static void Execute(List<EventDelegate> list)
	{
		foreach (EventDelegate d in list.ToArray())
			d.Execute();
	}
}

public class UIEventListener : MonoBehaviour
{
	public delegate void VoidDelegate(GameObject go);
	public VoidDelegate onClick;

	void OnClick()
	{
		if (onClick != null)
			onClick(gameObject);
	}

	public static UIEventListener Get(GameObject go)
	{
		UIEventListener listener = go.GetComponent<UIEventListener>();
		if (listener == null)
			listener = go.AddComponent<UIEventListener>();
		return listener;
	}
}
