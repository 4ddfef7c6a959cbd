using UnityEngine;

public class EatingAnim : MonoBehaviour {
	
	private int currentEatIndex;
	private int eatFrameCount;
	private SpriteRenderer thisSpriteRenderer;
	public Sprite[] eatingSprites;
	
	// Use this for initialization
	void Start () {
		currentEatIndex = 0;
		eatFrameCount = eatingSprites.Length;
		thisSpriteRenderer = gameObject.GetComponent<SpriteRenderer> ();
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public void AdvanceOpenMouthAnim(){
		// Stops at the last frame instead of wrapping round.
		if((currentEatIndex + 1) < eatFrameCount){
			currentEatIndex ++;
			thisSpriteRenderer.sprite = eatingSprites[currentEatIndex];
		}
	}
	
	public void AdvanceCloseMouthAnim(){
		// Stops at frame 0, the closed mouth.
		if((currentEatIndex - 1) >= 0){
			currentEatIndex --;
			thisSpriteRenderer.sprite = eatingSprites[currentEatIndex];
		}
	}
	
}
