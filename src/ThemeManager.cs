/*
 * Runs a landing screen of five swipeable pages, each built once for a light theme and once for a
 * dark theme. Awake maps the page fields into one dictionary per theme, loads the saved theme,
 * starts on the middle page and shows only that theme's pages. Each frame, Update reads the swipe
 * direction and calls NextPage or PreviousPage, which set the slide tweens of the outgoing and
 * incoming pages and play them. The toggle and set methods change the theme, save it and swap
 * which set of pages is active. Theme and page are static, so every instance shares them.
 */
using UnityEngine;
using System.Collections.Generic;

public class ThemeManager : MonoBehaviour 
{

	public enum Themes
	{
		Light,
		Dark
	}

	public enum Pages
	{
		Page0,
		Page1,
		Page2,
		Page3,
		Page4
	}

	public GameObject LightThemePage0;
	public GameObject LightThemePage1;
	public GameObject LightThemePage2;
	public GameObject LightThemePage3;
	public GameObject LightThemePage4;

	public GameObject DarkThemePage0;
	public GameObject DarkThemePage1;
	public GameObject DarkThemePage2;
	public GameObject DarkThemePage3;
	public GameObject DarkThemePage4;

	/// <summary>
	/// Group ids matched against each tween's tweenGroup: the reverse group slides a page out, and
	/// the forward group slides it in.
	/// </summary>
	public int ForwardTweenGroup;
	public int ReverseTweenGroup;

	[HideInInspector]
	public static Themes theme;

	[HideInInspector]
	public static Pages page;

	/// <summary>
	/// Filled once in Awake from the fields, so reassigning a field later does not change these
	/// lookups.
	/// </summary>
	private Dictionary<Pages , GameObject> lightThemePages;
	private Dictionary<Pages , GameObject> darkThemePages;

	// Use this for initialization
	void Awake () 
	{
		lightThemePages = new Dictionary<Pages, GameObject>();
		lightThemePages.Add( Pages.Page0 , LightThemePage0 );
		lightThemePages.Add( Pages.Page1 , LightThemePage1 );
		lightThemePages.Add( Pages.Page2 , LightThemePage2 );
		lightThemePages.Add( Pages.Page3 , LightThemePage3 );
		lightThemePages.Add( Pages.Page4 , LightThemePage4 );

		darkThemePages = new Dictionary<Pages, GameObject>();
		darkThemePages.Add( Pages.Page0 , DarkThemePage0 );
		darkThemePages.Add( Pages.Page1 , DarkThemePage1 );
		darkThemePages.Add( Pages.Page2 , DarkThemePage2 );
		darkThemePages.Add( Pages.Page3 , DarkThemePage3 );
		darkThemePages.Add( Pages.Page4 , DarkThemePage4 );

		// The saved theme is applied through SetTheme, which also briefly disables and re-enables
		// swipe input.
		theme = SaveManager.Instance.LoadTheme();
		// Page2 is the middle of five, so both swipe directions are open at start.
		page = Pages.Page2;
		SetTheme( theme );

		AnalyticsManager.ThemeInitialized( theme );
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Page0 ignores right swipes and Page4 ignores left ones, which keeps page within
		// Page0..Page4 for the casts in NextPage and PreviousPage.
		switch( page)
		{
		case Pages.Page0:
			if( SwipeManager.swipeDirection == SwipeManager.Swipe.Left )
			{
				// Each accepted swipe is reported to analytics with its direction before the page
				// changes.
				AnalyticsManager.SwipeOnLandingScreen( SwipeManager.swipeDirection );
				NextPage();
			}
			break;
		case Pages.Page1:
			if( SwipeManager.swipeDirection == SwipeManager.Swipe.Left )
			{
				AnalyticsManager.SwipeOnLandingScreen( SwipeManager.swipeDirection );
				NextPage();
			}
			else if( SwipeManager.swipeDirection == SwipeManager.Swipe.Right )
			{
				AnalyticsManager.SwipeOnLandingScreen( SwipeManager.swipeDirection );
				PreviousPage();
			}
			break;
		case Pages.Page2:
			if( SwipeManager.swipeDirection == SwipeManager.Swipe.Left )
			{
				AnalyticsManager.SwipeOnLandingScreen( SwipeManager.swipeDirection );
				NextPage();
			}
			else if( SwipeManager.swipeDirection == SwipeManager.Swipe.Right )
			{
				AnalyticsManager.SwipeOnLandingScreen( SwipeManager.swipeDirection );
				PreviousPage();
			}
			break;
		case Pages.Page3:
			if( SwipeManager.swipeDirection == SwipeManager.Swipe.Left )
			{
				AnalyticsManager.SwipeOnLandingScreen( SwipeManager.swipeDirection );
				NextPage();
			}
			else if( SwipeManager.swipeDirection == SwipeManager.Swipe.Right )
			{
				AnalyticsManager.SwipeOnLandingScreen( SwipeManager.swipeDirection );
				PreviousPage();
			}
			break;
		case Pages.Page4:
			if( SwipeManager.swipeDirection == SwipeManager.Swipe.Right )
			{
				AnalyticsManager.SwipeOnLandingScreen( SwipeManager.swipeDirection );
				PreviousPage();
			}
			break;
		default:
			break;
		}
	}

