using UnityEngine;

public class FinishTrigger : MonoBehaviour {

	// The player entering the finish lets Game.LateUpdate count the landing as a success.
	void OnTriggerEnter (Collider other) {
		GameObject.FindGameObjectWithTag ("_manager").GetComponent<Game> ().onFinishTrigger = true;
	}
}
