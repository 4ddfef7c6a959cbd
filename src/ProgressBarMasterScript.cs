using UnityEngine;

/// <summary>
/// This script is attached to an animated progress bar gameobject prefab created to make
/// a progress bar that changes as players progress through the level. To do this, the script 
/// grabs a reference to the progress bar UIscript (located on the pprog bar fab) and manually
/// adjust the foreground progress bar which is actually tracking the player's score.
/// </summary>
public class ProgressBarMasterScript : MonoBehaviour
{
    //colors for the UI star gfx pop rfx.
    public Color starCompleteColor;
    public Color starNotCompleteColor;
    //reference gameobjects for the progress bars.. currently not used but is an option if you want to switch on or off
    //the progress bar.
    public GameObject progBarTwoFG;
    public GameObject progBarTwoBG;
    public GameObject progBarOneFG;
    public GameObject progBarOneBG;
    //star 1 2dSprites
    public GameObject progBarOneStar;
    public GameObject progBarTwoStar;
    public GameObject progBarThreeStar;
    //UIprogressbar scripts - these would be in the progbar gameobject prefabs.
    public UIProgressBar threeStarProgressBarUIScript;
    public UIProgressBar twoStarProgressBarUIScript;
    public UIProgressBar oneStarProgressBarUIScript;
    public float updateSpeed = 1;
    //time for the difference in position for where the bar is and where it is trying to go.
    public float updateTime = 1;

    UIWidget progBarOneFGWidget;
    UIWidget progBarOneBGWidget;
    UIWidget progBarTwoFGWidget;
    UIWidget progBarTwoBGWidget;
    //script references to star animations.
    UI2DSprite star1sprite;
    UI2DSprite star2sprite;
    UI2DSprite star3sprite;
    //make sure for the second and third progress bars that they are only set once!
    bool progBar2Initialized;
    bool progBar3Initialized;
    //get a reference for the objectivemanager 
    private ObjectiveManager objectiveManagerScript;
    //the progress amounts reference to the amount of score needed to complete the star objectives.
    private int oneStarScoreReqd;
    private int twoStarScoreReqd;
    private int threeStarScoreReqd;
    //the numbers to add to the progress bar.
    private float newValueProg1;
    private float newValueProg2;
    private float newValueProg3;
    //the ratio's for the scaling of the second progress bar and 
    private float oneToThreeStarRatio;
    private float twoToThreeStarRatio;


    // Use this for initialization
    void Start()
    {
        //assign the UI2d rendere reference from the star panel prefab to this object so that we can change the color of the
        //UI2d renderer when we meet the score reqs.
        star1sprite = progBarOneStar.GetComponent<UI2DSprite>();
        star2sprite = progBarTwoStar.GetComponent<UI2DSprite>();
        star3sprite = progBarThreeStar.GetComponent<UI2DSprite>();
        //make these star icons non-complete colored before anything else happens in the scene.
        star1sprite.color = starNotCompleteColor;
        star2sprite.color = starNotCompleteColor;
        star3sprite.color = starNotCompleteColor;
        //find reference to the objective manager.
        objectiveManagerScript = Utils.gameManager.objectiveManagerScript;
        //reference the score required to obtain stars in an individual level.
        oneStarScoreReqd = objectiveManagerScript.theObjectiveList.oneStarScoreReqd;
        twoStarScoreReqd = objectiveManagerScript.theObjectiveList.twoStarScoreReqd;
        threeStarScoreReqd = objectiveManagerScript.theObjectiveList.threeStarScoreReqd;
        //calculate these ratios to scale the progress bars appropriately so that the player only has to gain half or a third of
        //the points in the corresponding multiscore based on level to fill up the progress bar.
        oneToThreeStarRatio = ((float)oneStarScoreReqd) / ((float)threeStarScoreReqd);
        twoToThreeStarRatio = ((float)twoStarScoreReqd) / ((float)threeStarScoreReqd);
        progBarOneFGWidget = oneStarProgressBarUIScript.foregroundWidget;
        // Shrinking the one-star bar to its share of the three-star score makes a full one-star
        // bar line up with the same point on the full-length bar.
        progBarOneFGWidget.transform.localScale = new Vector3(oneToThreeStarRatio, 1, 1);

        progBarOneBGWidget = oneStarProgressBarUIScript.backgroundWidget;
        progBarOneBGWidget.transform.localScale = new Vector3(oneToThreeStarRatio, 1, 1);

        progBarTwoFGWidget = twoStarProgressBarUIScript.foregroundWidget;
        progBarTwoFGWidget.transform.localScale = new Vector3(twoToThreeStarRatio, 1, 1);

        progBarTwoBGWidget = twoStarProgressBarUIScript.backgroundWidget;
        progBarTwoBGWidget.transform.localScale = new Vector3(twoToThreeStarRatio, 1, 1);

        // All three bars start empty, and Update only drives the one-star bar until it reaches
        // exactly 1.
        threeStarProgressBarUIScript.value = 0;
        twoStarProgressBarUIScript.value = 0;
        oneStarProgressBarUIScript.value = 0;

    }

