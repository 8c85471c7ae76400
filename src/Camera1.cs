/*
 * Eases the camera each physics step toward a point between the player and the finish, or closer
 * behind the player while crashing; curves add distance and height. Start destroys the menu
 * object.
 */
using UnityEngine;

public class Camera1 : MonoBehaviour {
	public GameObject player;
	public GameObject finish;
	public float breakAwayHeight;
	public Vector3 midpoint;
	public float camdist;
	public Transform GroundLevel; 
	public GameObject manMenu;
	public Game gamescript;
	public Vector3 NewSpot;
	public bool isCrashing;
	public float timer;
	public AnimationCurve camZadd;
	public AnimationCurve camYadd; 
	public float newRot;
	public float newX;
	public float newY; 
	public float newZ;
	public float camHeight;

	// Use this for initialization
	void Start () {

		breakAwayHeight = 0; 
		camHeight = 2.5f; 

		if (manMenu) {
			Destroy (manMenu); 
		}
	}
	
	
	// Update is called once per frame
	void FixedUpdate () {


			if (player) {

				// Halfway between the player and the finish flattened to y=0, so midpoint.y is
				// half the player's height.
				midpoint = ((player.transform.position) - (new Vector3(finish.transform.position.x, 0, (finish.transform.position.z)))) / 2 + new Vector3(finish.transform.position.x, 0, finish.transform.position.z);
		
			// With breakAwayHeight at 0, the fixed 2.5 height applies only while the player is
			// below zero.
			if (midpoint.y < breakAwayHeight) {
				newY = camHeight;
			}  else {
				newY = midpoint.y; 
			}

				if (!isCrashing) {
					newZ = player.transform.position.z - 10- camZadd.Evaluate(Mathf.Abs(player.transform.position.y) / 10) * 10;
					newY += camYadd.Evaluate(newZ/20) * 10;
					NewSpot = new Vector3 (midpoint.x, newY, newZ);
					timer = Time.deltaTime * 1.5f; 
					} else {

					// Crash view: 4 units nearer, 1 lower, centred on the player, following at 0.8
					// instead of 1.5.
					newZ = player.transform.position.z - 6 - camZadd.Evaluate(Mathf.Abs(player.transform.position.y) / 10) * 10;
					newY += camYadd.Evaluate(newZ/20) * 10 - 1;

						NewSpot = new Vector3(player.transform.position.x, newY, newZ);
		
					timer = Time.deltaTime * 0.8f; 
				}


				transform.position = Vector3.Lerp (transform.position, NewSpot, timer);
		}

	}
}
