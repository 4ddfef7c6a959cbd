/*
 * Keeps a lazily created, shared heart counter, capped at 5, that refills a heart every 120
 * seconds and counts time spent away. SaveHeartInfo writes the count, the seconds left on the
 * refill timer and the current time through ES2. LoadHeartInfo reads them back, adds the hearts
 * earned since then and returns the new seconds left. PlayerLosesHeart runs load, decrement and
 * save in that order.
 */
using System;
using System.Globalization;
using UnityEngine;

public class HeartManager {

	static HeartManager instance;
	static public HeartManager Instance{
		get{				
			if(instance == null){
				instance = new HeartManager();
				instance.Init();
			}

			return instance;
		}
	}

	void Init(){
		// Runs ES2's setup once, as the shared instance is created.
		new ES2Init().Awake();
	}

	private int _numberOfHearts;
	public int NumberOfHearts{ 
		get{
			return _numberOfHearts;
		} 
		private set{
			_numberOfHearts = value;
		}
	}

	private int _maxNumberOfHearts = 5;
	public int MaxNumberOfHearts{
		get{
			return _maxNumberOfHearts;
		}
	}

	public bool IsHeartsFull{
		get{
			return _maxNumberOfHearts == _numberOfHearts;
		}
	}

	private int _secondsTotalToRefillHeart = 120;

	public int SecondsToRefillHeart{
		get{
			return _secondsTotalToRefillHeart;
		}
	}


	string _heartInfoHeartNumKey = "HEART_INFO_HEART_NUM";
	string _heartInfoSecondsKey = "HEART_INFO_HEART_SECONDS_LEFT";
	string _heartInfoTimeKey = "HEART_INFO_HEART_TIME";

	ES2Settings _settings = new ES2Settings (ES2Settings.SaveLocation.File);

	public void DecrementHeart(){
		if (NumberOfHearts > 0) {
			NumberOfHearts--;
		}
	}

	public void IncrementHeart(){
		if (NumberOfHearts < _maxNumberOfHearts) {
			NumberOfHearts++;
		}
	}


	public void PlayerLosesHeart(){
		// Loading first adds the hearts earned while away and yields the timer value that the save
		// carries over.
		int currHeartTimer = LoadHeartInfo();

		if (NumberOfHearts > 0) {
			NumberOfHearts--;
		}

		SaveHeartInfo(currHeartTimer);
		}

	public void SaveHeartInfo(int secondsLeftToNextHeart){

		ES2.Save (NumberOfHearts, _heartInfoHeartNumKey, _settings);
		ES2.Save (secondsLeftToNextHeart, _heartInfoSecondsKey, _settings);
		// Stored as round-trip text, so LoadHeartInfo reads it whatever the device's culture.
		ES2.Save (DateTime.Now.ToString("o", CultureInfo.InvariantCulture), _heartInfoTimeKey, _settings);


	}

	/// <summary>
	/// Loads the heart info. Populates _numberOfHearts to the accurate number having come back from the game and returns the accurate amount of seconds until the next heart fills based of the save info.
	/// </summary>
	/// <returns>The heart info.</returns>
	public int LoadHeartInfo(){
		DateTime oldTime = DateTime.MinValue;
		int secondsToNextHeart = -1;
		int currentModSeconds = -1;

		bool heartsFull = false;

		try{
		if (ES2.Exists (_heartInfoHeartNumKey, _settings)) {
				NumberOfHearts = ES2.Load<int>(_heartInfoHeartNumKey,_settings);

		}else{
			// With no saved count, hearts are set to the maximum and a full interval is returned.
			heartsFull = true;
		}

		if(ES2.Exists(_heartInfoSecondsKey,_settings)){
				secondsToNextHeart = ES2.Load<int>(_heartInfoSecondsKey,_settings);
		}


		
		if(ES2.Exists(_heartInfoTimeKey,_settings)){
					oldTime = DateTime.Parse( ES2.Load<string>(_heartInfoTimeKey,_settings), CultureInfo.InvariantCulture);

		   }

		}catch(Exception e){
			Debug.Log (string.Format ("Exception Loading Heart Info! {0}",e.ToString ()) );
			// Without a readable time, no time away is counted.
			oldTime = DateTime.Now;
		}

		if (!heartsFull) {
			TimeSpan diff = DateTime.Now - oldTime;
			int diffInSeconds = (int)diff.TotalSeconds;

			int numMissedHearts = 0;

			// Example: 30 seconds were left and 300 passed, so the excess is 270. That gives one
			// heart for the pending timer plus 270 / 120 = 2 more, and the seconds left come out
			// as 120 - 270 % 120 = 90. An excess of -20 (only 10 seconds passed) adds no hearts
			// and leaves 20.
			if (diffInSeconds - secondsToNextHeart >= 0) {
				numMissedHearts++;
			}

			numMissedHearts += System.Math.Max (0, (diffInSeconds-secondsToNextHeart) / _secondsTotalToRefillHeart);

			NumberOfHearts = Mathf.Clamp (NumberOfHearts + numMissedHearts, 0, this._maxNumberOfHearts);

			// The double modulo keeps the remainder non-negative, since C# % keeps the sign of the
			// dividend; an exact multiple of 120 gives a full 120.
			currentModSeconds = _secondsTotalToRefillHeart - ((diffInSeconds - secondsToNextHeart) % _secondsTotalToRefillHeart + _secondsTotalToRefillHeart) % _secondsTotalToRefillHeart;
		

		} else {
			NumberOfHearts = MaxNumberOfHearts;
			currentModSeconds = _secondsTotalToRefillHeart;
		}


		return currentModSeconds;
	}

}
