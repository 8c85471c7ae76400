/*
 * Pans the menu camera along x toward a target spot on each physics step and slowly turns the
 * skybox. ShowLevel picks the target spot for level 1 or 2.
 */
using UnityEngine;

public class MenuCamera : MonoBehaviour {

	public GameObject Spot1;
	public GameObject Spot2;
	public GameObject Spot3;
	public float panSpeed = 1f;
	public float distance;
	public float timer;
	public Vector3 newSpot;
	public Vector3 oldSpot;
	public Vector3 otherNewSpot;

    public float skyRotation;
	// Use this for initialization
	void Start ()
    {
		// The camera's starting z is kept as its depth, and the camera starts at Spot1's x.
		distance = this.transform.position.z;
		this.transform.position = new Vector3 (Spot1.transform.position.x, this.transform.position.y, distance);
		newSpot = new Vector3 (Spot1.transform.position.x, this.transform.position.y, distance);
		oldSpot = new Vector3 (Spot3.transform.position.x, this.transform.position.y, distance);
	}
	
	void FixedUpdate ()
    {
        	// Each step moves a fraction of the remaining gap, which eases the camera in; with
        	// panSpeed 1 and a 0.02 s step it closes 2% of the distance per step.
        	this.transform.position = Vector3.Lerp (this.transform.position, newSpot, panSpeed * Time.deltaTime);
        
        skyRotation += 0.05f;
        skyRotation %= 360f;
        RenderSettings.skybox.SetFloat("_Rotation", skyRotation);
	}

	public void ShowLevel (int level)
	{
		distance = 6;
		if (level == 1) 
		{
			otherNewSpot = new Vector3 (Spot3.transform.position.x, this.transform.position.y, distance);
			oldSpot = otherNewSpot;
			newSpot = new Vector3 (Spot2.transform.position.x, this.transform.position.y, distance);
		}
		if (level == 2) 
		{
			otherNewSpot = new Vector3 (Spot2.transform.position.x, this.transform.position.y, distance);
			oldSpot = otherNewSpot;
			newSpot = new Vector3 (Spot1.transform.position.x, this.transform.position.y, distance);
		}
	}
}
