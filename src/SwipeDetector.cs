using UnityEngine;

// Attempts to detect swipes on the screen, sending out touch controll events with information.
//   - 1 swipe max per update loop
public class SwipeDetector {
	
	private float startTime;
	private Vector2 startPos;
	
	private bool couldBeSwipe;
	
	//distance from the start position beyond which, while held, this shouldn't count as a swipe
	public float maxSwipeDist = 1000;
	
	//Pixels (minimum distance before this counts as a swipe)
	public float minSwipeDist = 100;
	
	public float maxSwipeTime = 1.0f;
	
	
	public SwipeDetector ()
	{
	}
	
	public void Update( )
	{
		Vector2 endPos = new Vector2 (Input.mousePosition.x, Input.mousePosition.y);
		if (Input.GetMouseButtonDown (0)) {
			couldBeSwipe = true;
			// The implicit Vector3-to-Vector2 conversion drops z, so startPos matches endPos.
			startPos = Input.mousePosition;
			startTime = Time.time;
		}
		
		if (Input.GetMouseButton (0)) {
			// Once the pointer strays past maxSwipeDist, the press stays disqualified even if it
			// comes back; only the next button-down clears it.
			if ((endPos-startPos).magnitude > maxSwipeDist) {
				couldBeSwipe = false;
			}
		}
		
		if (Input.GetMouseButtonUp (0)){
			float swipeTime = Time.time - startTime;
			float swipeDistance = (endPos - startPos).magnitude;
			// The time and distance checks are strict: exactly 1.0 s or exactly 100 px is
			// rejected.
			if (couldBeSwipe && (swipeTime < maxSwipeTime) && (swipeDistance > minSwipeDist)) {
				// swipeDistance exceeds minSwipeDist here, so the normalized direction is never a
				// zero vector when minSwipeDist is non-negative.
				Vector2 direction = (endPos-startPos).normalized;
				EventManager.AddEvent ( new TouchSwipeEvent(direction, swipeDistance, startPos, endPos) );
				
			}
		}
	}
}
