using DG.Tweening;
using UnityEngine;

public class HowToCompletePanel : MonoBehaviour
{
    public LandedPanel landedPanelScript;

    // Start is called before the first frame update
    void Start()
    {
    }

    private void OnEnable()
    {
        transform.DOMove(landedPanelScript.InSpot.transform.position, .5f).SetEase(Ease.OutCubic);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
