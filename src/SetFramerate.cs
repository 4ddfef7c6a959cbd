using UnityEngine;

public class SetFramerate : MonoBehaviour
{
    //sets the frame rate.
    public int Framerate = 60;

    /// <summary>
    /// This is set in Awake so the frame rate cap applies before any Start.
    /// </summary>
    void Awake()
    {
        Application.targetFrameRate = Framerate;
    }
}
