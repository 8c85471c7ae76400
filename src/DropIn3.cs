/*
 * Slides the object in from local x 600 after 1.5 s while its TextMeshProUGUI color fades up from
 * alpha 0 starting at 1.4 s; that component must be on this object.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using TMPro;

public class DropIn3 : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
		gameObject.transform.DOLocalMoveX(600.0f,0.25f).From().SetEase(Ease.OutCubic).SetDelay(1.5f);
		DOTween.ToAlpha(() => this.gameObject.GetComponent<TextMeshProUGUI> ().color, x => this.gameObject.GetComponent<TextMeshProUGUI> ().color = x, 0.0f, 1.0f).From().SetDelay(1.4f);
    }
	
	// Update is called once per frame
	void Update () {

	}

	void FadeIn(){
	}

	void SetValue(float alpha){
	}
}