	public void NextPage()
	{
		GameObject currentPage = GetPage( page , theme );
		TweenPositionRelative[] tweens = currentPage.GetComponents<TweenPositionRelative>();
		// The current page gets the left-side values: its reverse group slides x from 0.5 to -0.5.
		SetCurrentPageTweens( tweens );

		// The page advances before the next lookup, so GetPage returns the incoming page; it
		// changes even if the ToggleTweens below are missing.
		page = (Pages)( (int)page + 1);

		GameObject nextPage = GetPage( page , theme );
		TweenPositionRelative[] nextPageTweens = nextPage.GetComponents<TweenPositionRelative>();
		// The incoming page gets the right-side values: its forward group slides x from 1.5 to
		// 0.5, so both pages move left.
		SetNextPageTweens( nextPageTweens );

		ToggleTween currentToggleTween = currentPage.GetComponent<ToggleTween>();
		ToggleTween nextToggleTween = nextPage.GetComponent<ToggleTween>();
		if( currentToggleTween != null && nextToggleTween != null )
		{
			currentToggleTween.PlayReverseTweenGroup();
			nextToggleTween.PlayFowardTweenGroup();
			MonoBehaviourSingleton<SoundManager>.Instance.PlaySound( SoundManager.SoundTypes.LS_PageSwitch, 0 );
		}
	}

	public void PreviousPage()
	{	
		GameObject currentPage = GetPage( page , theme );
		TweenPositionRelative[] tweens = currentPage.GetComponents<TweenPositionRelative>();
		// Roles swap here: the outgoing page's reverse group slides x from 0.5 to 1.5 and the
		// incoming page's forward group from -0.5 to 0.5, so both pages move right.
		SetNextPageTweens( tweens );

		page = (Pages)( (int)page - 1);

		GameObject nextPage = GetPage( page , theme );
		TweenPositionRelative[] nextPageTweens = nextPage.GetComponents<TweenPositionRelative>();
		SetCurrentPageTweens( nextPageTweens );

		ToggleTween currentToggleTween = currentPage.GetComponent<ToggleTween>();
		ToggleTween nextToggleTween = nextPage.GetComponent<ToggleTween>();
		// The tweens are set above before either group plays; the sound plays only when both pages
		// have a ToggleTween.
		if( currentToggleTween != null && nextToggleTween != null )
		{	
			currentToggleTween.PlayReverseTweenGroup();
			nextToggleTween.PlayFowardTweenGroup();
			MonoBehaviourSingleton<SoundManager>.Instance.PlaySound( SoundManager.SoundTypes.LS_PageSwitch, 0 );
		}
	}


	/// <summary>
	/// Sets the right-side values: reverse 0.5 to 1.5, forward 1.5 to 0.5, with y fixed at 0.5;
	/// tweens in other groups are left alone.
	/// </summary>
	void SetNextPageTweens( TweenPositionRelative[] tweens )
	{
		if( tweens != null )
		{
			foreach( TweenPositionRelative tween in tweens )
			{
				if( tween.tweenGroup == ReverseTweenGroup )
				{
					tween.from.x = 0.5f;
					tween.from.y = 0.5f;
					tween.to.x = 1.5f;
					tween.to.y = 0.5f;
				}
				if( tween.tweenGroup == ForwardTweenGroup )
				{
					tween.from.x = 1.5f;
					tween.from.y = 0.5f;
					tween.to.x = 0.5f;
					tween.to.y = 0.5f;
				}
			}
		}
	}

	/// <summary>
	/// Left-side mirror of SetNextPageTweens: reverse 0.5 to -0.5, forward -0.5 to 0.5.
	/// </summary>
	void SetCurrentPageTweens( TweenPositionRelative[] tweens )
	{
		if( tweens != null )
		{
			foreach( TweenPositionRelative tween in tweens )
			{
				if( tween.tweenGroup == ReverseTweenGroup )
				{
					tween.from.x = 0.5f;
					tween.from.y = 0.5f;
					tween.to.x = -0.5f;
					tween.to.y = 0.5f;
				}
				if( tween.tweenGroup == ForwardTweenGroup )
				{
					tween.from.x = -0.5f;
					tween.from.y = 0.5f;
					tween.to.x = 0.5f;
					tween.to.y = 0.5f;
				}
			}
		}
	}

	/// <summary>
	/// Returns null when the page is not in the chosen theme's dictionary, since TryGetValue leaves
	/// item as null on a miss.
	/// </summary>
	GameObject GetPage( Pages page , Themes theme )
	{
		GameObject item = null;
		if( theme == Themes.Light )
		{
			lightThemePages.TryGetValue( page , out item );
		}
		else if( theme == Themes.Dark )
		{
			darkThemePages.TryGetValue( page , out item );
		}

		return item;
	}

