/*
 * Spins the object three full turns over 400 seconds and fades its CanvasGroup in from zero over 4
 * seconds, then yoyos alpha toward 0.5 for 100 loops.
 */
using UnityEngine;
using DG.Tweening;

public class BeamScript : MonoBehaviour {
	
	// Use this for initialization
	void Start () {


		transform.DORotate (new Vector3(0, 0, -1080), 400, RotateMode.FastBeyond360);

		DOTween.To(()=> gameObject.GetComponent<CanvasGroup>().alpha, 
			x=> gameObject.GetComponent<CanvasGroup>().alpha = x,         
			0f, 4f).From().OnComplete(Glow);
}
	
	// Update is called once per frame
	void Update () {
		
	}

	void Glow(){
		DOTween.To(()=> gameObject.GetComponent<CanvasGroup>().alpha, 
						x=> gameObject.GetComponent<CanvasGroup>().alpha = x,         
						0.5f, 3f ).SetLoops(100, LoopType.Yoyo);

	}
}
