/*
 * Each frame moves the object along a sine loop in its parent's local space, with the two
 * serialized offsets setting the phase of the x and y swings.
 */
using UnityEngine;

//loops a character around

public class OrbitScript : MonoBehaviour
{
    private Transform myTransform;

    [SerializeField]
    private float fXOffset;
    [SerializeField]
    private float fYOffset;

    private float fTimeTrack;


    private void Start()
    {
        myTransform = transform;
    }

    private void Update()
    {

        //circle rotation
        fTimeTrack += Time.deltaTime * 6.0f;
        // x spans ±1.6 and y ±0.6; equal offsets give a straight diagonal line, while offsets pi/2
        // apart give an ellipse.
        myTransform.localPosition = new Vector3(Mathf.Sin(fTimeTrack + fXOffset) * 0.2f * 8.0f, 
                                                Mathf.Sin(fTimeTrack + fYOffset) * 0.2f * 3.0f, 
                                                0.0f);
    }
}