	/// <summary>
	/// Only toggling reports to analytics; SetLightTheme and SetDarkTheme just save and apply.
	/// </summary>
	public void ToggleTheme()
	{
		if( theme == Themes.Light )
		{
			theme = Themes.Dark;
		}
		else if( theme == Themes.Dark )
		{
			theme = Themes.Light;
		}

		AnalyticsManager.ThemeToggled( theme );

		SaveManager.Instance.SaveTheme( theme );

		SetTheme( theme );

	}

	public void SetLightTheme()
	{
		theme = Themes.Light;

		SaveManager.Instance.SaveTheme( theme );

		SetTheme( theme );
	}

	public void SetDarkTheme()
	{
		theme = Themes.Dark;

		SaveManager.Instance.SaveTheme( theme );

		SetTheme( theme );
	}

	/// <summary>
	/// The parameter shadows the static field. Swipe input is disabled while one theme's five pages
	/// are activated and the other theme's five deactivated, then enabled again.
	/// </summary>
	void SetTheme( Themes theme )
	{
		Utils.swipeManager.DisableAllInput();

		if( theme == Themes.Light )
		{
			// Each field is null-checked separately, so one missing page is logged and does not
			// stop the others from switching.
			if( LightThemePage0 != null )
			{
				LightThemePage0.SetActive( true );
			}
			else
			{
				Debug.Log("LightThemePage0 is null.");
			}

			if( LightThemePage1 != null )
			{
				LightThemePage1.SetActive( true );
			}
			else
			{
				Debug.Log("LightThemePage1 is null.");
			}

			if( LightThemePage2 != null )
			{
				LightThemePage2.SetActive( true );
			}
			else
			{
				Debug.Log("LightThemePage2 is null.");
			}

			if( LightThemePage3 != null )
			{
				LightThemePage3.SetActive( true );
			}
			else
			{
				Debug.Log("LightThemePage3 is null.");
			}

			if( LightThemePage4 != null )
			{
				LightThemePage4.SetActive( true );
			}
			else
			{
				Debug.Log("LightThemePage4 is null.");
			}
			

			if( DarkThemePage0 != null )
			{
				DarkThemePage0.SetActive( false );
			}
			else
			{
				Debug.Log("DarkThemePage0 is null.");
			}
			
			if( DarkThemePage1 != null )
			{
				DarkThemePage1.SetActive( false );
			}
			else
			{
				Debug.Log("DarkThemePage1 is null.");
			}
			
			if( DarkThemePage2 != null )
			{
				DarkThemePage2.SetActive( false );
			}
			else
			{
				Debug.Log("DarkThemePage2 is null.");
			}
			
			if( DarkThemePage3 != null )
			{
				DarkThemePage3.SetActive( false );
			}
			else
			{
				Debug.Log("DarkThemePage3 is null.");
			}
			

			if( DarkThemePage4 != null )
			{
				DarkThemePage4.SetActive( false );
			}
			else
			{
				Debug.Log("DarkThemePage4 is null.");
			}
		}
		else if( theme == Themes.Dark )
		{
			if( LightThemePage0 != null )
			{
				LightThemePage0.SetActive( false );
			}
			else
			{
				Debug.Log("LightThemePage0 is null.");
			}

			if( LightThemePage1 != null )
			{
				LightThemePage1.SetActive( false );
			}
			else
			{
				Debug.Log("LightThemePage1 is null.");
			}

			if( LightThemePage2 != null )
			{
				LightThemePage2.SetActive( false );
			}
			else
			{
				Debug.Log("LightThemePage2 is null.");
			}

			if( LightThemePage3 != null )
			{
				LightThemePage3.SetActive( false );
			}
			else
			{
				Debug.Log("LightThemePage3 is null.");
			}

			if( LightThemePage4 != null )
			{
				LightThemePage4.SetActive( false );
			}
			else
			{
				Debug.Log("LightThemePage4 is null.");
			}

			if( DarkThemePage0 != null )
			{
				DarkThemePage0.SetActive( true );
			}
			else
			{
				Debug.Log("DarkThemePage0 is null.");
			}
			
			if( DarkThemePage1 != null )
			{
				DarkThemePage1.SetActive( true );
			}
			else
			{
				Debug.Log("DarkThemePage1 is null.");
			}
			
			if( DarkThemePage2 != null )
			{
				DarkThemePage2.SetActive( true );
			}
			else
			{
				Debug.Log("DarkThemePage2 is null.");
			}
			
			if( DarkThemePage3 != null )
			{
				DarkThemePage3.SetActive( true );
			}
			else
			{
				Debug.Log("DarkThemePage3 is null.");
			}
			
			if( DarkThemePage4 != null )
			{
				DarkThemePage4.SetActive( true );
			}
			else
			{
				Debug.Log("DarkThemePage4 is null.");
			}
		}

		Utils.swipeManager.EnableAllInput();
	}
}
