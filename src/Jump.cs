/*
 * Drives a jointed ragdoll through a staged jump, one stage per accepted Space press or
 * jumpclicked flag, counted in step. Each stage calls SetCurrentRot to record the current joint
 * angles, sets target angles in the newrot fields and restarts timer with a speed in
 * timerMultiplier. Crouch then moves every joint's targetRotation from the recorded angle toward
 * the target as timer climbs from 0 to 1. Steps 3 and 4 play the moves chosen in gameScript, and
 * step 5 and later hold a release pose. While isLanding is true, Update keeps easing the pose,
 * watches for a bounce through checkHeightLanding, and re-arms the jump once the chest slows down.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Jump : MonoBehaviour {
	public Sounds soundScript;
	/// <summary>
	/// Crouch writes each target as a rotation about the joint's X axis into targetRotation, and
	/// Die, SetPositionSpringLanding and Land change their angularXDrive strength.
	/// </summary>
	public ConfigurableJoint frontFootStiff, backFootStiff, midBody, lowerBody, backFoot, frontFoot, backCalf, frontCalf, backFemur, frontFemur, backHand, frontHand, backForearm, frontForearm, backUpperarm, frontUpperarm, head;
	/// <summary>
	/// Counts accepted presses since the last reset: 0 is idle, 1 crouch, 2 jump, 3 and 4 moves, 5
	/// and above release. Update sets it back to 0 once a landing settles.
	/// </summary>
	public int step = 0;
	public GameObject NeckChest, Man;
	public float worldrotbackfoot, worldrotfrontfoot;
	public bool facingRight;
	/// <summary>
	/// Start angles for the interpolation in Crouch, filled by SetCurrentRot as the negated local Z
	/// Euler angle of each joint's transform.
	/// </summary>
	private float rotNeck, rotMidBody, rotLowerBody, rotbackFoot, rotFrontFoot, rotbackCalf, rotFrontCalf, rotbackFemur, rotFrontFemur, rotBackHand, rotFrontHand, rotBackForearm, rotFrontForeArm, rotBackUpperArm, rotFrontUpperArm, rotHead;
	/// <summary>
	/// Target angles in degrees for the same joints. The two fields ending in 12 hold the midpoint
	/// the upper arms pass through halfway along their swing.
	/// </summary>
	public float newrotNeck, newrotMidBody, newrotLowerBody, newrotbackFoot, newrotFrontFoot, newrotbackCalf, newrotFrontCalf, newrotbackFemur, newrotFrontFemur, newrotBackHand, newrotFrontHand, newrotBackForearm, newrotFrontForeArm, newrotBackUpperArm, newrotFrontUpperArm, newrotFrontUpperArm12, newrotBackUpperArm12, newrotHead;
	/// <summary>
	/// timer is the 0 to 1 blend factor used by Crouch, which adds deltaTime times timerMultiplier
	/// each frame. A multiplier of 2 finishes a pose in about half a second, and 4.5 in about 0.22
	/// s.
	/// </summary>
	public float timer, timerMultiplier;
	public bool isLanding = false, isCrashing = false, isReadyToLand = false, isReadyToJump = true;
	private GameObject backFootGO, frontFootGO;
	public GameObject test, prefab;
	public Game gameScript;
	/// <summary>
	/// Acts like a Space press. It is cleared only when it is consumed, so a click made while
	/// isReadyToJump is false stays pending.
	/// </summary>
	public bool jumpclicked;

	/// <summary>
	/// SwitchSortingLayerBody swaps these sprites between two fixed draw orders.
	/// </summary>
	public SpriteRenderer backhandsp, backupperarmsp, backforearmsp, backupperlegsp, backcalfsp, backfootsp, lowerbacksp, midbacksp, neckchestsp, headsp, jawsp, frontupperlegsp, frontcalfsp, frontfootsp, frontarmsp, fronthandsp, frontforearmsp;
	RaycastHit raycastHit;
	public GameObject RayPointFoot;
	/// <summary>
	/// Limits the downward raycasts in checkHeightLanding and GetNormalAngle to these layers.
	/// </summary>
	public LayerMask mask;
	public Button MoveOneButton, MoveTwoButton, switchButton;
	public Text AngleLabel;
	// Use this for initialization
	void Start () {
		// Needs an object tagged "_manager" that carries a Game component; otherwise GetComponent
		// is called on null and Start throws.
		gameScript = GameObject.FindGameObjectWithTag ("_manager").GetComponent<Game>();
		timerMultiplier = 1;
		gameScript.EnableButtons ();
		gameScript.playerHead = GameObject.FindGameObjectWithTag ("NeckChest");
		gameScript.jumpScore = 0;
		gameScript.scoreLabel.text = string.Empty;
		// Runs after gameScript is assigned because SetInitialFootRotation reads
		// gameScript.Player.
		SetInitialFootRotation ();
		if (facingRight == false) {
			// The swap is relative to the current order (it tests the back hand's order), so one
			// call flips whichever layering the sprites start with.
			SwitchSortingLayerBody ();
		}

	}

	// Update is called once per frame
	void Update () {
		if (isLanding == true) {
			// Each landing frame checks the chest speed. Below 0.5 the jump is re-armed and the
			// count restarts, but isLanding stays true until the next step 1 clears it.
			if (NeckChest.GetComponent<Rigidbody>().velocity.magnitude < 0.5f) {
				isReadyToJump = true;
				step = 0;

			}
		}

		// && binds tighter than ||, so a key press and a click both count only while isReadyToJump
		// is true. Each accepted press advances step by exactly one.
		if (Input.GetKeyDown(KeyCode.Space)&&isReadyToJump==true || jumpclicked == true&&isReadyToJump == true) {		
			step = step +1;
			Debug.Log("key");
			jumpclicked = false;
			if (step == 1) {
				WakeUp();
				gameScript.DisableButtons();
				gameScript.onFinishTrigger = false;
				// Frees the feet to turn about Z so they can tilt during the crouch and push-off.
				UnFreezeFreezeFootRotation();
				if (isLanding == true) {
					isLanding = false;
					// After a landing, the foot drives still carry the 160 spring and 11 damper
					// set by Land. This restores the stiffer 400 spring with 0.5 damping. Only
					// spring and damper change on the copied struct.
					JointDrive drive = frontFoot.angularXDrive;
					drive.positionSpring = 400;
					drive.positionDamper = 0.5f;
					
					frontFoot.angularXDrive = drive;
					backFoot.angularXDrive = drive;
				}
				
				isReadyToLand = false;
				// Captures the current pose before any targets change, so the blend starts from
				// where the body really is.
				SetCurrentRot();
				newrotFrontCalf = 125;  //125
				newrotbackCalf = 125;     //125
				newrotFrontFemur = -95;
				newrotbackFemur = -95;
				newrotbackFoot = -25;      //-25
				newrotFrontFoot = -25;    //-25
				newrotFrontHand = 0;   //0
				newrotBackHand = 0;    //0
				newrotFrontForeArm = 10;
				newrotBackForearm = 10;   //10
				
				newrotBackUpperArm = 20;
				newrotFrontUpperArm = 20;
				
				// SetCurrentRot yields values in (-360, 0], and this shift brings the upper arms
				// into (-180, 180]. For example, a local Z of 350 gives -350, which becomes 10.
				// The midpoint below is computed linearly, so it needs both ends in the same
				// range.
				if (rotFrontUpperArm <= -180) {
					rotFrontUpperArm = rotFrontUpperArm + 360;
				}
				if (rotBackUpperArm <= -180) {
					rotBackUpperArm = rotBackUpperArm + 360;
				}
				
				// For example, an arm at -90 with target 20 gives a midpoint of -90 + 110/2 = -35.
				newrotFrontUpperArm12 = rotFrontUpperArm +((newrotFrontUpperArm - rotFrontUpperArm)/2);
				
				newrotBackUpperArm12 = rotBackUpperArm +((newrotBackUpperArm - rotBackUpperArm)/2);
				
				newrotHead = 10;
				newrotMidBody = -10;
				newrotLowerBody = -10;
				Debug.Log ("Crouch");
				
				timer = 0.0f;
				// 1.7 per second means the crouch completes in about 0.59 s.
				timerMultiplier = 1.7f;
			}
			
			if (step == 2) {
									////Jump
				gameScript.onFinishTrigger = false;
				// Step 2 extends the legs and feet and swings the arms overhead.
				soundScript.JumpAudio();
				SetCurrentRot();
				newrotFrontCalf = 0;  //0
				newrotbackCalf = 0;   //0
				newrotbackFoot = 45;
				newrotFrontFoot = 45;    //45
				newrotFrontHand = -10;
				newrotBackHand = -10;
				newrotFrontForeArm = -10;    //-10
				newrotBackForearm = -10; //-10
				newrotBackUpperArm = -170; //-170
				newrotFrontUpperArm = -170;    //-170
				
				if (rotFrontUpperArm <= -180) {
					rotFrontUpperArm = rotFrontUpperArm + 360;
				}
				if (rotBackUpperArm <= -180) {
					rotBackUpperArm = rotBackUpperArm + 360;
				}
				
				// The midpoint keeps the overhead swing on the intended side. From the crouch
				// target of 20 to -170, the midpoint is 20 + (-190)/2 = -75, so each half is a
				// short 95 degree turn. A direct 190 degree blend would take the short way round
				// through +170 instead.
				newrotFrontUpperArm12 = rotFrontUpperArm +((newrotFrontUpperArm - rotFrontUpperArm)/2);
				
				newrotBackUpperArm12 =  rotBackUpperArm +((newrotBackUpperArm - rotBackUpperArm)/2);
				
				newrotFrontFemur = 0;  //0
				newrotbackFemur = 0;      //0
				newrotHead = -20;         //-20
				newrotMidBody = 0;		//0
				newrotLowerBody = 0; //0
				Debug.Log ("Jump");
				// 4.5 per second completes the push-off in about 0.22 s.
				timerMultiplier = 4.5f;
				timer = 0.0f;
			}
			
			if (step == 3) {				
				soundScript.JumpAudio();
				// move1Num runs from 0 to 4 in the order Tuck, Pike, Scissor, Layout, Board. Any
				// other value only plays the sound and leaves the jump pose's targets in place.
				if(gameScript.move1Num == 0){
					Tuck ();
				}
				if(gameScript.move1Num == 1){
					Pike();
				}
				if(gameScript.move1Num == 2){
					Scissor();
				}
				if(gameScript.move1Num == 3){
					Layout();
				}	
				if(gameScript.move1Num == 4){
					Board();
				}	

			}
	
			// move2Num is shifted by one, 1 to 5 for the same five moves, because 0 means no
			// second move.
			if (step == 4 && gameScript.move2Num!=0) {				
				soundScript.JumpAudio();
				if(gameScript.move2Num == 1){
					Tuck ();
				}
				if(gameScript.move2Num == 2){
					Pike();
				}
				if(gameScript.move2Num == 3){
					Scissor();
				}
				if(gameScript.move2Num == 4){
					Layout();
				}	
				if(gameScript.move2Num == 5){
					Board();
				}	
			}
			if (step == 4 && gameScript.move2Num == 0) {	
				// Without a second move this jumps to 5 during the same press, so the release
				// block below runs at once instead of needing another press.
				step++;
			}
			
			if (step >= 5) {
				// The first release plays the jump sound. Later presses, from 6 upward, play the
				// wave sound and re-apply the same release pose.
				if(step == 5){
					soundScript.JumpAudio();
				}else{
					soundScript.WaveAudio();
				}
				SetCurrentRot();
				// Marks the body as posed for landing.
				isReadyToLand = true;
				newrotFrontCalf = 40;  //40
				newrotbackCalf = 40;   //40
				newrotFrontFemur = -40; //-40
				newrotbackFemur = -40;  //-40
				newrotbackFoot = 0;
				newrotFrontFoot = 0;     //0
				newrotFrontHand = 0;   //0;
				newrotBackHand = 0;    //0;
				newrotFrontForeArm = -30;    //-30
				newrotBackForearm = -30;  //-30
				newrotBackUpperArm = -90; //-90
				newrotFrontUpperArm = -90; //-90
				
				if (rotFrontUpperArm <= -180) {
					rotFrontUpperArm = rotFrontUpperArm + 360;
				}
				if (rotBackUpperArm <= -180) {
					rotBackUpperArm = rotBackUpperArm + 360;
				}
				
				newrotFrontUpperArm12 = rotFrontUpperArm +((newrotFrontUpperArm - rotFrontUpperArm)/2);
				
				
				newrotBackUpperArm12 = rotBackUpperArm +((newrotBackUpperArm - rotBackUpperArm)/2);
				
				
				newrotHead = 0;      //0
				newrotMidBody = -10;
				newrotLowerBody = -10;
				Debug.Log ("Release");
				timerMultiplier = 2;
				timer = 0.0f;

				
			}
		}
		// Outside a landing, joints are only driven until the blend reaches 1. After that the last
		// targets stay on the joints.
		if (timer <= 1 && isLanding == false) {
		 Crouch ();
		}	
		if (isLanding == true){
			// During a landing, Crouch runs every frame even past 1, which the Lerp calls clamp,
			// because it also levels the feet each frame.
			Crouch ();
			checkHeightLanding();
		}
	}

	/// <summary>
	/// Exactly two layouts exist. If the back hand is not already at 1, the back limbs take orders
	/// 1 to 6 and the front limbs 12 to 17. Otherwise the two sides trade places. The torso, head
	/// and jaw keep 7 to 11 in both layouts.
	/// </summary>
	public void SwitchSortingLayerBody(){
		if(backhandsp.sortingOrder != 1){
			backhandsp.sortingOrder = 1;
			backupperarmsp.sortingOrder = 2;
			backforearmsp.sortingOrder = 3;
			backupperlegsp.sortingOrder =4;
			backcalfsp.sortingOrder = 5;
			backfootsp.sortingOrder = 6;
			lowerbacksp.sortingOrder = 8;
			midbacksp.sortingOrder = 7;
			neckchestsp.sortingOrder = 9;
			headsp.sortingOrder =10;
			jawsp.sortingOrder = 11;
			frontupperlegsp.sortingOrder = 12;
			frontcalfsp.sortingOrder = 13;
			frontfootsp.sortingOrder =14;
			frontarmsp.sortingOrder =15;
			fronthandsp.sortingOrder =16;
			frontforearmsp.sortingOrder =17;
		}else{
			backhandsp.sortingOrder = 17;
			backupperarmsp.sortingOrder = 16;
			backforearmsp.sortingOrder = 15;
			backupperlegsp.sortingOrder =12;
			backcalfsp.sortingOrder = 13;
			backfootsp.sortingOrder = 14;
			lowerbacksp.sortingOrder = 8;
			midbacksp.sortingOrder = 7;
			neckchestsp.sortingOrder = 9;
			headsp.sortingOrder =10;
			jawsp.sortingOrder = 11;
			frontupperlegsp.sortingOrder = 6;
			frontcalfsp.sortingOrder = 5;
			frontfootsp.sortingOrder =4;
			frontarmsp.sortingOrder =3;
			fronthandsp.sortingOrder =2;
			frontforearmsp.sortingOrder =1;
		}
	}

	public void checkHeightLanding(){
			// Casts straight down from RayPointFoot, at most 100 units, against mask. The return
			// value is not checked, so the height test uses whatever raycastHit holds. DrawRay
			// only draws the hit normal in the editor.
			Physics.Raycast (RayPointFoot.transform.position,(Vector3.down * 100), out raycastHit, 100.0f, mask);
			Debug.DrawRay (raycastHit.point, raycastHit.normal*10, Color.white,5);
		
			// A foot more than 1 unit above the ground and falling faster than 3.5 means the body
			// bounced back into the air. It is then put back into the step 5 release pose instead
			// of continuing the landing.
			if(RayPointFoot.transform.position.y - raycastHit.point.y > 1){	
				if(frontFoot.GetComponent<Rigidbody>().velocity.y < -3.5f){
					// Set to 5, so the next press advances to 6 and takes the wave branch in
					// Update.
					step = 5;
					UnFreezeFreezeFootRotation();
					SetCurrentRot();
					newrotFrontCalf = 40;  //40
					newrotbackCalf = 40;   //40
					newrotFrontFemur = -40; //-40
					newrotbackFemur = -40;  //-40
					newrotbackFoot = 0;
					newrotFrontFoot = 0;     //0
					newrotFrontHand = 0;   //0;
					newrotBackHand = 0;    //0;
					newrotFrontForeArm = -30;    //-30
					newrotBackForearm = -30;  //-30
					newrotBackUpperArm = -90; //-90
					newrotFrontUpperArm = -90; //-90
					
					if (rotFrontUpperArm <= -180) {
						rotFrontUpperArm = rotFrontUpperArm + 360;
					}
					if (rotBackUpperArm <= -180) {
						rotBackUpperArm = rotBackUpperArm + 360;
					}
					
					newrotFrontUpperArm12 = rotFrontUpperArm +((newrotFrontUpperArm - rotFrontUpperArm)/2);
					
					
					newrotBackUpperArm12 = rotBackUpperArm +((newrotBackUpperArm - rotBackUpperArm)/2);
					
					
					newrotHead = 0;      //0
					newrotMidBody = -10;
					newrotLowerBody = -10;
					Debug.Log ("Release Again");
					timerMultiplier = 2;
					timer = 0.0f;
					// Clearing isLanding stops Update's landing branch and the settle check.
					// Crouch then runs through the timer-limited path.
					isLanding = false;
					isCrashing = false;
					isReadyToLand = true;
				}
			}
	}

	/// <summary>
	/// Returns the slope under RayPointFoot as the angle between world up and the hit normal, from
	/// 0 to 180 degrees. It is negative when the normal leans toward -x. For example, a normal of
	/// (-0.5, 0.87) gives -30.
	/// </summary>
	public float GetNormalAngle(){
		Physics.Raycast (RayPointFoot.transform.position,(Vector3.down * 100), out raycastHit, 100.0f, mask);
		Debug.DrawRay (raycastHit.point, raycastHit.normal*10, Color.white,5);
		float angle = Vector3.Angle (Vector3.up, raycastHit.normal);

		if(raycastHit.normal.x < 0){
			angle = -angle;
		}

		return angle;
	}

	/// <summary>
	/// Matches both foot targets to the slope, with the sign flipped when facing left. Each
	/// GetNormalAngle call casts its own ray.
	/// </summary>
	public void SetInitialFootRotation(){
		if(facingRight){
			newrotFrontFoot = GetNormalAngle();
			newrotbackFoot = GetNormalAngle();			
		}else{
			newrotFrontFoot = -GetNormalAngle();
			newrotbackFoot = -GetNormalAngle();		
		}

		timer = 0.0f;
		// At 100 per second the blend reaches 1 after about 0.01 s, so the feet take the slope
		// almost at once.
		timerMultiplier = 100;

		// The direct snap needs gameScript and its Player object to exist. When it runs, the feet
		// are turned to the slope (yaw 180 with +angle when facing left, yaw 0 with -angle when
		// facing right) and then locked.
		if(gameScript && gameScript.Player){
			Debug.Log(gameScript.Player.transform.rotation.eulerAngles);
			if(!facingRight){
				backFoot.GetComponent<Rigidbody>().MoveRotation(Quaternion.Euler(0, 180, GetNormalAngle()));
				frontFoot.GetComponent<Rigidbody>().MoveRotation(Quaternion.Euler(0, 180, GetNormalAngle()));
			}else{
				backFoot.GetComponent<Rigidbody>().MoveRotation(Quaternion.Euler(0, 0, -GetNormalAngle()));
				frontFoot.GetComponent<Rigidbody>().MoveRotation(Quaternion.Euler(0, 0, -GetNormalAngle()));
			}
			FreezeFootRotation ();
		}
		
	}

	/// <summary>
	/// Locks Z position and all rotation, so the feet hold their current angle.
	/// </summary>
	public void FreezeFootRotation(){
		frontFoot.GetComponent<Rigidbody>().constraints =   RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;
		backFoot.GetComponent<Rigidbody>().constraints =   RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;
	}

	/// <summary>
	/// Keeps Z position and X/Y rotation locked and frees only rotation about Z, the plane the body
	/// moves in. step 1 and checkHeightLanding call this before feet must tilt.
	/// </summary>
	public void UnFreezeFreezeFootRotation(){
		frontFoot.GetComponent<Rigidbody>().constraints =  RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;
		backFoot.GetComponent<Rigidbody>().constraints =  RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;	
	}

	/// <summary>
	/// Advances timer, then blends every joint from its recorded angle to its target. The two
	/// facing branches set the joints the same way. They differ only in the level orientation the
	/// feet are snapped toward during a landing: yaw 0 or yaw 180.
	/// </summary>
	void Crouch(){
		timer = timer + Time.deltaTime*timerMultiplier;
		
		if (facingRight == true) {
			
			frontFemur.targetRotation = Quaternion.Lerp (Quaternion.Euler (rotFrontFemur, 0, 0), Quaternion.Euler (newrotFrontFemur, 0, 0), timer);
			backFemur.targetRotation = Quaternion.Lerp (Quaternion.Euler (rotbackFemur, 0, 0), Quaternion.Euler (newrotbackFemur, 0, 0), timer);
			frontCalf.targetRotation = Quaternion.Lerp (Quaternion.Euler (rotFrontCalf, 0, 0), Quaternion.Euler (newrotFrontCalf, 0, 0), timer);
			backCalf.targetRotation = Quaternion.Lerp (Quaternion.Euler (rotbackCalf, 0, 0), Quaternion.Euler (newrotbackCalf, 0, 0), timer);
			
			if (isLanding == true) {	
				Debug.Log(facingRight);
				// While landing and the front foot is not level, Z rotation is briefly unlocked
				// and the foot bodies are rotated part way to level, then fully locked again.
				// Rigidbody rotation can therefore change only inside this window.
				if(frontFoot.GetComponent<Rigidbody>().rotation != Quaternion.Euler(0,0,0) ){
					frontFoot.GetComponent<Rigidbody>().constraints =    RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;
					backFoot.GetComponent<Rigidbody>().constraints =   RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;
					backFoot.GetComponent<Rigidbody>().MoveRotation(Quaternion.Lerp (Quaternion.Euler (rotbackFoot, 0, 0), Quaternion.Euler (0, 0, 0), timer));
					frontFoot.GetComponent<Rigidbody>().MoveRotation(Quaternion.Lerp (Quaternion.Euler (rotFrontFoot, 0, 0), Quaternion.Euler (0, 0, 0), timer));
					frontFoot.GetComponent<Rigidbody>().constraints =   RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;
					backFoot.GetComponent<Rigidbody>().constraints =   RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;
				}
			} else {
				
				
				
			}		
			frontFoot.targetRotation = Quaternion.Lerp (Quaternion.Euler (rotFrontFoot, 0, 0), Quaternion.Euler (newrotFrontFoot, 0, 0), timer);
			backFoot.targetRotation = Quaternion.Lerp (Quaternion.Euler (rotbackFoot, 0, 0), Quaternion.Euler (newrotbackFoot, 0, 0), timer);
			
			
			frontHand.targetRotation = Quaternion.Lerp (Quaternion.Euler (rotFrontHand, 0, 0), Quaternion.Euler (newrotFrontHand, 0, 0), timer);
			backHand.targetRotation = Quaternion.Lerp (Quaternion.Euler (rotBackHand, 0, 0), Quaternion.Euler (newrotBackHand, 0, 0), timer);
			
			frontForearm.targetRotation = Quaternion.Lerp (Quaternion.Euler (rotFrontForeArm, 0, 0), Quaternion.Euler (newrotFrontForeArm, 0, 0), timer);
			backForearm.targetRotation = Quaternion.Lerp (Quaternion.Euler (rotBackForearm, 0, 0), Quaternion.Euler (newrotBackForearm, 0, 0), timer);
			
			// The upper arms go in two legs. Timer 0 to 0.5 runs from the start to the midpoint at
			// twice the speed, and 0.5 to 1 runs from the midpoint to the target. For example,
			// timer 0.75 is halfway along the second leg.
			if (timer < 0.5) {
				frontUpperarm.targetRotation = Quaternion.Lerp (Quaternion.Euler (rotFrontUpperArm, 0, 0), Quaternion.Euler (newrotFrontUpperArm12, 0, 0), timer * 2);
				
				backUpperarm.targetRotation = Quaternion.Lerp (Quaternion.Euler (rotBackUpperArm, 0, 0), Quaternion.Euler (newrotBackUpperArm12, 0, 0), timer * 2);
			} else {
				frontUpperarm.targetRotation = Quaternion.Lerp (Quaternion.Euler (newrotFrontUpperArm12, 0, 0), Quaternion.Euler (newrotFrontUpperArm, 0, 0), (timer - 0.5f) * 2);
				
				backUpperarm.targetRotation = Quaternion.Lerp (Quaternion.Euler (newrotBackUpperArm12, 0, 0), Quaternion.Euler (newrotBackUpperArm, 0, 0), (timer - 0.5f) * 2);
			}
			
			head.targetRotation = Quaternion.Lerp (Quaternion.Euler (rotHead, 0, 0), Quaternion.Euler (newrotHead, 0, 0), timer);
			midBody.targetRotation = Quaternion.Lerp (Quaternion.Euler (rotMidBody, 0, 0), Quaternion.Euler (newrotMidBody, 0, 0), timer);
			lowerBody.targetRotation = Quaternion.Lerp (Quaternion.Euler (rotLowerBody, 0, 0), Quaternion.Euler (newrotLowerBody, 0, 0), timer);
			
		} else {
			
			//Left facing
			frontFemur.targetRotation = Quaternion.Lerp (Quaternion.Euler (rotFrontFemur, 0, 0), Quaternion.Euler (newrotFrontFemur, 0, 0), timer);
			backFemur.targetRotation = Quaternion.Lerp (Quaternion.Euler (rotbackFemur, 0, 0), Quaternion.Euler (newrotbackFemur, 0, 0), timer);
			frontCalf.targetRotation = Quaternion.Lerp (Quaternion.Euler (rotFrontCalf, 0, 0), Quaternion.Euler (newrotFrontCalf, 0, 0), timer);
			backCalf.targetRotation = Quaternion.Lerp (Quaternion.Euler (rotbackCalf, 0, 0), Quaternion.Euler (newrotbackCalf, 0, 0), timer);
			
			if (isLanding == true) {				
				// Level for a left-facing body means yaw 180, the same orientation
				// SetInitialFootRotation gives left-facing feet.
				if(frontFoot.GetComponent<Rigidbody>().rotation != Quaternion.Euler(0,180,0) ){
					frontFoot.GetComponent<Rigidbody>().constraints =    RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;
					backFoot.GetComponent<Rigidbody>().constraints =   RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;
					
					backFoot.GetComponent<Rigidbody>().MoveRotation(Quaternion.Lerp (Quaternion.Euler (rotbackFoot, 180, 0), Quaternion.Euler (0, 180, 0), timer));
					frontFoot.GetComponent<Rigidbody>().MoveRotation(Quaternion.Lerp (Quaternion.Euler (rotFrontFoot, 180, 0), Quaternion.Euler (0, 180, 0), timer));
				
					frontFoot.GetComponent<Rigidbody>().constraints =   RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;
					backFoot.GetComponent<Rigidbody>().constraints =   RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;
				}
			} else {
				
			}		
			frontFoot.targetRotation = Quaternion.Lerp (Quaternion.Euler (rotFrontFoot, 0, 0), Quaternion.Euler (newrotFrontFoot, 0, 0), timer);
			backFoot.targetRotation = Quaternion.Lerp (Quaternion.Euler (rotbackFoot, 0, 0), Quaternion.Euler (newrotbackFoot, 0, 0), timer);
			
			frontHand.targetRotation = Quaternion.Lerp (Quaternion.Euler (rotFrontHand, 0, 0), Quaternion.Euler (newrotFrontHand, 0, 0), timer);
			backHand.targetRotation = Quaternion.Lerp (Quaternion.Euler (rotBackHand, 0, 0), Quaternion.Euler (newrotBackHand, 0, 0), timer);
			
			frontForearm.targetRotation = Quaternion.Lerp (Quaternion.Euler (rotFrontForeArm, 0, 0), Quaternion.Euler (newrotFrontForeArm, 0, 0), timer);
			backForearm.targetRotation = Quaternion.Lerp (Quaternion.Euler (rotBackForearm, 0, 0), Quaternion.Euler (newrotBackForearm, 0, 0), timer);
			
			if (timer < 0.5) {
				frontUpperarm.targetRotation = Quaternion.Lerp (Quaternion.Euler (rotFrontUpperArm, 0, 0), Quaternion.Euler (newrotFrontUpperArm12, 0, 0), timer * 2);
				
				backUpperarm.targetRotation = Quaternion.Lerp (Quaternion.Euler (rotBackUpperArm, 0, 0), Quaternion.Euler (newrotBackUpperArm12, 0, 0), timer * 2);
			} else {
				frontUpperarm.targetRotation = Quaternion.Lerp (Quaternion.Euler (newrotFrontUpperArm12, 0, 0), Quaternion.Euler (newrotFrontUpperArm, 0, 0), (timer - 0.5f) * 2);
				
				backUpperarm.targetRotation = Quaternion.Lerp (Quaternion.Euler (newrotBackUpperArm12, 0, 0), Quaternion.Euler (newrotBackUpperArm, 0, 0), (timer - 0.5f) * 2);
			}
			
			head.targetRotation = Quaternion.Lerp (Quaternion.Euler (rotHead, 0, 0), Quaternion.Euler (newrotHead, 0, 0), timer);
			midBody.targetRotation = Quaternion.Lerp (Quaternion.Euler (rotMidBody, 0, 0), Quaternion.Euler (newrotMidBody, 0, 0), timer);
			lowerBody.targetRotation = Quaternion.Lerp (Quaternion.Euler (rotLowerBody, 0, 0), Quaternion.Euler (newrotLowerBody, 0, 0), timer);
			
		}
	}

	/// <summary>
	/// localEulerAngles.z lies in [0, 360), so each value stored here lies in (-360, 0]. Only the
	/// upper-arm values are wrapped later, by the pose setters.
	/// </summary>
	void SetCurrentRot(){
		rotFrontFemur = -frontFemur.transform.localEulerAngles.z;  
		rotbackFemur = -backFemur.transform.localEulerAngles.z;
		rotFrontCalf = -frontCalf.transform.localEulerAngles.z;
		rotbackCalf = -backCalf.transform.localEulerAngles.z;
		rotbackFoot = -backFoot.transform.localEulerAngles.z;
		rotFrontFoot =  -frontFoot.transform.localEulerAngles.z;
		rotFrontHand = -frontHand.transform.localEulerAngles.z;
		rotBackHand = -backHand.transform.localEulerAngles.z;		
		rotFrontForeArm = -frontForearm.transform.localEulerAngles.z;
		rotBackForearm = -backForearm.transform.localEulerAngles.z;		
		rotFrontUpperArm = -frontUpperarm.transform.localEulerAngles.z;
		rotBackUpperArm = -backUpperarm.transform.localEulerAngles.z;	
		rotHead = -head.transform.localEulerAngles.z;
		rotMidBody = -midBody.transform.localEulerAngles.z;
		rotLowerBody = -lowerBody.transform.localEulerAngles.z;	
	}

	/// <summary>
	/// Makes the body limp by dropping every joint spring to 0.5 with no damping, and the upper
	/// arms to 1. JointDrive is a struct, so each assignment copies the value as it stands, and
	/// changing drive afterwards affects only later joints.
	/// </summary>
	public void Die(){
		SetCurrentRot();
		JointDrive drive = frontFemur.angularXDrive;
		drive.positionSpring = 0.5f;	
		drive.positionDamper = 0;	
		frontFemur.angularXDrive = drive;
		backFemur.angularXDrive = drive;
		frontCalf.angularXDrive = drive;
		backCalf.angularXDrive = drive;
		frontFoot.angularXDrive = drive;
		backFoot.angularXDrive = drive;
		lowerBody.angularXDrive = drive;
		midBody.angularXDrive = drive;
		frontHand.angularXDrive = drive;
		backHand.angularXDrive = drive;
		frontForearm.angularXDrive = drive;
		backForearm.angularXDrive = drive;
		drive.positionSpring = 1;
		frontUpperarm.angularXDrive = drive;
		backUpperarm.angularXDrive = drive;
		drive.positionSpring = 0.5f;
		head.angularXDrive = drive;
		Debug.Log("SpringSetDie");
	}

	
	/// <summary>
	/// Puts spring on the feet, hands, forearms and upper arms, 250 on the torso and thighs, 150 on
	/// the calves and 50 on the head, all with damper 10. The other drive fields are copied from
	/// the front thigh's drive.
	/// </summary>
	public void SetPositionSpringLanding(float spring){	
		SetCurrentRot();
		JointDrive drive = frontFemur.angularXDrive;
		drive.positionSpring = spring;
		drive.positionDamper = 10;
		
		frontFoot.angularXDrive = drive;
		backFoot.angularXDrive = drive;
		frontHand.angularXDrive = drive;
		backHand.angularXDrive = drive;
		frontForearm.angularXDrive = drive;
		backForearm.angularXDrive = drive;
		drive.positionSpring = spring;
		frontUpperarm.angularXDrive = drive;
		backUpperarm.angularXDrive = drive;
		drive.positionSpring = 250;
		lowerBody.angularXDrive = drive;
		midBody.angularXDrive = drive;
		frontFemur.angularXDrive = drive;
		backFemur.angularXDrive = drive;
		drive.positionSpring = 150;
		frontCalf.angularXDrive = drive;
		backCalf.angularXDrive = drive;
		drive.positionSpring = 50;
		head.angularXDrive = drive;
	}
	/// <summary>
	/// Sets a straight standing pose for the legs, arms, head and torso. The foot targets keep
	/// their previous values. This does not set isLanding.
	/// </summary>
	public void Land(){
			
			SetCurrentRot ();
			
			newrotFrontCalf = 0;
			newrotbackCalf = 0;
			newrotFrontFemur = 0;
			newrotbackFemur = 0;
			
			// Must come before the foot lines below. It sets the feet to 60/10, and those lines
			// then override the feet with 160/11. Reversing the order would leave the feet soft.
			SetPositionSpringLanding (60);
			// Locks foot rotation for the landing. Crouch's landing branch briefly unlocks it to
			// level the feet.
			frontFoot.gameObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;
			backFoot.gameObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;
			JointDrive drive = frontFoot.angularXDrive;
			drive.positionSpring = 160;
			drive.positionDamper = 11;
			
			frontFoot.angularXDrive = drive;
			backFoot.angularXDrive = drive;
			
			newrotFrontHand = 0;
			newrotBackHand = 0;
			newrotFrontForeArm = 0;
			newrotBackForearm = 0;		
			
			newrotBackUpperArm = 0;
			newrotFrontUpperArm = 0;
			
			if (rotFrontUpperArm <= -180) {
				rotFrontUpperArm = rotFrontUpperArm + 360;
			}
			if (rotBackUpperArm <= -180) {
				rotBackUpperArm = rotBackUpperArm + 360;
			}
			
			newrotFrontUpperArm12 = rotFrontUpperArm +((newrotFrontUpperArm - rotFrontUpperArm)/2);
			
			newrotBackUpperArm12 = rotBackUpperArm +((newrotBackUpperArm - rotBackUpperArm)/2);

			newrotHead = 0;      //0
			newrotMidBody = 0;  //0
			newrotLowerBody = 0; //0
				
			Debug.Log ("Land");
			
			// A multiplier of 1 spreads the landing pose over about one second.
			timerMultiplier = 1f;
			timer = 0.0f;
			
	}

	/// <summary>
	/// Waits one frame and does nothing else.
	/// </summary>
	public IEnumerator FootLandingSpring(){
		yield return null;
	}

	void Stand(){

	}

	public void SetAtSpawn(int SpawnNum){
	
	}
	
	/// <summary>
	/// Targets: legs straight and folded forward at the hips, forearms bent (the front slightly
	/// more), head forward. Reached in about 0.33 s at multiplier 3. Chosen by move1Num 1 or
	/// move2Num 2.
	/// </summary>
	public void Pike(){
		SetCurrentRot();
		newrotFrontCalf = 0;
		newrotbackCalf = 0;
		newrotFrontFemur = -110;
		newrotbackFemur = -110;
		newrotbackFoot = 10;
		newrotFrontFoot = 10;
		newrotFrontHand = 0;
		newrotBackHand = 0;
		newrotFrontForeArm = -105;
		newrotBackForearm = -95;
		newrotBackUpperArm = -25;
		newrotFrontUpperArm = -25;
		if (rotFrontUpperArm <= -180) {
			rotFrontUpperArm = rotFrontUpperArm + 360;
		}
		if (rotBackUpperArm <= -180) {
			rotBackUpperArm = rotBackUpperArm + 360;
		}
		newrotFrontUpperArm12 = rotFrontUpperArm +((newrotFrontUpperArm - rotFrontUpperArm)/2);
		
		newrotBackUpperArm12 = rotBackUpperArm +((newrotBackUpperArm - rotBackUpperArm)/2);
		newrotHead = 30;
		newrotMidBody = -20;
		newrotLowerBody = -12;
		Debug.Log ("Pike");
		timerMultiplier = 3;
		timer = 0.0f;
	}

	/// <summary>
	/// Targets: knees and hips deeply folded, forearms bent toward the body. Reached in about 0.38
	/// s at multiplier 2.6. Chosen by move1Num 0 or move2Num 1.
	/// </summary>
	void Tuck(){
		SetCurrentRot();
		newrotFrontCalf = 130;
		newrotbackCalf = 130;
		newrotFrontFemur = -140;
		newrotbackFemur = -140;
		newrotbackFoot = 0;
		newrotFrontFoot = 0;     //0
		newrotFrontHand = 0;   //0;
		newrotBackHand = 0;    //0;
		newrotFrontForeArm = -120;
		newrotBackForearm = -120;
		newrotBackUpperArm = 0;
		newrotFrontUpperArm = 0;
		
		if (rotFrontUpperArm <= -180) {
			rotFrontUpperArm = rotFrontUpperArm + 360;
		}
		if (rotBackUpperArm <= -180) {
			rotBackUpperArm = rotBackUpperArm + 360;
		}
		
		newrotFrontUpperArm12 = rotFrontUpperArm +((newrotFrontUpperArm - rotFrontUpperArm)/2);
		
		newrotBackUpperArm12 = rotBackUpperArm +((newrotBackUpperArm - rotBackUpperArm)/2);
		
		newrotHead = 10;      //10
		newrotMidBody = -20;
		newrotLowerBody = -22;
		Debug.Log ("Tuck");
		timerMultiplier = 2.6f;
		timer = 0.0f;
	}

	/// <summary>
	/// Targets: the only move with split thighs, the front at 20 and the back at -110. The upper
	/// arms also swing opposite ways, 25 and -25. Reached in about 0.33 s. Chosen by move1Num 2 or
	/// move2Num 3.
	/// </summary>
	void Scissor(){
		SetCurrentRot();
		newrotFrontCalf = 90;
		newrotbackCalf = 25;
		newrotFrontFemur = 20;
		newrotbackFemur = -110;
		newrotbackFoot = -25;
		newrotFrontFoot = 0;
		newrotFrontHand = -15;
		newrotBackHand = -15;
		newrotFrontForeArm = -70;
		newrotBackForearm = -70;
		newrotBackUpperArm = 25;
		newrotFrontUpperArm = -25;
		
		if (rotFrontUpperArm <= -180) {
			rotFrontUpperArm = rotFrontUpperArm + 360;
		}
		if (rotBackUpperArm <= -180) {
			rotBackUpperArm = rotBackUpperArm + 360;
		}
		
		newrotFrontUpperArm12 = rotFrontUpperArm +((newrotFrontUpperArm - rotFrontUpperArm)/2);
		
		newrotBackUpperArm12 = rotBackUpperArm +((newrotBackUpperArm - rotBackUpperArm)/2);
		newrotHead = -45;
		newrotMidBody = -15;
		newrotLowerBody = -15;
		Debug.Log ("Scissor");
		timerMultiplier = 3;
		timer = 0.0f;
	}
	
	/// <summary>
	/// Targets: arms at 90, feet at 80, torso bent back to 25, head back. Reached in about 0.5 s.
	/// Chosen by move1Num 3 or move2Num 4.
	/// </summary>
	void Layout(){
		SetCurrentRot();
		newrotFrontCalf = 90;
		newrotbackCalf = 90;
		newrotFrontFemur = 15;
		newrotbackFemur = 15;
		newrotbackFoot = 80;
		newrotFrontFoot = 80;
		newrotFrontHand = -15;
		newrotBackHand = -15;
		newrotFrontForeArm = -30;
		newrotBackForearm = -30;
		newrotBackUpperArm = 90;
		newrotFrontUpperArm = 90;
		
		if (rotFrontUpperArm <= -180) {
			rotFrontUpperArm = rotFrontUpperArm + 360;
		}
		if (rotBackUpperArm <= -180) {
			rotBackUpperArm = rotBackUpperArm + 360;
		}
		
		newrotFrontUpperArm12 = rotFrontUpperArm +((newrotFrontUpperArm - rotFrontUpperArm)/2);
		
		newrotBackUpperArm12 = rotBackUpperArm +((newrotBackUpperArm - rotBackUpperArm)/2);
		newrotHead = -45;
		newrotMidBody = 25;
		newrotLowerBody = 25;
		Debug.Log ("Layout");
		timerMultiplier = 2;
		timer = 0.0f;
	}
	/// <summary>
	/// Targets: a nearly straight body with hands at 25 and feet at -20. Reached in about 0.5 s.
	/// Chosen by move1Num 4 or move2Num 5.
	/// </summary>
	void Board(){
		SetCurrentRot();
		newrotFrontCalf = 0;
		newrotbackCalf = 0;
		newrotFrontFemur = 0;
		newrotbackFemur = -0;
		newrotbackFoot = -20;
		newrotFrontFoot = -20;
		newrotFrontHand = 25;
		newrotBackHand = 25;
		newrotFrontForeArm = 0;
		newrotBackForearm = -0;
		newrotBackUpperArm = 0;
		newrotFrontUpperArm = 0;
		
		if (rotFrontUpperArm <= -180) {
			rotFrontUpperArm = rotFrontUpperArm + 360;
		}
		if (rotBackUpperArm <= -180) {
			rotBackUpperArm = rotBackUpperArm + 360;
		}
		
		newrotFrontUpperArm12 = rotFrontUpperArm +((newrotFrontUpperArm - rotFrontUpperArm)/2);
		
		newrotBackUpperArm12 = rotBackUpperArm +((newrotBackUpperArm - rotBackUpperArm)/2);
		newrotHead = 0;      //0
		newrotMidBody = 0;  //0
		newrotLowerBody = 0; //0
		Debug.Log ("Board");
		timerMultiplier = 2;
		timer = 0.0f;
	}

	/// <summary>
	/// Only when the chest body is asleep are the listed limb, torso and head rigidbodies woken, so
	/// the crouch targets set right after step 1 take effect.
	/// </summary>
	public void WakeUp(){
		if (NeckChest.GetComponent<Rigidbody>().IsSleeping() == true) {
			backFemur.gameObject.GetComponent<Rigidbody>().WakeUp();
			frontFemur.gameObject.GetComponent<Rigidbody>().WakeUp();		
			backCalf.gameObject.GetComponent<Rigidbody>().WakeUp();
			frontCalf.gameObject.GetComponent<Rigidbody>().WakeUp();
			backFoot.gameObject.GetComponent<Rigidbody>().WakeUp();
			frontFoot.gameObject.GetComponent<Rigidbody>().WakeUp();
			NeckChest.gameObject.GetComponent<Rigidbody>().WakeUp();
			head.gameObject.GetComponent<Rigidbody>().WakeUp();
			midBody.gameObject.GetComponent<Rigidbody>().WakeUp();
			lowerBody.gameObject.GetComponent<Rigidbody> ().WakeUp ();
			backUpperarm.gameObject.GetComponent<Rigidbody>().WakeUp();
			frontUpperarm.gameObject.GetComponent<Rigidbody>().WakeUp();
			backForearm.gameObject.GetComponent<Rigidbody>().WakeUp();
			frontForearm.gameObject.GetComponent<Rigidbody>().WakeUp();
			backFoot.gameObject.GetComponent<Rigidbody>().WakeUp();
			frontFoot.gameObject.GetComponent<Rigidbody>().WakeUp();
		}		
	}
}
