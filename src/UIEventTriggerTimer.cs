/*
 * Each time it is enabled, waits waitSeconds, then sends methodName with boolValue to this
 * object's components. If no component has the method, nothing happens and nothing is reported.
 */
using UnityEngine;

/// <summary>
/// Centralized event triggering functionality.
/// </summary>

[AddComponentMenu("NGUI/Interaction/Event Trigger Timer")]
public class UIEventTriggerTimer : MonoBehaviour
{
    public int waitSeconds = 0;
    public string methodName;
    public bool boolValue = false;
    
    void OnEnable()
    {
        StartTimer();
    }

    void StartTimer()
    {
        StartCoroutine(CallMethodAfterWait());
    }
    
    System.Collections.IEnumerator CallMethodAfterWait() 
    {
        yield return new WaitForSeconds(waitSeconds);
        gameObject.SendMessage(methodName, boolValue, SendMessageOptions.DontRequireReceiver);
    }
}
