// Stand-in for LeanTween (LeanTween, LTDescr, LeanTweenType), written from the game's callers:
// scale and rotateAround tweens run linearly on the stand-in clock (Time.deltaTime), driven by a
// hidden DontDestroyOnLoad runner made on first use (and again after EngineHost.Reset destroyed it).
using System;
using System.Collections.Generic;
using UnityEngine;

public enum LeanTweenType { pingPong }

public class LTDescr
{
	internal GameObject target;
	internal float time, passed;
	internal bool pingPong;
	internal Action<float> apply;
	internal Action onComplete;

	public LTDescr setOnComplete(Action onComplete)
	{
		this.onComplete = onComplete;
		return this;
	}
}

public static class LeanTween
{
	static readonly List<LTDescr> tweens = new List<LTDescr>();
	static LeanTweenRunner runner;

	public static LTDescr scale(GameObject go, Vector3 to, float time)
	{
		Vector3 from = go.transform.localScale;
		return Add(new LTDescr { target = go, time = time, apply = t => go.transform.localScale = from + (to - from) * t });
	}

	/// <summary>Turns the object by `add` degrees about the axis over `time`; the option
	/// "loopType", LeanTweenType.pingPong turns it back and forth until cancelled.</summary>
	public static LTDescr rotateAround(GameObject go, Vector3 axis, float add, float time, object[] optional)
	{
		Vector3 from = go.transform.eulerAngles;
		int loop = Array.IndexOf(optional, "loopType");
		bool pingPong = loop >= 0 && loop + 1 < optional.Length && Equals(optional[loop + 1], LeanTweenType.pingPong);
		return Add(new LTDescr { target = go, time = time, pingPong = pingPong, apply = t => go.transform.eulerAngles = from + axis * (add * t) });
	}

	/// <summary>Stops the object's tweens where they are, without their completion.</summary>
	public static void cancel(GameObject go)
	{
		tweens.RemoveAll(d => ReferenceEquals(d.target, go));
	}

	static LTDescr Add(LTDescr d)
	{
		if (runner == null)
		{
			tweens.Clear();
			GameObject go = new GameObject("~LeanTween");
			UnityEngine.Object.DontDestroyOnLoad(go);
			runner = go.AddComponent<LeanTweenRunner>();
		}
		tweens.Add(d);
		return d;
	}

	internal static void Step(float dt)
	{
		foreach (LTDescr d in tweens.ToArray())
		{
			if (!tweens.Contains(d))
				continue;
			if (d.target == null)
			{
				tweens.Remove(d);
				continue;
			}
			d.passed += dt;
			float t = d.time > 0f ? d.passed / d.time : 1f;
			if (d.pingPong)
			{
				t %= 2f;
				d.apply(t > 1f ? 2f - t : t);
				continue;
			}
			d.apply(Math.Min(t, 1f));
			if (t >= 1f)
			{
				tweens.Remove(d);
				if (d.onComplete != null)
					d.onComplete();
			}
		}
	}
}

class LeanTweenRunner : MonoBehaviour
{
	void Update() { LeanTween.Step(Time.deltaTime); }
}
