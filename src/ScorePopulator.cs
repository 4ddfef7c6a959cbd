using UnityEngine;
[RequireComponent(typeof(UILabel))]
public class ScorePopulator : MonoBehaviour
{

    private GameManager gameManagerScript; // reference to the game manager script
    private UILabel highScoreLabel; //the high score label to populate

    // Use this for initialization
    void Start()
    {
        //find reference to the label and game manager
        highScoreLabel = GetComponent<UILabel>();
        // This depends on an object named exactly GameManagerPanel with a GameManager component
        // existing when Start runs.
        gameManagerScript = GameObject.Find("GameManagerPanel").GetComponent<GameManager>();
    }

    // Update is called once per frame
    void Update()
    {
        //turn the old highscore into a string that can be utilized by the ui system to popualte the UI with the high score.
        if (gameObject.activeSelf)
        {
            highScoreLabel.text = gameManagerScript.score.ToString();
        }
    }
}
