/*
 * Scrolls this object along world x while running, that is between StartRunning and StopRunning
 * events, and wraps it back to x = 35 once it passes x = -50.
 */
using UnityEngine;

public class TreeScroller : MonoBehaviour 
{
	private Transform myTransform;
	
	private bool bRunning;
	
	private int iStartPosition = 35;
	private int iEndPosition = -50;
	public float fScrollSpeed = -5;
	
	void Start()
	{
		myTransform = transform;
		
		// Register delegates
		EventHandler.StartRunning += StartRunning;
		EventHandler.StopRunning += StopRunning;
	}
	
	void OnDestroy()
	{
		// Unregister delegates
		EventHandler.StartRunning -= StartRunning;
		EventHandler.StopRunning -= StopRunning;
	}

	private void StartRunning()
	{
		bRunning = true;
	}
	
	private void StopRunning()
	{
		bRunning = false;
	}
	
	void Update()
	{
		if (bRunning == true)
		{
			UpdatePosition();
		}
	}
	
	// Move stuff about
	private void UpdatePosition()
	{
		myTransform.Translate(Vector3.right * fScrollSpeed * Time.deltaTime, Space.World);
		
		// Reset position
		if (myTransform.position.x < iEndPosition)
		{
			// The jump drops any overshoot; at the default speed of -5, a full pass of 85 units
			// takes 17 seconds.
			myTransform.position = new Vector3(iStartPosition, myTransform.position.y, myTransform.position.z);
		}
	}
}
