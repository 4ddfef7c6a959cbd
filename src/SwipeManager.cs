/*
 * Turns the first touch into a swipe direction, published in the static swipeDirection for other
 * code to read. Each frame, while both static input flags allow it, a touch that has moved at
 * least minSwipeLength from where it began is classified by its normalized direction. The
 * direction then falls back to None on the next pass. The pause-menu and popup flags are separate,
 * so either can block input without undoing the other.
 */
using UnityEngine;

public class SwipeManager : MonoBehaviour {

    public enum Swipe { Up, Down, Left, Right, None };
    public static Swipe swipeDirection = Swipe.None;


    /// <summary>
    /// Fraction of screen width that sets minSwipeLength in Awake, e.g. a 1080 px wide screen ×
    /// 0.03 = 32.4 px; the 200 below is replaced at that point.
    /// </summary>
    public float swipeLengthPercent = 0.03f;
    float minSwipeLength = 200f;
    /// <summary>
    /// Limit on the cross-axis component of the normalized swipe. The vertical checks come first,
    /// so (0.6, 0.8) is Up and (0.8, -0.6) falls through to Right.
    /// </summary>
    float swipeZone = 0.7f;

    Vector2 firstPressPos;
    Vector2 secondPressPos;
    Vector2 currentSwipe;

    bool _moveCompleted = false;

    #region InputManagement

	private static bool isInputEnabledFromPauseMenu = true;
	private static bool isInputEnabledFromPopup = true;

    public static bool IsInputEnabled
    {
        get
        {
            return isInputEnabledFromPauseMenu && isInputEnabledFromPopup;
        }

    }
    #endregion

    
	// Use this for initialization
	void Awake () {
        Utils.swipeManager = this;
        CalculateSwipeLengthForResolution();
    }
	void Update(){
		if (IsInputEnabled) {
			DetectSwipe ();
		}
	}

    void CalculateSwipeLengthForResolution(){
        minSwipeLength = Screen.width * swipeLengthPercent;
		Debug.Log (string.Format ("minSwipeLength = {0}",minSwipeLength));
    }


    void DetectSwipe() {

        if (Input.touches.Length > 0 ) {
			Touch t = Input.GetTouch (0);

			if (t.phase == TouchPhase.Began) {
				firstPressPos = new Vector2 (t.position.x, t.position.y);
				_moveCompleted = false;
			}

            if (t.phase == TouchPhase.Moved && !_moveCompleted) {
				secondPressPos = new Vector2(t.position.x,t.position.y);
				currentSwipe = new Vector3 (secondPressPos.x - firstPressPos.x, secondPressPos.y - firstPressPos.y);

				if (currentSwipe.magnitude < minSwipeLength) {
                    swipeDirection = Swipe.None;
					return;
                }
                // Only one swipe is reported per touch. The flag is reset when the touch ends or the next one begins.
                _moveCompleted = true;
                currentSwipe.Normalize();

                // Swipe up
                if (currentSwipe.y >= 0 && currentSwipe.x >= -swipeZone && currentSwipe.x <= swipeZone) {
                    swipeDirection = Swipe.Up;
                }
                    // Swipe down
                else if (currentSwipe.y <= 0 && currentSwipe.x >= -swipeZone && currentSwipe.x <= swipeZone) {
                    swipeDirection = Swipe.Down;
                }
                // Swipe left
                else if (currentSwipe.x <= 0 && currentSwipe.y >= -swipeZone && currentSwipe.y <= swipeZone) {
                    swipeDirection = Swipe.Left;
                }
                // Swipe right
                else if (currentSwipe.x >= 0 && currentSwipe.y >= -swipeZone && currentSwipe.y <= swipeZone) {
                    swipeDirection = Swipe.Right;
                }
            }
            else {
                // Any frame without a fresh, qualifying move clears the direction, so a swipe is
                // visible only in the frame it was detected.
                swipeDirection = Swipe.None;
            }
            if (t.phase == TouchPhase.Ended) {
                _moveCompleted = false;
            }
        }
        else {
            swipeDirection = Swipe.None;
        }
    }

    //Public functions for managing input
    public void EnableInputFromPauseMenu() {
        isInputEnabledFromPauseMenu = true;
    }

    public void DisableInputFromPauseMenu() {
        isInputEnabledFromPauseMenu = false;
        // Update stops calling DetectSwipe while input is disabled, so the direction is cleared
        // here or it would stay set.
        firstPressPos = Vector2.zero;
        swipeDirection = Swipe.None;

        MonoBehaviourSingleton<SoundManager>.Instance.PlaySound(SoundManager.SoundTypes.GS_Pause, 0);
    }

    public void EnableInputFromPopup() {
        isInputEnabledFromPopup = true;
    }

    public void DisableInputFromPopup() {
        isInputEnabledFromPopup = false;
        firstPressPos = Vector2.zero;
        swipeDirection = Swipe.None;
    }

    public void EnableAllInput() {
        isInputEnabledFromPauseMenu = true;
        isInputEnabledFromPopup = true;
    }

    /// <summary>
    /// Clears both flags but, unlike the single-flag disables, leaves swipeDirection and the start
    /// point as they are.
    /// </summary>
    public void DisableAllInput() {
        isInputEnabledFromPauseMenu = false;
        isInputEnabledFromPopup = false;
    }

}
