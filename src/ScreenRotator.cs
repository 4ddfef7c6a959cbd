using UnityEngine;

/// <summary>
/// Update has an empty body, so this component does nothing each frame.
/// </summary>
public class ScreenRotator : MonoBehaviour
{
	// Update is called once per frame
	void Update ()
    {
	    
	}
}
