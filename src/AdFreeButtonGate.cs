using UnityEngine;
using UnityEngine.UI;
public class AdFreeButtonGate : MonoBehaviour {

	public GameObject AdFreeButton;

	// Use this for initialization
	void Start () {
		
	}

	void OnEnable () {
		setAdFreeActive();

	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void setAdFreeActive()
	{
		// Shown only if not ad-free and Flops is over 45; a missing Flops key reads as 0.
		if ((PlayerPrefs.GetInt ("isAdFree", 0) != 1) && (PlayerPrefs.GetInt ("Flops") > 45)) {
			AdFreeButton.SetActive (true);
		} else {
			AdFreeButton.SetActive (false);
		}
	
	}
		
}
