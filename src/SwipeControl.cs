using UnityEngine;
using System.Collections;

// Swipe gesture detection.
// TUIO gesture detection requires a sophisticated application, so for 
// this prototype, we're using Unity's native multi-touch capacity.

public class SwipeControl : MonoBehaviour {
	void Start () {
		StartCoroutine (checkHorizontalSwipes ());
	}

	// Swipe Triggers
	IEnumerator checkHorizontalSwipes() {
		bool couldBeSwipe = false;
		Vector2 startPos = Vector2.zero;
		float swipeStartTime = 0, maxSwipeTime = 1f;
		float minSwipeDist = 50;

		while (true) {
			// The flag and start point are shared by all touches, so a second finger going down
			// restarts the measurement.
			foreach (Touch touch in Input.touches) {
				switch (touch.phase) {
				case TouchPhase.Began:
					couldBeSwipe = true;
					startPos = touch.position;
					swipeStartTime = Time.time;
					break;
				}

				float swipeTime = Time.time - swipeStartTime;
				float swipeDist = Mathf.Abs (touch.position.x - startPos.x);

				// Needs over 50 px of horizontal travel in under 1 s; the flag is cleared so one
				// touch logs at most once.
				if (couldBeSwipe && (swipeTime < maxSwipeTime) && (swipeDist > minSwipeDist)) {
					couldBeSwipe = false;

					if (Mathf.Sign (touch.position.x - startPos.x) == 1) {
						Debug.Log ("Right Swipe");
					} else {
						Debug.Log ("Left Swipe");
					}	
				}
			}
			// Wait one frame between polls of Input.touches.
			yield return null;
		}
	}
}
