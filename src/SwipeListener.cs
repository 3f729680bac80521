/*
 * Detects horizontal swipes from mouse or touch press and release positions. It ignores releases
 * inside the top and bottom deadzones and fires OnSwipeLeft or OnSwipeRight.
 */
using UnityEngine;
using System;

public class SwipeListener : MonoBehaviour
{
    private Vector2 start;
    public Action OnSwipeLeft;
    public Action OnSwipeRight;

    // 0 is % top edge // 0.5 is middle
    public Vector2 deadzoneRatio; // between 0.1 - 0.5

    void Update ()
    {
        if(Input.GetMouseButtonDown(0)) {
            start = Input.mousePosition;
        }

        if(Input.GetMouseButtonUp(0)) {
            // check deadzone
            if(Input.mousePosition.y > (1f - deadzoneRatio.x) * Screen.height) {
                return;
            }

            if(Input.mousePosition.y < (deadzoneRatio.y) * Screen.height) {
                return;
            }

            // A positive value means the pointer moved left. A press at x 400 released at 350
            // gives 50, which exceeds 30 and fires OnSwipeLeft.
            var distX = start.x - Input.mousePosition.x;

            var minDist = 30f;

            if(Mathf.Abs(distX) > minDist) {
                if(distX > 0) {
                    if(OnSwipeLeft != null) OnSwipeLeft();
                } else {
                    if(OnSwipeRight != null) OnSwipeRight();
                }
            }
        }
    }
}
