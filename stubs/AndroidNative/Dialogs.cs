// Stand-in for the Android Native plug-in's rate dialog, rating page and share intent
// (AndroidRateUsPopUp, AndroidDialogResult, AndroidNativeUtility, AndroidSocialGate), written from
// the game's callers: each writes one line; the rate dialog stays open until the host answers it.
using System;
using UnityEngine;

public enum AndroidDialogResult { RATED, REMIND, DECLINED }

/// <summary>As in the plug-in, the dialog is a DontDestroyOnLoad object until answered (a new run,
/// EngineHost.Reset, removes it too).</summary>
public class AndroidRateUsPopUp : MonoBehaviour
{
	static AndroidRateUsPopUp current;

	/// <summary>The open rate dialog, or null (for the host's answer).</summary>
	public static AndroidRateUsPopUp Current { get { return current == null ? null : current; } }

	public event Action<AndroidDialogResult> OnComplete;

	public static AndroidRateUsPopUp Create(string title, string message, string url)
	{
		Debug.Log("AndroidRateUsPopUp: title=" + title + ", message=" + message + ", url=" + url + " (waiting for an answer)");
		GameObject go = new GameObject("AndroidRateUsPopUp");
		DontDestroyOnLoad(go);
		current = go.AddComponent<AndroidRateUsPopUp>();
		return current;
	}

	/// <summary>The player's answer (from the host): closes the dialog and fires OnComplete.</summary>
	public void Answer(AndroidDialogResult result)
	{
		Debug.Log("AndroidRateUsPopUp answered: " + result);
		Destroy(gameObject);
		if (current == this)
			current = null;
		if (OnComplete != null)
			OnComplete(result);
	}
}

public static class AndroidNativeUtility
{
	public static void OpenAppRatingPage(string url)
	{
		Debug.Log("AndroidNativeUtility.OpenAppRatingPage: " + url);
	}
}

public static class AndroidSocialGate
{
	public static void StartShareIntent(string caption, string message, Texture2D texture, string packageNamePattern)
	{
		string size = texture == null ? "none" : texture.width + "x" + texture.height;
		Debug.Log("AndroidSocialGate.StartShareIntent: title=" + caption + ", text=" + message + ", texture=" + size + ", filter=" + packageNamePattern);
	}
}
