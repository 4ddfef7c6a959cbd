using UnityEngine;

public class ToggleState : MonoBehaviour 
{
	public enum StatesToToggle
	{
		Music,
		Sound,
        ConserveBattery
	}

	public StatesToToggle stateType;

	public GameObject TargetGameObject;
    public bool invertState;

	private bool state;
	
	/// <summary>
	/// When the object becomes active, set the target gameobject to match the state saved
	/// in the save manager.
	/// </summary>
	private void OnEnable()
	{
		InitState();
	}
	
	/// <summary>
	/// Init the state by loading in saved states, or setting it to however the target gameobject's active state
	/// happens to be at this moment.
	/// </summary>
	private void InitState()
	{
        Debug.Log("ToggleState Enabling.");
		// Find a save state in the save manager
		bool? savedState = SaveManager.Instance.GetToggleState(stateType);
		if (savedState != null)
		{
			state = (bool)savedState;
		}
		else
		{
			state = GetGameObjectActiveState();
		}
		
		SetState();
	}
	
	private void SetState()
	{
		// Every change is saved and applied, and Music or Sound also makes the sound manager
		// re-check its flags.
		SaveManager.Instance.SetToggleState(stateType, state);
        SetGameObjectActiveState(state);
        switch (stateType) 
        {
            case StatesToToggle.Music:
                MonoBehaviourSingleton<SoundManager>.Instance.CheckIfSoundAndMusicIsEnabled();
                break;
            case StatesToToggle.Sound:
                MonoBehaviourSingleton<SoundManager>.Instance.CheckIfSoundAndMusicIsEnabled();
                break;
            case StatesToToggle.ConserveBattery:
                break;
            default:
                break;
        }
	}

    private bool GetGameObjectActiveState()
    {
        // With invertState, state true means the target is inactive, for example a "muted" icon.
        if (invertState)
        {
            return !TargetGameObject.activeSelf;
        }
        return TargetGameObject.activeSelf;
    }

    private void SetGameObjectActiveState(bool active)
    {
        if (invertState)
        {
            TargetGameObject.SetActive(!active);
        }
        else
        {
            TargetGameObject.SetActive(active);
        }
    }
	
	/// <summary>
	/// Toggles the state on/off.
	/// </summary>
	public void Toggle()
	{
		state = !state;
		SetState();
    }

    public void Enable()
    {
        state = true;
        SetState();
    }

    /// <summary>
    /// This method's name is shown as it stands. It sets the state to false.
    /// </summary>
    public void Disabe()
    {
        state = false;
        SetState();
    }
}
