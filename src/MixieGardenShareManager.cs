using UnityEngine;
using System.Collections;

public class MixieGardenShareManager : MonoBehaviour {
	
	public string FBShareText;
	public string NativeShareText;
    public string TwitterShareText;
	
	private Texture2D screenShot = null;
			
	IEnumerator FacebookScreenshotShare()
	{	     
	    // ReadPixels must run after rendering finishes, hence the wait for end of frame.
	    yield return new WaitForEndOfFrame(); 
	    TakeScreenshot();
		
		// The last argument filters the share target by package name; an empty string leaves the
		// choice to the system.
		AndroidSocialGate.StartShareIntent("Share Your Mixie Garden!", FBShareText, screenShot, "facebook.katana"); /* Where FBShareText is just the string */
	}
	
	IEnumerator TwitterScreenshotShare()
	{
		yield return new WaitForEndOfFrame(); 
	    TakeScreenshot();
		
        AndroidSocialGate.StartShareIntent("Share Your Mixie Garden!", TwitterShareText, screenShot, "twi");
	}
	
	IEnumerator NativeScreenshotShare()
	{	     
	    yield return new WaitForEndOfFrame(); 
	    TakeScreenshot();
		
		AndroidSocialGate.StartShareIntent("Share Your Mixie Garden!", NativeShareText, screenShot, string.Empty);      
	}

	void TakeScreenshot()
	{
		// create an empty texture to insert the screenshot png into.
		Debug.Log ("You're taking a screenshot!");
		
		int width = Screen.width;
		int height = Screen.height;
		
		// The texture matches the full screen size at each call, so rotation or resize is picked
		// up; RGB24 drops alpha. The previous share's texture is released first.
		if (screenShot != null)
		{
			Destroy(screenShot);
		}
		screenShot = new Texture2D(width, height, TextureFormat.RGB24, false);
		
		// Write the data from the screeenshot into our screenshot texture object
		screenShot.ReadPixels( new Rect( 0, 0, width, height), 0, 0);
		// Apply uploads the read pixels before the texture is passed on.
		screenShot.Apply();
	}
	
	public void ShareScreenshot()
	{
		StartCoroutine(NativeScreenshotShare());		
	}
	
	public void ShareScreenshotFacebook()
	{
		StartCoroutine(FacebookScreenshotShare());
	}
	
	public void ShareScreenshotTwitter()
	{
		StartCoroutine(TwitterScreenshotShare());
	}
}
