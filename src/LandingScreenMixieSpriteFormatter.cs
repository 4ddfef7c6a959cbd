/*
 * Copies the sprite of a child SpriteRenderer onto a child NGUI UI2DSprite, hides the renderer and
 * shows the NGUI sprite. Update copies the sprite again whenever it differs, and MarkAsChanged
 * makes NGUI redraw it.
 */
using UnityEngine;

public class LandingScreenMixieSpriteFormatter : MonoBehaviour {
	
	private UI2DSprite thisNGUISprite;
	private SpriteRenderer thisSpriteRenderer;
	// Use this for initialization
	void Start () {
		thisSpriteRenderer = GetComponentInChildren<SpriteRenderer>();
		thisNGUISprite = GetComponentInChildren<UI2DSprite>();
		if(thisSpriteRenderer != null && thisNGUISprite != null){
			thisSpriteRenderer.enabled = false;
			thisNGUISprite.enabled = true;
			thisNGUISprite.sprite2D = thisSpriteRenderer.sprite;
			thisNGUISprite.MarkAsChanged();	
		}
	}
	
	void OnEnable(){
		// On the first enable this runs before Start, so both references are still null and
		// nothing happens.
		if(thisSpriteRenderer != null && thisNGUISprite != null){
			thisSpriteRenderer.enabled = false;
			thisNGUISprite.enabled = true;
			thisNGUISprite.sprite2D = thisSpriteRenderer.sprite;
			thisNGUISprite.MarkAsChanged();
		}
	}
		
	// Update is called once per frame
	void Update () {
		if(thisNGUISprite != null && thisSpriteRenderer != null && thisNGUISprite.sprite2D != thisSpriteRenderer.sprite){
			thisNGUISprite.sprite2D = thisSpriteRenderer.sprite;
			thisNGUISprite.MarkAsChanged();
		}
	}
}
