using UnityEngine;

/// <summary>
/// Steps a sprite-sheet texture through frames along one row by shifting its texture offset.
/// </summary>
public class SimpleAnimator : MonoBehaviour 
{
	public int iNumberOfFrames;			// Number of frames in the texture
	public int iXFrames;				// Number of frames across (MApping)
	/// <summary>
	/// Seconds per frame, not frames per second.
	/// </summary>
	public float fFrameRate;			// Frame rate of animation
	
	private int iCurrentFrame;			// Current frame of the animation
	private float fTimer;				// Timer used to determine when frame change occurs
	private float fRandomizer;			// Initial Randomizer
	
	private Renderer myRenderer; 		// Reference to the renderer
	
	void Start()
	{
		myRenderer = gameObject.renderer;
		
		// Randomly offset
		fRandomizer = Random.Range(0, fFrameRate * iNumberOfFrames);
		fTimer = fRandomizer * -1;
	}
	
	void Update()
	{
		Animate();
	}
	
	private void Animate()
	{
		fTimer += Time.deltaTime;
	
		// Determine if it's time to move a frame
		if (fTimer >= fFrameRate)
		{
			// Resetting to 0 drops any extra time, so slow frames stretch the animation.
			fTimer = 0;
			iCurrentFrame += 1;
			
			// Reset if at end
			if (iCurrentFrame >= iNumberOfFrames)
			{
				iCurrentFrame = 0;
			}
			
			// Update texture
			myRenderer.material.mainTextureOffset = new Vector2((1f / iXFrames) * iCurrentFrame, myRenderer.material.mainTextureOffset.y);
		}
		
	}
}
