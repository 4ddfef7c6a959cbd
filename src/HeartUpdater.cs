/*
 * Counts down to the next heart one whole second at a time and shows the heart count and a
 * minutes:seconds timer on two labels. Awake restores the saved countdown from HeartManager, and
 * Update ticks it only while hearts are not full. When the countdown reaches zero, AddHeart
 * increments the shared count and restarts it. OnDestroy saves the remaining seconds so the
 * countdown resumes on the next load.
 */
using UnityEngine;

public class HeartUpdater : MonoBehaviour
{
	public UILabel NumberOfHearts;
	public UILabel HeartRegenerationTimer;
	public string FullHeartsMessage;
	
	private float _timeElapsed = 0.0f;
	/// <summary>
	/// Awake replaces this with the saved countdown before the first Update runs.
	/// </summary>
	private float _timeToNextHeart = HeartManager.Instance.SecondsToRefillHeart;
	
	private void Start()
	{
		UpdateHeartInfoText();
	}
	
	private void Update()
	{
		_timeElapsed += Time.deltaTime;
		
		// A tick fires once a whole second has accumulated; only one second is removed per frame.
		if((int)_timeElapsed >= 1)
		{
			_timeElapsed--;
			
			if(!HeartManager.Instance.IsHeartsFull)
			{
				_timeToNextHeart--;
				
				if(_timeToNextHeart <= 0.0f)
					AddHeart();
				
				UpdateHeartInfoText();
			}
			else
				_timeToNextHeart = HeartManager.Instance.SecondsToRefillHeart;
		}
	}
	
	private void UpdateHeartInfoText()
	{
		// Whole seconds only; for example, 90 seconds gives Minutes 1 and Seconds 30, shown as
		// 1:30.
		System.TimeSpan TimeToNextHeart = new System.TimeSpan(0, 0, (int)_timeToNextHeart);
		
		if(HeartManager.Instance.IsHeartsFull)
			HeartRegenerationTimer.text = FullHeartsMessage;
		else
			HeartRegenerationTimer.text = string.Format("{0}:{1:D2}", TimeToNextHeart.Minutes, TimeToNextHeart.Seconds);
		
		NumberOfHearts.text = string.Format("{0}", HeartManager.Instance.NumberOfHearts);
	}
	
	private void AddHeart()
	{
		HeartManager.Instance.IncrementHeart();
		
		_timeToNextHeart = HeartManager.Instance.SecondsToRefillHeart;
	}
	
	private void OnDestroy()
	{
		// Saved as whole seconds, so any fractional part is dropped.
		HeartManager.Instance.SaveHeartInfo((int)_timeToNextHeart);
	}
	
	private void Awake()
	{
		_timeToNextHeart = HeartManager.Instance.LoadHeartInfo();
	}
	
	public void TEST_LoseHeart()
	{
		HeartManager.Instance.DecrementHeart();
	}
}
