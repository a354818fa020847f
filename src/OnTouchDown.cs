/*
 * Only in touch mode, turns each touch into mouse-style messages by raycasting from the main
 * camera: a touch that begins sends OnMouseDown to the object hit, a moving or held touch sends
 * OnMouseEnter every frame it is over an object, and OnMouseExit goes to the last such object once
 * the ray misses.
 */
using UnityEngine;

public class OnTouchDown : MonoBehaviour {
	
	// The object the touch was last over: a missed raycast clears its hit, so it is kept here.
	Transform LastHit;
	
	void Update () {
		if (!MiscValues.IsTouchMode()) {
			return;
		}
		
		RaycastHit hit = new RaycastHit();
		
		for (int i = 0; i < Input.touchCount; i++)
        {        	
			if (Input.GetTouch(i).phase.Equals(TouchPhase.Began)) {
				Ray ray = Camera.main.ScreenPointToRay(Input.GetTouch(i).position);
				
				if (Physics.Raycast(ray, out hit)) {
					hit.transform.gameObject.SendMessage("OnMouseDown");
				}
			}	
			else if (Input.GetTouch(i).phase.Equals(TouchPhase.Moved) || Input.GetTouch(i).phase.Equals(TouchPhase.Stationary)) {
				Ray ray = Camera.main.ScreenPointToRay(Input.GetTouch(i).position);
				
				if (Physics.Raycast(ray, out hit)) {
					LastHit = hit.transform;
					hit.transform.gameObject.SendMessage("OnMouseEnter");
				}
				else if (LastHit != null) {
					LastHit.gameObject.SendMessage("OnMouseExit");
					LastHit = null;
				}
			}
		}
	}
}
