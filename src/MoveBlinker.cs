/*
 * Makes the moves background blink once the moves left (maxMoves minus movesUsed) fall to
 * howManyMovesToStart or fewer. Blinking pauses while bonus mode plays, and the original colour
 * returns when the game is over. Static mode swaps between the primary and secondary colours every
 * 1/blinkRatePerSecond seconds. Otherwise each RGB channel fades linearly from one colour to the
 * other and back. Both modes share diffSet: fading uses it as a per-leg setup flag, static
 * swapping as the current-colour flag.
 */
using UnityEngine;

public class MoveBlinker : MonoBehaviour {
	//Variable declarations  
	public GameObject moveBackground;
	/// <summary>
	/// True swaps colours instantly; false fades between them.
	/// </summary>
	public bool staticBlink = true;
	public int howManyMovesToStart = 10;
	public float blinkRatePerSecond = 1f;
	
	private float timePassed = 0.0f;
	private UI2DSprite backgroundSprite;
	private GameManager gameManager;
	/// <summary>
	/// Set true once the move threshold is reached; nothing here clears it.
	/// </summary>
	private bool doBlink = false;
	private bool diffSet = false;
	private bool toNewColor = true;
	private float actualBlinkRate;
	private Color originalColor;
	public Color blinkPrimaryColor;
	public Color blinkSecondaryColor;
	
	private Color newColor;
	private float rDiff;
	private float gDiff;
	private float bDiff;
	
	void Start()
	{
		backgroundSprite = moveBackground.GetComponent<UI2DSprite>();
		gameManager = GameObject.Find("GameManagerPanel").GetComponent<GameManager>();
		originalColor = moveBackground.GetComponent<UI2DSprite>().color;
		newColor = originalColor;
	}

	//Called by Unity every frame
	void Update () 
	{
		if(backgroundSprite != null && gameManager.objectiveManagerScript.maxMoves - gameManager.movesUsed <= howManyMovesToStart)
		{
			doBlink = true;
		}
		
		if(doBlink && !gameManager.bonusModePlaying)
		{
			// Seconds per leg; for example, a rate of 2 gives 0.5 seconds, so each channel moves
			// its full gap in about half a second.
			actualBlinkRate = 1/blinkRatePerSecond;
			
			if (!staticBlink)
			{
				if(toNewColor)
				{
					if(!diffSet)
					{
						// This leg starts at the secondary colour and fades toward the primary
						// one, and stores each channel's absolute gap.
						newColor = blinkSecondaryColor;
						rDiff = Mathf.Abs(newColor.r - blinkPrimaryColor.r);
						gDiff = Mathf.Abs(newColor.g - blinkPrimaryColor.g);
						bDiff = Mathf.Abs(newColor.b - blinkPrimaryColor.b);
							
						diffSet = true;
					}
				
					
					// Direction is chosen per channel each frame, stepping toward the target by
					// gap × deltaTime / leg length.
					if(newColor.r <= blinkPrimaryColor.r)
					{
						newColor.r =  newColor.r + rDiff*Time.deltaTime/actualBlinkRate;
					}
					else
					{
						newColor.r =  newColor.r - rDiff*Time.deltaTime/actualBlinkRate;
					}
					
					if(newColor.g <= blinkPrimaryColor.g)
					{
						newColor.g =  newColor.g + gDiff*Time.deltaTime/actualBlinkRate;
					}
					else
					{
						newColor.g =  newColor.g - gDiff*Time.deltaTime/actualBlinkRate;
					}
					
					if(newColor.b <= blinkPrimaryColor.b)
					{
						newColor.b =  newColor.b + bDiff*Time.deltaTime/actualBlinkRate;
					}
					else
					{
						newColor.b =  newColor.b - bDiff*Time.deltaTime/actualBlinkRate;
					}
					
					// The leg ends once every channel is within 0.1 of the target; for example,
					// red from 0.2 to 0.9 at 1 second per leg ends after about 0.86 seconds.
					if(Mathf.Abs(newColor.r - blinkPrimaryColor.r) <= .1 && Mathf.Abs(newColor.g - blinkPrimaryColor.g) <= .1 && Mathf.Abs(newColor.b - blinkPrimaryColor.b) <= .1)
					{
						toNewColor = false;
						diffSet = false;
					}
						
					backgroundSprite.color = newColor;
					backgroundSprite.MarkAsChanged();
				}
				else
				{
					if(!diffSet)
					{
						newColor = blinkPrimaryColor;
						rDiff = Mathf.Abs(newColor.r - blinkSecondaryColor.r);
						gDiff = Mathf.Abs(newColor.g - blinkSecondaryColor.g);
						bDiff = Mathf.Abs(newColor.b - blinkSecondaryColor.b);
							
						diffSet = true;
					}
				
					
					if(newColor.r <= blinkSecondaryColor.r)
					{
						newColor.r =  newColor.r + rDiff*Time.deltaTime/actualBlinkRate;
					}
					else
					{
						newColor.r =  newColor.r - rDiff*Time.deltaTime/actualBlinkRate;
					}
					
					if(newColor.g <= blinkSecondaryColor.g)
					{
						newColor.g =  newColor.g + gDiff*Time.deltaTime/actualBlinkRate;
					}
					else
					{
						newColor.g =  newColor.g - gDiff*Time.deltaTime/actualBlinkRate;
					}
					
					if(newColor.b <= blinkSecondaryColor.b)
					{
						newColor.b =  newColor.b + bDiff*Time.deltaTime/actualBlinkRate;
					}
					else
					{
						newColor.b =  newColor.b - bDiff*Time.deltaTime/actualBlinkRate;
					}
					
					if(Mathf.Abs(newColor.r - blinkSecondaryColor.r) <= .1 && Mathf.Abs(newColor.g - blinkSecondaryColor.g) <= .1 && Mathf.Abs(newColor.b - blinkSecondaryColor.b) <= .1)
					{
						toNewColor = true;
						diffSet = false;
					}
					
					backgroundSprite.color = newColor;
					backgroundSprite.MarkAsChanged();
				}
			}
			else if (staticBlink)
			{
				timePassed += Time.deltaTime;
				// The timer resets to zero instead of subtracting, so leftover time is dropped at
				// each swap.
				if(timePassed >= actualBlinkRate)
				{
					WaitAndSetNewColor();
					timePassed = 0f;
				}
			}
		}
		
		if(gameManager.IsGameOver)
		{
			// Runs after any blink change this frame, so once the game is over the original colour
			// is what stays shown.
			backgroundSprite.color = originalColor;
			backgroundSprite.MarkAsChanged();
		}
	}
		
	public void WaitAndSetNewColor()
	{
	  // When diffSet is true the secondary colour is showing, so the next swap goes to the primary
	  // colour.
	  if(diffSet)
	  {
	  	newColor = blinkPrimaryColor;
		diffSet = false;
	  }
	  else
	  {
	  	newColor = blinkSecondaryColor;
	  	diffSet = true;
	  }
	  
	  backgroundSprite.color = newColor;
	  backgroundSprite.MarkAsChanged();
	}
}
