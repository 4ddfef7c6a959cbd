/*
 * Shows the stored profile picture on this object's RawImage when a Facebook id is stored,
 * decoding the picture bytes into a new texture.
 */
using UnityEngine;

public class LoadFacebookProfilePic : MonoBehaviour {
	
	private UnityEngine.UI.RawImage profilePic;
	// Use this for initialization
	void Start () {
		profilePic = this.gameObject.GetComponent<UnityEngine.UI.RawImage>();
		
		if(profilePic != null && PlayerInfo.FacebookId != string.Empty && PlayerInfo.FacebookId != null)
		{
			Texture2D thisTexture = new Texture2D (200, 200);
			thisTexture.LoadImage(PlayerInfo.ProfilePic);
			profilePic.texture = thisTexture;
			
		}
	}
}
