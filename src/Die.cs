/*
 * Reacts to collisions of the object it is attached to with camera shake, a one-time death
 * sequence, particles and impact sounds, all scaled by the collision's relative speed. References
 * to the player's Jump, the camera, the manager's Game, the particle prefabs and the sound player
 * are found by tag, either in Start or on first need. The isLanding and isCrashing flags on Jump
 * decide which steps run.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class Die : MonoBehaviour {


	public Jump jumpScript;
	public Game gameScript;
	public Camera1 cameraScript;
	public ParticleSystem blood;
	public ParticleSystem bloodprefab;
	public ParticleSystem hitrays;
	public ParticleSystem hitraysprefab;
    public Text HitStrength;

    public Sounds soundsScript;

    // Use this for initialization
    void Start () {
		jumpScript = GameObject.FindGameObjectWithTag ("Player").GetComponent<Jump> ();
		cameraScript = GameObject.FindGameObjectWithTag ("MainCamera").GetComponent<Camera1> ();
        bloodprefab = GameObject.FindGameObjectWithTag("BloodParticle").GetComponent<ParticleSystem>();
    }
	
	// Update is called once per frame
	void Update () {
	}

	void OnCollisionEnter(Collision col){
        if (jumpScript == null)
        {
            jumpScript = GameObject.FindGameObjectWithTag("Player").GetComponent<Jump>();
        }

        if (cameraScript == null)
            cameraScript = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera1>();

        // Shake happens only on hard hits after the crash has begun; strength is
        // relativeVelocity/60 per axis, so a hit at (0, -12, 0) shakes 0.2 on y for one second.
        if(col.relativeVelocity.magnitude > 8.0f && jumpScript.isCrashing){
			cameraScript.gameObject.transform.parent.DOShakePosition (1.0f,col.relativeVelocity/60.0f,12,45.0f,false);
		}

        // A collision while neither landing nor crashing starts the death sequence; isCrashing is
        // set inside it, so later collisions skip this block and the Flops count rises once per
        // crash.
        if (!jumpScript.isLanding && !jumpScript.isCrashing)
        {
            if (gameScript == null)
                gameScript = GameObject.FindGameObjectWithTag("_manager").GetComponent<Game>();


            gameScript.EnableButtons();
            gameScript.Measure = false;
            gameScript.countScore = false;
            gameScript.scoreLabel.text = string.Empty;
            gameScript.startCoRoutinekilltext();
            PlayerPrefs.SetInt("Flops", PlayerPrefs.GetInt("Flops", 0) + 1);
            cameraScript.gameObject.transform.parent.DOShakePosition(1.0f, col.relativeVelocity / 60.0f, 12, 45.0f, false);
            jumpScript.isReadyToJump = false;
            jumpScript.isCrashing = true;
            cameraScript.isCrashing = true;
            jumpScript.Die();
        }

		// Particles are placed at the first contact point of the collision.
		ContactPoint contact = col.contacts[0];

        if (bloodprefab == null)
        {
            bloodprefab = GameObject.FindGameObjectWithTag("BloodParticle").GetComponent<ParticleSystem>();
        }
        // Blood sits 0.1 back along z from the contact and is parented here so it follows this
        // object; the hit rays below sit 0.2 back.
        blood = Instantiate(bloodprefab, new Vector3(contact.point.x, contact.point.y, contact.point.z-0.1f),Quaternion.identity);
		blood.transform.parent = this.gameObject.transform;

		blood.Emit (Mathf.RoundToInt(col.relativeVelocity.magnitude / 10000.0f));
		// Particle start speed is the relative speed over 20, for example 0.6 at speed 12.
		blood.startSpeed = col.relativeVelocity.magnitude / 20.0f;

		if(col.relativeVelocity.magnitude > 5.0f){

            if (hitraysprefab == null)
            {
                hitraysprefab = GameObject.FindGameObjectWithTag("HitRayParticle").GetComponent<ParticleSystem>();
            }
            hitrays = Instantiate(hitraysprefab, new Vector3(contact.point.x, contact.point.y, contact.point.z - 0.2f), Quaternion.identity);
			hitrays.Play ();
			// Hit rays are removed two seconds after they spawn.
			Destroy (hitrays.gameObject,2.0f);
		}

        // Sounds depend on speed: above 3 a hit sound plays, and above 9 a grunt plays as well;
        // speed 6 gives only the hit, while 10 gives both.
        if (col.relativeVelocity.magnitude > 3.0f)
        {
            if (soundsScript == null)
            {
                soundsScript = GameObject.FindGameObjectWithTag("Audio1").GetComponent<Sounds>();
            }
            soundsScript.HitAudio(col);
            if (col.relativeVelocity.magnitude > 9.0f)
            {
                soundsScript.GruntAudio(col);
            }
        }
    }

    void OnCollisionStay(Collision col)
    {
    }
}
