using UnityEngine;

public class SimplePendulum : MonoBehaviour 
{
	public float fSpeed;
	public float fAngle;
	public float fRandomizer;
	private Vector3 myHomeRotation;

	private Transform myTransform;		// Reference to transform, quicker than getting it each time!
	private Renderer myRenderer; 		// Reference to the renderer

	void Start()
	{
		// Store references
		myTransform = transform;
		myHomeRotation = myTransform.localEulerAngles;
	}
	
	void Update()
	{
		Animate();
	}
	
	private void Animate()
	{
		// Determine new angle
		float fNewTotalRotation = Mathf.Sin((Time.time * fSpeed) + fRandomizer);
		
		fNewTotalRotation *= fAngle;
 
		// Update rotation
		myTransform.localEulerAngles = new Vector3(myHomeRotation.x, myHomeRotation.y, fNewTotalRotation);
	}
}
