/*
 * Fixed-value drop-in: the object falls from local y 600 over 0.75 s, turns 2 degrees about z at
 * 0.5 s, then shakes in ten loops from 2 s.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using TMPro;

public class DropIn2 : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
		gameObject.transform.DOLocalMoveY(600.0f,0.75f).From().SetEase(Ease.OutCubic);

		gameObject.transform.DOBlendableRotateBy(new Vector3(0.0f,0.0f,2.0f),0.4f).SetDelay(0.5f);

		gameObject.transform.DOShakePosition (2.0f,1.0f,5,20.0f,false).SetLoops(10).SetDelay(2.0f);
    }
	
	// Update is called once per frame
	void Update () {

	}

	void FadeIn(){
	}

	void SetValue(float alpha){
	}
}