    // Update is called once per frame
    void Update()
    {
        //assigns the new Values to which to set the progress bars based on the player's score and the corresponding ratio of 
        //progress bar to the required score.
        //utilized a conditional operator instead of three if/then statements
        newValueProg1 = (Utils.gameManager.score / (float)oneStarScoreReqd) >= 1 ? 1 : Utils.gameManager.score / (float)oneStarScoreReqd;
        newValueProg2 = (Utils.gameManager.score / (float)twoStarScoreReqd) >= 1 ? 1 : Utils.gameManager.score / (float)twoStarScoreReqd;
        newValueProg3 = (Utils.gameManager.score / (float)threeStarScoreReqd) >= 1 ? 1 : Utils.gameManager.score / (float)threeStarScoreReqd;
        //if the first progress meter has not hit its max progress bar value then tween the progress meter to the new value long with 
        //a celebratory pop in the progress bar object to let the player know they have completed an objective.
        if (oneStarProgressBarUIScript.value < 1)
        {
            SmoothProgChanges(oneStarProgressBarUIScript, newValueProg1);
        }
        else
        {
            star1sprite.color = starCompleteColor;
            //if the second progress bar is not maxed in progress value pop out its sprites just yet.
            if (twoStarProgressBarUIScript.value < 1)
            {
                // This runs once, so the two-star bar starts where the full one-star bar ends.
                // Example: 0.25 / 0.5 = 0.5 of the two-star bar.
                if (!progBar2Initialized)
                {
                    twoStarProgressBarUIScript.value = oneToThreeStarRatio / twoToThreeStarRatio;
                    progBar2Initialized = true;
                }
                SmoothProgChanges(twoStarProgressBarUIScript, newValueProg2);
            }
            else
            {
                //if the one star and two star progress bar have been maxed in val pop out star2 sprite but not the third just yet.
                star2sprite.color = starCompleteColor;
                if (!progBar3Initialized)
                {
                    // The three-star bar is full length, so it starts at the two-star share, e.g.
                    // 0.5, rather than at 0.
                    threeStarProgressBarUIScript.value = twoToThreeStarRatio;
                    progBar3Initialized = true;
                }
                SmoothProgChanges(threeStarProgressBarUIScript, newValueProg3);
            }
        }
        //if pretty much all progress bar starsare maxed let point out the third star as well.
        if (threeStarProgressBarUIScript.value >= 1)
        {
            star3sprite.color = starCompleteColor;
        }
    }

    //the smooth progress change method is called for all UIProgress bars to smooth the changes the npc makes in progresss bar.
    void SmoothProgChanges(UIProgressBar scriptToChange, float newValue)
    {
        // Lerp with a deltaTime factor only approaches the target, so within 0.01 the value snaps.
        // Without the snap, a bar would never reach 1 and the next bar would never start.
        if (Mathf.Abs(scriptToChange.value - newValue) <= .01)
        {
            scriptToChange.value = newValue;
        }
        else
        {
            // A larger updateTime moves the bar a larger fraction of the gap each frame.
            // updateSpeed is not read here.
            scriptToChange.value = Mathf.Lerp(scriptToChange.value, newValue, Time.deltaTime * updateTime);
        }
    }
}
