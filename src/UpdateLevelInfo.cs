using UnityEngine;

[System.Serializable]
public class UpdateLevelInfo : MonoBehaviour
{
    //game object references of components of the level page window.
    public GameObject star1;
    public GameObject star2;
    public GameObject star3;
    public GameObject highScoreTitle;
    public GameObject highScoreLabel;
    public GameObject levelTitleLabel;
    //the play button is referenced to grab the level info.
    public GameObject playButton;
    //game object colors whether star is obtained or not
    public Color starCompleteColor;
    public Color starNotCompleteColor;
    //ui label to populate for the high score for that level.
    private UILabel highScoreUILabel;
    //ui label to populate for the name of level (updates with language too).
    private UILabel levelTitleUILabel;
    //var used to check the we are updating the player's upon selecting a new high score.
    private LevelInfo referenceLevelInfo;
    //script for the button to find out what level the player levelpage got assigned.
    private LoadLevelScript levelLoadScript;
    //references to ui sprites to fade them for star info. 
    UI2DSprite star1sprite;
    UI2DSprite star2sprite;
    UI2DSprite star3sprite;
    // Use this for initialization
    void Awake()
    {
        //find the level labels
        highScoreUILabel = highScoreLabel.GetComponent<UILabel>();
        levelTitleUILabel = levelTitleLabel.GetComponent<UILabel>();
        //grab the ui sprites to turn on and off for the star objectives.
        star1sprite = star1.GetComponent<UI2DSprite>();
        star2sprite = star2.GetComponent<UI2DSprite>();
        star3sprite = star3.GetComponent<UI2DSprite>();
    }

    // Update is called once per frame
    void Update()
    {
        //find the scripts attached to buttons of the level selection screens.
        if (levelLoadScript == null)
        {
            levelLoadScript = playButton.GetComponent<LoadLevelScript>();
        }
        //populate the ui elements if the reference to the levelinfo is not null and is a new levelinfo .
        if (levelLoadScript.referenceLevelInfo != null && referenceLevelInfo != levelLoadScript.referenceLevelInfo)
        {
            referenceLevelInfo = levelLoadScript.referenceLevelInfo;
            //if the objects are populated then set the ui elements to the new values.
            highScoreUILabel.text = referenceLevelInfo.highScoreObtained.ToString();
            levelTitleUILabel.text = referenceLevelInfo.levelName.ToString();
            //if the star got obtained then pop it full color.
            star1sprite.color = referenceLevelInfo.star1obtained ? starCompleteColor : starNotCompleteColor;
            //updates the rendering so that the appearance of the star objectives is not delayed.
            star1sprite.MarkAsChanged();
            //mark 2 star as full color
            star2sprite.color = referenceLevelInfo.star2obtained ? starCompleteColor : starNotCompleteColor;
            star2sprite.MarkAsChanged();
            //mark 3 star as full color 
            star3sprite.color = referenceLevelInfo.star3obtained ? starCompleteColor : starNotCompleteColor;
            star3sprite.MarkAsChanged();
        }
    }
}
