/*
 * Calls Land on the Player-tagged Jump script when this object is hit. This happens only if the
 * player is ready to land, is not crashing, is not already landing, and the lower body's z
 * rotation is past 270 degrees. It then updates the Jump flags and plays the landing sound.
 */
using UnityEngine;
using DG.Tweening;

public class Land : MonoBehaviour {

    public Jump jumpScript;
    public Sounds soundScript;
    // Use this for initialization
    void Start()
    {
        jumpScript = GameObject.FindGameObjectWithTag("Player").GetComponent<Jump>();
        soundScript = GameObject.FindGameObjectWithTag("Audio1").GetComponent<Sounds>();
    }

    // Update is called once per frame
    void Update()
    {

    }


    void OnCollisionEnter(Collision col)
    {
        // The references are looked up again here, so a collision before Start runs, or after an
        // earlier lookup failed, still finds them.
        if (soundScript == null)
        {
            soundScript = GameObject.FindGameObjectWithTag("Audio1").GetComponent<Sounds>();
        }

        if (jumpScript == null)
        {
            jumpScript = GameObject.FindGameObjectWithTag("Player").GetComponent<Jump>();
        }

        if ((!jumpScript.isCrashing && jumpScript.isReadyToLand 
            && !jumpScript.isLanding 
            && jumpScript.lowerBody.transform.eulerAngles.z > 270)
             || (jumpScript.lowerBody.transform.eulerAngles.z < 0 && !jumpScript.isCrashing 
             && jumpScript.isReadyToLand 
             && !jumpScript.isLanding))
        {
                jumpScript.Land();
                // Setting isLanding and clearing isReadyToLand stop later contacts from landing a
                // second time.
                jumpScript.isLanding = true;
                jumpScript.isReadyToLand = false;
                jumpScript.isReadyToJump = false;
                soundScript.LandAudio();
        }
    }
}
