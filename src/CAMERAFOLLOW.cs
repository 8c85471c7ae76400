using UnityEngine;

public class CAMERAFOLLOW : MonoBehaviour {


	public GameObject player;
	// Use this for initialization
	void Start () {

		
	}

	
	// Update is called once per frame
	void FixedUpdate () {

		// Z stays at -5; inside FixedUpdate, Time.deltaTime is the fixed step.
		transform.position = Vector3.Lerp(transform.position, new Vector3(player.transform.position.x, player.transform.position.y, -5), Time.deltaTime * 5);

	}
}
