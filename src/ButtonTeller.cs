/*
 * Relays a press to another object by calling the configured method name on that object.
 */
using UnityEngine;

public class ButtonTeller : MonoBehaviour 
{
    public GameObject menuToTell;
    public string functionName;

    private bool isLocked;

    public ButtonTeller () 
    {

    }
    public void Awake()
    {
    }
    public void OnEnable()
    {
        isLocked = true;
    }
    public void OnPress()
    {
        if(this.gameObject.activeSelf)
        {
            // DontRequireReceiver stops an error when menuToTell has no method named functionName,
            // and the activeSelf check above means nothing is sent while this object is
            // deactivated.
            menuToTell.SendMessage(functionName, SendMessageOptions.DontRequireReceiver);
        }
    }

    public void doLock()
    {
        isLocked = true;
    }

    void removeLock()
    {
        isLocked = false;
    }








}
