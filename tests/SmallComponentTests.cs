using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>J26: each small component does what it is written to do when the engine stand-in runs it.</summary>
public class SmallComponentTests
{
	/// <summary>Records the messages ButtonTeller and UIEventTriggerTimer send.</summary>
	class Receiver : MonoBehaviour
	{
		/// <summary>
		/// Each message is recorded in the order it arrives, Ping as its name and SetFlag as its
		/// bool argument, so the assertions check order and value at once.
		/// </summary>
		public List<object> calls = new List<object>();
		void Ping() { calls.Add("Ping"); }
		void SetFlag(bool value) { calls.Add(value); }
	}

	/// <summary>
	/// xUnit builds a new instance for each test, so every test gets a new player and a reset
	/// engine.
	/// </summary>
	public SmallComponentTests()
	{
		TestGame.NewPlayer();
		EngineHost.Reset();
	}

	/// <summary>
	/// The object is deactivated before the component is added, so the caller can set fields before
	/// activation runs the component's start-up.
	/// </summary>
	static T Inactive<T>(string name, out GameObject go) where T : Component
	{
		go = new GameObject(name);
		go.SetActive(false);
		return go.AddComponent<T>();
	}

	[Fact]
	public void ButtonTeller_PassesPressOnWhileActive()
	{
		Receiver menu = new GameObject("Menu").AddComponent<Receiver>();
		GameObject button = new GameObject("Button");
		ButtonTeller teller = button.AddComponent<ButtonTeller>();
		teller.menuToTell = menu.gameObject;
		teller.functionName = "Ping";

		// The press arrives while the button is active and is forwarded. The direct call after
		// deactivation must forward nothing, so exactly one Ping is recorded.
		button.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
		button.SetActive(false);
		teller.OnPress();

		Assert.Equal(new object[] { "Ping" }, menu.calls);
	}

	[Fact]
	public void UIEventTriggerTimer_SendsItsMessageAfterTheWaitOnEachEnable()
	{
		UIEventTriggerTimer timer = Inactive<UIEventTriggerTimer>("Popup", out GameObject go);
		Receiver receiver = go.AddComponent<Receiver>();
		timer.waitSeconds = 2;
		timer.methodName = "SetFlag";
		timer.boolValue = true;

		go.SetActive(true);
		// With a 2-second wait, nothing is sent by 1.5 s and one SetFlag(true) has arrived by 2.5
		// s.
		EngineHost.RunFor(1.5f);
		Assert.Empty(receiver.calls);
		EngineHost.RunFor(1f);
		Assert.Equal(new object[] { true }, receiver.calls);

		go.SetActive(false);
		// Re-enabling starts a new wait, which sends the second true.
		go.SetActive(true);
		EngineHost.RunFor(2.5f);
		Assert.Equal(new object[] { true, true }, receiver.calls);
	}

	[Fact]
	public void SetFramerate_SetsTheTargetFrameRateInAwake()
	{
		SetFramerate setter = Inactive<SetFramerate>("Framerate", out GameObject go);
		setter.Framerate = 30;
		go.SetActive(true);

		Assert.Equal(30, Application.targetFrameRate);
	}

	[Fact]
	public void CameraScrollTest_MovesUpToMaxThenDownToMin()
	{
		GameObject content = new GameObject("Content");
		RectTransform rect = content.AddComponent<RectTransform>();
		CameraScrollTest scroll = new GameObject("Scroller").AddComponent<CameraScrollTest>();
		scroll.objectToScroll = content;
		scroll.maxScrollPosition = 0.035f;
		scroll.minScrollPosition = 0.005f;

		List<float> ys = new List<float>();
		for (int i = 0; i < 10; i++)
		{
			EngineHost.RunFrame(0.1f);
			ys.Add(content.GetComponent<RectTransform>().anchoredPosition.y);
		}

		// Each 0.1 s frame moves the content by 0.01, a speed of 0.1 per second. The direction
		// flips only after the position passes a bound: 0.04 exceeds the max of 0.035 and turns it
		// down, and 0 falls below the min of 0.005 and turns it back up.
		float[] expected = { 0.01f, 0.02f, 0.03f, 0.04f, 0.03f, 0.02f, 0.01f, 0f, 0.01f, 0.02f };
		for (int i = 0; i < expected.Length; i++)
			Assert.Equal(expected[i], ys[i], 4);
	}

	[Fact]
	public void ButtonCustomization_PublishesItsColoursAtStart()
	{
		ButtonCustomization custom = new GameObject("Stars").AddComponent<ButtonCustomization>();
		custom.starEmptyColor = new Color(0.1f, 0.2f, 0.3f, 1f);
		custom.starFilledColor = new Color(1f, 0.8f, 0f, 1f);
		// One frame runs Start, which copies the instance colours into the static fields.
		EngineHost.RunFrame(0.1f);

		Assert.Equal(custom.starEmptyColor, ButtonCustomization.emptyStarColor);
		Assert.Equal(custom.starFilledColor, ButtonCustomization.filledStarColor);
	}

