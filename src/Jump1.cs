/*
 * Holds Inspector-assigned ConfigurableJoint references for a ragdoll's torso, legs, arms and
 * head, plus two limb objects. Each Space press adds one to a step counter, logs the press and
 * calls Stand.
 */
using UnityEngine;
using DG.Tweening;

public class Jump1 : MonoBehaviour
{
    public ConfigurableJoint NeckChest;
    public ConfigurableJoint midBody;
    public ConfigurableJoint lowerBody;

    public ConfigurableJoint backFoot;
    public ConfigurableJoint frontFoot;

    public ConfigurableJoint backCalf;
    public ConfigurableJoint frontCalf;

    public ConfigurableJoint backFemur;
    public ConfigurableJoint frontFemur;

    public ConfigurableJoint backHand;
    public ConfigurableJoint frontHand;

    public ConfigurableJoint backForearm;
    public ConfigurableJoint frontForearm;

    public ConfigurableJoint backUpperarm;
    public ConfigurableJoint frontUpperarm;

    public ConfigurableJoint head;

    /// <summary>
    /// Counts Space presses from 0 and is never reset here, so it is 1 after the first press and 2
    /// after the second; Update checks for those two values.
    /// </summary>
    private int step;
    public GameObject limb1;
    public GameObject limb2;
    
    // Use this for initialization
    void Start ()
    {
    }

    void Update ()
    {
        if (Input.GetKeyDown(KeyCode.Space))
        {
            step++;
            Debug.Log ("key");
            Stand();
        }
        
        if (step == 1)
        {
        }

        if (step == 2)
        {
        }

    }




    private void Crouch()
    {
        
    }

    private void Jump2()
    {

        
    }

    private void Tuck()
    {


    }

    private void ReadyToLand()
    {
        
    }


    private void Stand()
    {
        
    

    }



}
