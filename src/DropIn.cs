/*
 * Animates the object in at Start using DOTween: with the defaults it drops from local y 600 with
 * a bounce at 1 s, turns 2 degrees about z at 2 s, and shakes in ten loops from 3 s.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using TMPro;

public class DropIn : MonoBehaviour {


	public float movex;
	public float delay1 = 1.0f;
	public float delay2 = 2.0f;
	public float delay3 = 3.0f;
	public float rotateangle = 2.0f;
	public float movey = 600.0f;

	public float shakedur = 5.0f;
	public float shakestr = 5.0f;
    // Use this for initialization
    void Start () {

		gameObject.transform.DOLocalMoveY(movey,1.0f).From().SetEase(Ease.OutBounce).SetDelay(delay1);

		gameObject.transform.DOBlendableRotateBy(new Vector3(0.0f,0.0f,rotateangle),0.4f).SetDelay(delay2);

		gameObject.transform.DOShakePosition (shakedur,shakestr,2,50.0f,false).SetLoops(10).SetDelay(delay3);
    }
	
	// Update is called once per frame
	void Update () {

	}

	void FadeIn(){
	}

	void SetValue(float alpha){
	}
}
