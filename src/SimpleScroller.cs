using UnityEngine;

public class SimpleScroller : MonoBehaviour 
{
	public float fSpeed;
	
	private Renderer myRenderer; 		// Reference to the renderer

	void Start()
	{
		myRenderer = gameObject.renderer;
	}
	
	void Update()
	{
		Animate();
	}

	private void Animate()
	{
		// Update the offset by deltatime, wrapping above 1
		float fNewY = myRenderer.material.mainTextureOffset.y;
		fNewY += Time.deltaTime * fSpeed;
		if (fNewY > 1)
		{
			// Wrapping keeps the offset in 0 to 1 so it never grows without bound on a repeating
			// texture.
			fNewY -= 1;
		}
		
		myRenderer.material.mainTextureOffset = new Vector2(myRenderer.material.mainTextureOffset.x, fNewY);
	}
}
