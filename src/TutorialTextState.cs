using UnityEngine;

public class TutorialTextState : MonoBehaviour
{
    //used during powerup tutorial
    public bool activated = false;
}
