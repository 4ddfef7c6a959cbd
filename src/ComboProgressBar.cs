/*
 * Eases a progress bar toward newValue each frame, and resets both to zero on demand.
 */
using UnityEngine;

public class ComboProgressBar : MonoBehaviour {

	public UIProgressBar comboProgressBarScript;
	[HideInInspector]
	public float newValue;
	
	public float updateTime = 1;
	
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// Within 0.01 it snaps exactly; otherwise each frame closes a deltaTime*updateTime share
		// of the gap, about 1.6% at 60 fps with updateTime 1.
		if(Mathf.Abs(comboProgressBarScript.value - newValue) <= 0.01)
		{
			comboProgressBarScript.value = newValue;
		}else{
			comboProgressBarScript.value = Mathf.Lerp(comboProgressBarScript.value,newValue,Time.deltaTime * updateTime); 
		}
	}

	public void ResetValue(){
		comboProgressBarScript.value = 0;
		newValue = 0;
	}
}
