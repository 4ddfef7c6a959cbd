/*
 * Drives the landing scene's store, ad, share and rate buttons and checks the printed log,
 * SaveManager's flags and which objects are active. A purchase completes only through
 * MarkPurchasedForTest, and taps on buy buttons without it end in BuyIAPFailed. Restarts keep the
 * saved data, so the tests can check what the next start locks or unlocks.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The store, ads, share and rate jobs J5, J6, J10 and J11 through the Landing scene.</summary>
public class StoreTests
{
	static SaveManager Save { get { return SaveManager.Instance; } }

	[Fact]
	public void J5_TheStartLocksUnpaidProductsAndAPurchaseEndsUnsuccessful()
	{
		TestGame.Start();
		// The flag is set without a purchase, so the next start is expected to lock the product
		// again and clear the flag.
		Save.Enable5x5Grid();
		string start = TestGame.Capture(() => TestGame.Restart());
		Assert.Contains("5x5 Grid Locked!", start);
		Assert.Contains("Remove Ads Grid Locked!", start);
		Assert.False(Save.Is5x5GridEnabled());
		Assert.False(Save.IsRemoveAdsEnabled());
		Assert.False(LandingTests.Active("RestorePurchasesButton"));

		string log = TestGame.Run("tap:RemoveAdsButton");
		Assert.Contains("action=ClickOnRemoveAds", log);
		Assert.Contains("action=BuyIAPFailed, label=remove_ads", log);
		Assert.True(LandingTests.Active("RemoveAdsButton"));
		Assert.False(Save.IsRemoveAdsEnabled());

		log = TestGame.Run("tap:Grid5x5Button", "tap:PlayButton", "tap:BuyGrid5x5Button");
		Assert.Contains("action=ClickOnBuyGrid5x5", log);
		Assert.Contains("action=BuyIAPFailed, label=grid_5x5", log);
		Assert.True(LandingTests.Active("Grid5x5Popup"));
		Assert.False(Save.Is5x5GridEnabled());
	}

	[Fact]
	public void J5_ACompletedPurchaseUnlocksItsProductAlsoOnTheNextStart()
	{
		TestGame.Start();
		TestGame.Run("tap:Grid5x5Button", "tap:PlayButton");
		// Marking the purchase logs the buy event and the transaction, unlocks the grid and closes
		// its popup.
		string log = TestGame.Capture(() => AndroidInAppPurchaseManager.instance.MarkPurchasedForTest("grid_5x5"));
		Assert.Contains("action=BuyIAP, label=grid_5x5", log);
		Assert.Contains("SendTransactionHit: id=grid_5x5", log);
		Assert.True(Save.Is5x5GridEnabled());
		Assert.False(LandingTests.Active("Grid5x5Popup"));
		AndroidInAppPurchaseManager.instance.MarkPurchasedForTest("remove_ads");
		Assert.True(Save.IsRemoveAdsEnabled());
		Assert.False(LandingTests.Active("RemoveAdsButton"));

		string start = TestGame.Capture(() => TestGame.Restart());
		Assert.Contains("5x5 Grid Unlocked!", start);
		Assert.Contains("Remove Ads Unlocked!", start);
		Assert.False(LandingTests.Active("RemoveAdsButton"));
		TestGame.Run("tap:PlayButton");
		// With the grid bought, Play leaves the landing scene.
		Assert.NotEqual("Landing", Application.loadedLevelName);
	}

	[Fact]
	public void J6_NoRewardVideoAndMoreGamesGoesToTheAdNetwork()
	{
		TestGame.Start();
		Assert.False(LandingTests.Get<UIButton>("ShowVideoButton").isEnabled);
		Assert.Contains("Chartboost.showMoreApps: location=Default", TestGame.Run("tap:MoreGamesButton"));
	}

	[Fact]
	public void J10_EachShareButtonHandsAScreenSizedScreenshotToItsAppAfterTheFrame()
	{
		TestGame.Start();
		Screen.width = 720;
		Screen.height = 1280;
		MixieGardenShareManager share = LandingTests.Get<MixieGardenShareManager>("MixieGardenShareManager");
		// ShareScreenshot prints no share intent at once. The screenshot is handed on only after
		// the next frame.
		Assert.DoesNotContain("StartShareIntent", TestGame.Capture(share.ShareScreenshot));
		string log = TestGame.Capture(() => EngineHost.RunFrame(0.1f)) + TestGame.Run("tap:ShareFacebookButton", "tap:ShareTwitterButton");
		// Keeps only the AndroidSocialGate lines and cuts each one from text= onwards, so the
		// check covers the text, the texture size and the app filter.
		string[] shares = log.Split('\n').Where(l => l.StartsWith("AndroidSocialGate")).Select(l => l.Substring(l.IndexOf("text="))).ToArray();
		Assert.Equal(new[]
		{
			"text=Look at my Mixie Garden in NA2048!, texture=720x1280, filter=",
			"text=Look at my Mixie Garden in NA2048!, texture=720x1280, filter=facebook.katana",
			"text=My #NA2048 Mixie Garden!, texture=720x1280, filter=twi",
		}, shares.Select(s => s.TrimEnd('\r')));
	}

	/// <summary>
	/// Adds the given number of games, restarts, and reports whether the rate dialog is open.
	/// </summary>
	static bool DialogAtStart(int moreGames)
	{
		for (int i = 0; i < moreGames; i++)
			Save.IncrementNumberOfGamesPlayed();
		TestGame.Restart();
		return AndroidRateUsPopUp.Current != null;
	}

	[Fact]
	public void J11_RateDialogOpensEveryFifthGameWhileTheReminderIsOn()
	{
		TestGame.Start();
		Assert.Null(AndroidRateUsPopUp.Current);
		// With 4 games there is no dialog, and the 5th opens it. Answering remind keeps the
		// reminder on, so game 10 opens it again. Answering declined turns it off, so game 15 does
		// not.
		Assert.False(DialogAtStart(4));
		Assert.True(DialogAtStart(1));
		TestGame.Run("answer:remind");
		Assert.True(Save.IsAppRateReminderEnabled());
		Assert.True(DialogAtStart(5));
		TestGame.Run("answer:declined");
		Assert.False(Save.IsAppRateReminderEnabled());
		Assert.False(DialogAtStart(5));

		// The rate button opens the store page and closes the dialog.
		string log = TestGame.Run("tap:RateAppButton", "answer:rated");
		Assert.Contains("AndroidNativeUtility.OpenAppRatingPage: market://details?id=com.nordabex.na2048", log);
		Assert.Null(AndroidRateUsPopUp.Current);
	}
}
