/*
 * Each time the object is enabled, it records where it stands and slides to monoSpot's position
 * over two seconds.
 */
using UnityEngine;
using DG.Tweening;

public class HowToMonolith : MonoBehaviour
{
    public Vector3 spot1;
    public GameObject monoSpot;

    private void OnEnable()
    {
        // This is captured before the tween moves the object, so it holds the starting point.
        spot1 = transform.position;
        transform.DOMove(monoSpot.transform.position, 2f);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