	[Fact]
	public void EatingAnim_OpensToTheLastFrameAndClosesBackToTheClosedMouth()
	{
		GameObject mixie = new GameObject("Mixie");
		SpriteRenderer sr = mixie.AddComponent<SpriteRenderer>();
		EatingAnim eating = mixie.AddComponent<EatingAnim>();
		Sprite[] frames = { new Sprite { name = "f0" }, new Sprite { name = "f1" }, new Sprite { name = "f2" } };
		eating.eatingSprites = frames;
		EngineHost.RunFrame(0.1f);

		// With three frames, three open steps must end on the last frame and three close steps on
		// the first.
		for (int i = 0; i < 3; i++)
			eating.AdvanceOpenMouthAnim();
		Assert.Same(frames[2], sr.sprite);
		for (int i = 0; i < 3; i++)
			eating.AdvanceCloseMouthAnim();
		Assert.Same(frames[0], sr.sprite);
	}

	[Fact]
	public void ToggleTween_AlternatesGroupsAndSkipsPlayingTweens()
	{
		ToggleTween toggle = Inactive<ToggleTween>("Popup", out GameObject root);
		toggle.ForwardTweenGroup = 1;
		toggle.ReverseTweenGroup = 2;
		TweenScale forward = AddTween(root, 1);
		TweenScale reverse = AddTween(root, 2);

		toggle.Toggle();
		Assert.True(root.activeSelf);
		Assert.True(forward.IsPlaying);
		Assert.False(reverse.IsPlaying);
		// This forward call at 0.6 s comes while the forward tween still plays. With no tween
		// running at 1.1 s, the call must have been skipped rather than restarting the tween.
		EngineHost.RunFor(0.6f);
		toggle.PlayFowardTweenGroup();
		EngineHost.RunFor(0.5f);
		Assert.False(toggle.IsTweening());

		toggle.PlayFowardTweenGroup();
		EngineHost.RunFor(1.1f);
		// Once the forward group has finished, Toggle plays the reverse group instead.
		toggle.Toggle();
		Assert.True(reverse.IsPlaying);
		Assert.False(forward.IsPlaying);
	}

	static TweenScale AddTween(GameObject root, int group)
	{
		GameObject child = new GameObject("Tween" + group);
		child.transform.SetParent(root.transform, false);
		TweenScale tween = child.AddComponent<TweenScale>();
		tween.tweenGroup = group;
		// The tween is disabled so it does not play until ToggleTween starts its group.
		tween.enabled = false;
		return tween;
	}

	[Fact]
	public void LandingScreenMixieSpriteFormatter_CopiesTheChildSprite()
	{
		GameObject slot = new GameObject("Slot");
		slot.AddComponent<LandingScreenMixieSpriteFormatter>();
		GameObject child = new GameObject("Mixie");
		child.transform.SetParent(slot.transform, false);
		SpriteRenderer sr = child.AddComponent<SpriteRenderer>();
		sr.sprite = new Sprite { name = "idle" };
		UI2DSprite ui = child.AddComponent<UI2DSprite>();

		// One frame hides the SpriteRenderer and copies its sprite to the UI2DSprite. The next
		// frame picks up a changed sprite, so the copying repeats each frame.
		EngineHost.RunFrame(0.1f);
		Assert.False(sr.enabled);
		Assert.Same(sr.sprite, ui.sprite2D);

		sr.sprite = new Sprite { name = "blink" };
		EngineHost.RunFrame(0.1f);
		Assert.Same(sr.sprite, ui.sprite2D);
	}

	[Fact]
	public void RandomBlinker_BlinksOrLicksThroughItsAnimator()
	{
		Animator regular = Blinker(GameManager.MixiePieces.Hungry);
		Animator reptilly = Blinker(GameManager.MixiePieces.Reptilly);

		// With the wait fixed at 1 s and the duration at 0.5 s, each mixie has one trigger by 1.25
		// s: doBlink for the regular one and one of the two licks, chosen at random, for Reptilly.
		// By 1.75 s the regular one adds unBlink while Reptilly adds nothing.
		EngineHost.RunFor(1.25f);
		Assert.Equal(new[] { "doBlink" }, regular.triggers);
		Assert.Single(reptilly.triggers);
		Assert.Contains(reptilly.triggers[0], new[] { "doLeftLick", "doRightLick" });
		EngineHost.RunFor(0.5f);
		Assert.Equal(new[] { "doBlink", "unBlink" }, regular.triggers);
		Assert.Single(reptilly.triggers);
	}

	static Animator Blinker(GameManager.MixiePieces type)
	{
		GameObject go = new GameObject(type.ToString());
		go.SetActive(false);
		go.AddComponent<SpriteRenderer>();
		Animator animator = go.AddComponent<Animator>();
		RandomBlinker blinker = go.AddComponent<RandomBlinker>();
		blinker.mixieType = type;
		// Equal minimum and maximum values fix the random wait and duration, and activating the
		// object after setting them starts the blinker with these values.
		blinker.minWaitForBlink = blinker.maxWaitForBlink = 1f;
		blinker.minDuration = blinker.maxDuration = 0.5f;
		go.SetActive(true);
		return animator;
	}
}
