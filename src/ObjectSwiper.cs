/*
 * Detects horizontal swipes from up to five touches and writes the direction into the attached
 * GUIText. Each finger's start point is stored in fingerTrackArray by fingerId. Vertical drift
 * beyond swipeVariance resets that start point, and horizontal travel beyond swipeLength reports a
 * swipe. Through activeTouch only one finger can own a swipe at a time, and releasing that finger
 * (or the system cancelling it) resets every start point.
 */
using UnityEngine;

public class ObjectSwiper : MonoBehaviour {
	public int swipeLength;
    public int swipeVariance;

    GUIText swipeText;

    Vector2[] fingerTrackArray;
    bool[] swipeCompleteArray;

    /// <summary>
    /// -1 means that no finger currently owns a swipe.
    /// </summary>
    int activeTouch = -1;

    // Use this for initialization
    void Start () {
        swipeText = (GUIText)GetComponent(typeof (GUIText));
        fingerTrackArray = new Vector2[5];
        swipeCompleteArray = new bool[5];
    }

    // Update is called once per frame
    void Update () {
        if (Input.touchCount > 0 && Input.touchCount < 6) {
            foreach (Touch touch in Input.touches) {
                if (touch.phase == TouchPhase.Began) {
                    fingerTrackArray [touch.fingerId] = touch.position;
                }

                // Moving up or down by more than swipeVariance moves the start point to the
                // current position, so mostly vertical drags never cover swipeLength.
                if (touch.position.y > fingerTrackArray [touch.fingerId].y + swipeVariance) {
                    fingerTrackArray [touch.fingerId] = touch.position;
                }

                if (touch.position.y < fingerTrackArray [touch.fingerId].y - swipeVariance) {
                    fingerTrackArray [touch.fingerId] = touch.position;
                }
                                
                // Example: with swipeLength 100, a finger that began at x 200 reports a right
                // swipe once it passes x 300, provided no other finger owns a swipe.
                if (touch.position.x > fingerTrackArray [touch.fingerId].x + swipeLength && swipeCompleteArray [touch.fingerId] == false && activeTouch == -1) {
                    activeTouch = touch.fingerId;
                    swipeCompleteArray [touch.fingerId] = true;
                    SwipeComplete ("swipe right  ", touch);
                }

                if (touch.position.x < fingerTrackArray [touch.fingerId].x - swipeLength && swipeCompleteArray [touch.fingerId] == false && activeTouch == -1) {
                    activeTouch = touch.fingerId;
                    swipeCompleteArray [touch.fingerId] = true;
                    SwipeComplete ("swipe left  ",touch);
                }

                // Releasing the owning finger re-bases every current touch, so the other fingers
                // measure from where they are now and not from their old start points.
                if (touch.fingerId == activeTouch && (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)) {
                        foreach (Touch restartTouch in Input.touches) {
                            fingerTrackArray [restartTouch.fingerId] = restartTouch.position;
                        }
                        swipeCompleteArray [touch.fingerId] = false;
                        activeTouch = -1;
                }
            }
        }
	}

	void SwipeComplete (string messageToShow, Touch touch){
        swipeText.text = messageToShow;
	}
}
