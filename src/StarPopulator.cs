using UnityEngine;
[RequireComponent(typeof(UI2DSprite))]
public class StarPopulator : MonoBehaviour
{
    //star complete and not complete colorsa
    public Color starCompleteColor;
    public Color starNotCompleteColor;
    //reference for star objects
    public GameObject star1;
    public GameObject star2;
    public GameObject star3;
    //reference for star objects sprite components.
    private UI2DSprite star1SpriteScript;
    private UI2DSprite star2SpriteScript;
    private UI2DSprite star3SpriteScript;
    private GameManager gameManagerScript;
    //references to counters the numbers that define how many stars one has acheieved
    private int oneStarScore;
    private int twoStarScore;
    private int threeStarScore;
    private int playersScore;
    private bool reqScoresSet;

    // Use this for initialization
    void Start()
    {
        //find the game manager.
        gameManagerScript = GameObject.Find("GameManagerPanel").GetComponent<GameManager>();
        //reference 2dSprite script attached to star panel prefab star1,2,3.
        star1SpriteScript = star1.GetComponent<UI2DSprite>();
        star2SpriteScript = star2.GetComponent<UI2DSprite>();
        star3SpriteScript = star3.GetComponent<UI2DSprite>();
    }

    // Update is called once per frame
    void Update()
    {
        //stops updating the gui 
        if (!gameManagerScript.HasPlayerWon && gameManagerScript.IsGameOver)
        {
            gameObject.SetActive(false);
            return;
        }

        //grab the score requirements to gon the stars.
        if (gameManagerScript.objectiveManagerScript.inGameObjectiveList != null && !reqScoresSet)
        {
            oneStarScore = gameManagerScript.objectiveManagerScript.inGameObjectiveList.oneStarScoreReqd;
            twoStarScore = gameManagerScript.objectiveManagerScript.inGameObjectiveList.twoStarScoreReqd;
            threeStarScore = gameManagerScript.objectiveManagerScript.inGameObjectiveList.threeStarScoreReqd;
            reqScoresSet = true;
        }
        if (gameObject.activeSelf)
        {
            //find the players score 
            playersScore = (int)gameManagerScript.score;
            //put if then statements that check if the player score has obtained a star if not then the star sprite is made transparent
            //else the star is made white and given a "glow".

            if (playersScore >= oneStarScore)
            {
                star1SpriteScript.color = starCompleteColor;
                // MarkAsChanged makes NGUI redraw the widget with the new color.
                star1SpriteScript.MarkAsChanged();
            }
            else
            {
                star1SpriteScript.color = starNotCompleteColor;
                star1SpriteScript.MarkAsChanged();
            }

            if (playersScore >= twoStarScore)
            {
                star2SpriteScript.color = starCompleteColor;
                star2SpriteScript.MarkAsChanged();
            }
            else
            {
                star2SpriteScript.color = starNotCompleteColor;
                star2SpriteScript.MarkAsChanged();
            }

            if (playersScore >= threeStarScore)
            {
                star3SpriteScript.color = starCompleteColor;
                star3SpriteScript.MarkAsChanged();
            }
            else
            {
                star3SpriteScript.color = starNotCompleteColor;
                star3SpriteScript.MarkAsChanged();
            }

        }
    }



}
