/*
 * Runs a flip-trick jumping game from one component. NextJump and JumpAgain spawn the player
 * prefab at a spawn point taken from the Spawns and Finishes arrays, which SetUpGame builds from
 * tagged holders, so SetUpGame must run for a level before any jump in it. Each LateUpdate adds up
 * the body's rotation into flip counts, scores the chosen moves, and then checks for a landing on
 * the finish, a crash or a miss, each of which leads to a panel or a respawn. Best scores are kept
 * in PlayerPrefs under keys such as "L2J5" (level 2, jump 5), and the score multiplier grows with
 * each success in a row.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using DG.Tweening;
using UnityEngine.UI;
using System.Collections.Generic;

public class Game : MonoBehaviour {

	//Unlock Timer
	public int adEvents = 0;
	public int howManyUnlocks;
	public int vidsWatched = 0;
	/// <summary>
	/// Restored from PlayerPrefs "PrefsTime", which holds DateTime.ToBinary() as a decimal string;
	/// on the first run it is set to now and saved.
	/// </summary>
	public DateTime startUnlockTimer;
	public TimeSpan unlockTimeSpan;

	//Datasection
	public string levelKey = string.Empty;
	public int JumpNumber = 1;
	public int Level = 1; //Level is the starting point, has to be 1
	public int LevelOnForMenu = 1;
	/// <summary>
	/// Set from the child count of the level's spawn holder; the value 8 given in Start is replaced
	/// as soon as SetUpGame runs.
	/// </summary>
	public int jumpcount;
	public Camera1 CameraScript;
	public Jump JumpScript;
	public GameObject Player;
	public GameObject jumpFinish;
	public GameObject prefab;
	public GameObject playerHead;
	public GameObject[] Spawns;
	public GameObject[] Finishes;
	public GameObject[] objects;
	public GameObject tutorialcompletePanel;
	public int objectCount;
	public Quaternion[] transformRot;
	public Vector3[] transformPos;
	public string[] Moves1;
	public string[] Moves2;
	public int Move1 = 10;
	public int Move2 = 10;
	public Text move1label;
	public Text move2label;
	/// <summary>
	/// Index into Moves1 (0..4). move2Num indexes Moves2, where 0 is "None", so the same trick is
	/// one higher there; for example, Pike is 1 in move1Num but 2 in move2Num.
	/// </summary>
	public int move1Num = 0;
	public int move2Num = 0;
	/// <summary>
	/// Signed running total of body rotation in degrees since the spawn: positive counts toward
	/// backflips and negative toward frontflips.
	/// </summary>
	public float fliprotation;
	public float currentRotation = 0f;
	public float oldRotation = 0f;
	/// <summary>
	/// Index of the move scored last; 10 means no move yet, so the next move earns the first-frame
	/// bonus and adds to the combo text.
	/// </summary>
	public int moveNumber = 10;
	public float jumpScore = 0;
	public Text rotationLabel;
	public Text scoreLabel;
	public Text comboLabel;
	public bool FirstText = true;
	public bool Measure = false;
	public bool countScore = false;
	public int Backflips = 0;
	public int Frontflips = 0;
	public bool onFinishTrigger = false;
	public float timer = 0f;
	public float scoreMultiplier = 1;
	/// <summary>
	/// Indexed [level 0..5, jump 0..9, star 0..2] and filled in Start.
	/// </summary>
	public int[,,] LevelStarScores = new int[6,10,3];
	public GameObject inGamePanel;
	public string LEADERBOARD_ID;
    public float finishTimer = 0f;

    public Sprite[] trickbuttonSprites;
	public Image move1Image;
	public Image move2Image;
	public CanvasGroup inGamePanelCG;
	public GameObject inGamePanelJumpButton;
	public LandedPanel LandedPanelScript;
	public string movesString = string.Empty;
	public string flipString = string.Empty;
	/// <summary>
	/// World-space y of the combo label, captured in Start so killComboText can put the label back
	/// after sliding it down.
	/// </summary>
	public float combolabelPoint;
    public GameObject leaderboardPanel;
    public PlayServiceCustomLBNew playServiceScript;
    public Text multiplierLabel;
    public Text highScoreLabel;
    public string key;
	public string key2;
    public Button ForwardJumpButton;
    public Button BackJumpButton;
	public CanvasGroup otherButtonsCG;
    public GameObject monolith;
	public HowToMonolith monolithScript;
    public AudioClip next;
    public AudioClip startfromtutorial;
    public AudioClip jumpcomplete;
	public ChartboostManager ChartboostManagerScript;
	public GameObject SettingsPanell;
	public GameObject LevelSelectPanel;
	public Button switchButton;
	public Button move1;
	public Button move2;

	private void Start () {
		
		//Load Unlock Stuff
		howManyUnlocks = PlayerPrefs.GetInt("howManyUnlocks");
		// An empty string means no time was saved yet.
		if (PlayerPrefs.GetString("PrefsTime") != string.Empty) {
			startUnlockTimer = DateTime.FromBinary(Convert.ToInt64(PlayerPrefs.GetString("PrefsTime")));
		} else {
			startUnlockTimer = DateTime.Now;
			PlayerPrefs.SetString ("PrefsTime", startUnlockTimer.ToBinary().ToString());
		}

		combolabelPoint = comboLabel.transform.position.y;
        LEADERBOARD_ID = "YOUR_LEADERBOARD_ID";
        inGamePanel = GameObject.Find("InGamePanel");
        // The in-game panel starts hidden; HomeButton later fades it out and hides it again.
        inGamePanel.SetActive(false);
        JumpNumber = 1;
		jumpcount = 8;
		Moves1 = new string[5];
		Moves2 = new string[6];
		Moves1[0] = "Tuck";
		Moves1[1] = "Pike";
		Moves1[2] = "Scissor";
		Moves1[3] = "Layout";
		Moves1[4] = "Board";
		Moves2[0] = "None";
		Moves2[1] = "Tuck";
		Moves2[2] = "Pike";
		Moves2[3] = "Scissor";
		Moves2[4] = "Layout";
		Moves2[5] = "Board";
		// Sets each level and jump to 200/600/1200, then the lines below lower the thresholds for
		// the first three jumps of level 0.
		for (int i = 0; i <= 5; i++) {
			for (int j = 0; j <= 9; j++) {
				for (int k = 0; k <= 2; k++) {
					if (k == 0) {
						LevelStarScores[i, j, k] = 200;
					} else if (k == 1) {
						LevelStarScores [i, j, k] = 600;
					} else {
						LevelStarScores [i, j, k] = 1200;
					}
				}
			}
		}
		LevelStarScores[0,0,0] = 200;
		LevelStarScores[0,0,1] = 300;
		LevelStarScores[0,0,2] = 400;
		LevelStarScores[0,1,0] = 200;
		LevelStarScores [0, 1, 1] = 400;
		LevelStarScores [0, 1, 2] = 600;
		LevelStarScores [0, 2, 0] = 200;
		LevelStarScores [0, 2, 1] = 500;
		LevelStarScores [0, 2, 2] = 800;
	}
	
	void Awake()
	{	

	}

	void LateUpdate () {

		if (Player) {

			// Found by name on each frame while a player exists, so the first object named
			// "NeckChest" is used.
			playerHead = GameObject.Find ("NeckChest");

		}
		
		if (playerHead) {


			// Euler z is always in [0, 360), so the change from last frame must be unwrapped
			// before it is added.
			if (JumpScript.lowerBody) {

				currentRotation = JumpScript.lowerBody.gameObject.transform.rotation.eulerAngles.z;

			}

			// Wrap going down through 0: old 10, current 350 gives 350 - 10 - 360 = -20 rather
			// than +340.
			if (currentRotation > 200 && oldRotation < 100) {

				fliprotation = fliprotation + (currentRotation - oldRotation - 360);

			} else if (currentRotation < 100 && oldRotation > 200) {

				// Wrap going up through 360: old 350, current 10 gives 360 + (10 - 350) = +20.
				fliprotation = fliprotation + (360 + (currentRotation - oldRotation));

			} else {
			
				fliprotation = fliprotation + (currentRotation - oldRotation);

			}

		oldRotation = currentRotation;
	
			
		}

		// Backflip

		if (fliprotation > 200 && JumpScript.isReadyToJump && Backflips == 0) {

			flipString = " BackFlip";
			Backflips = 1;
			jumpScore = jumpScore + 200;
			scoreLabel.text = Mathf.RoundToInt(jumpScore).ToString ();
			comboLabel.text = movesString + flipString;
		}
			if (fliprotation > 600 && JumpScript.isReadyToJump && Backflips == 1) {
				
				Debug.Log("Double");
				// Keeps the combo text in step by replacing the lower label with the higher one
				// instead of appending.
				flipString = flipString.Replace ("BackFlip", "Double Backflip");
				Backflips = 2;
				jumpScore = jumpScore + 300;
				scoreLabel.text = Mathf.RoundToInt(jumpScore).ToString ();
				comboLabel.text = movesString + flipString;
			}
			if (fliprotation > 900 && JumpScript.isReadyToJump && Backflips == 2) {
			
				Debug.Log("Triple");
				flipString = flipString.Replace ("Double Backflip", "Triple Backflip");
				Backflips = 3;
				jumpScore = jumpScore + 1000;
				comboLabel.text = movesString + flipString;
				scoreLabel.text = Mathf.RoundToInt(jumpScore).ToString ();
				
			}
		


		// Frontflip

		if (fliprotation < -200 && JumpScript.isReadyToJump && Frontflips == 0) {

			flipString = " Frontflip";
			Frontflips = 1;
			jumpScore = jumpScore + 300;
			scoreLabel.text = Mathf.RoundToInt(jumpScore).ToString ();
			comboLabel.text = movesString + flipString;
		}
		if (fliprotation < -600 && JumpScript.isReadyToJump && Frontflips == 1) {
			
			Debug.Log("Double");
			flipString = flipString.Replace ("Frontflip", "Double Frontflip");
			Frontflips = 2;
			jumpScore = jumpScore + 400;
			scoreLabel.text = Mathf.RoundToInt(jumpScore).ToString ();
			comboLabel.text = movesString + flipString;
		}
		if (fliprotation < -900 && JumpScript.isReadyToJump && Frontflips == 2) {
			
			Debug.Log("Triple");
			flipString = flipString.Replace ("Double Frontflip", "Triple Frontflip");
			Frontflips = 3;
			jumpScore = jumpScore + 1000;
			scoreLabel.text = Mathf.RoundToInt(jumpScore).ToString ();
			comboLabel.text = movesString + flipString;

		}
			// Check Score
		
		if (JumpScript.step == 3 && JumpScript.isReadyToJump || JumpScript.step == 4 && JumpScript.isReadyToJump) {
		
			if (move1Num == 0 && JumpScript.step == 3 || move2Num == 1 && JumpScript.step == 4) {
		
				// MoveScore runs before moveNumber is updated, so the first frame of a new move
				// still sees a different number and earns the 90-point bonus.
				MoveScore (0);
				if (moveNumber != 0) {
		
					if (FirstText) {
						movesString = "Tuck";
						FirstText = false;
					} else {
						movesString = movesString + " + Tuck";
					}
				}
				// The Tuck branch sets moveNumber on every frame and the other branches only on
				// change; either way the value is the same.
				moveNumber = 0;
			}
			if (move1Num == 1 && JumpScript.step == 3 || move2Num == 2 && JumpScript.step == 4) {
				MoveScore (1);
				if (moveNumber != 1) {
					if (FirstText) {
						movesString = "Pike";
						FirstText = false;
					} else {
						movesString = movesString + " + Pike";
					}
					moveNumber = 1;
				}

			}
			if (move1Num == 2 && JumpScript.step == 3 || move2Num == 3 && JumpScript.step == 4) {
				MoveScore (2);
				if (moveNumber != 2) {
					if (FirstText) {
						movesString = "Scissor";
						FirstText = false;
					} else {
						movesString = movesString + " + Scissor";
					}
					moveNumber = 2;
				}
				
			}
			if (move1Num == 3 && JumpScript.step == 3 || move2Num == 4 && JumpScript.step == 4) {
				MoveScore (3);
				if (moveNumber != 3) {
					if (FirstText) {
						movesString = "Layout";
						FirstText = false;
					} else {
						movesString = movesString + " + Layout";
					}
					moveNumber = 3;
				}
				
			}
			if (move1Num == 4 && JumpScript.step == 3 || move2Num == 5 && JumpScript.step == 4) {
				MoveScore (4);
				if (moveNumber != 4) {
					if (FirstText) {
						movesString = "Board";
						FirstText = false;
					} else {
						movesString = movesString + " + Board";
					}
					moveNumber = 4;
				}
			}

			comboLabel.text = movesString + flipString;
		}
			
			// Check for Succes 
			if (Player) {
				if (onFinishTrigger) {
                // Saving Score Here
					if (JumpScript.NeckChest.GetComponent<Rigidbody> ().velocity.magnitude < 0.02 && JumpScript.isLanding && finishTimer > 1 && !leaderboardPanel.activeSelf && JumpScript.enabled) {

					if (GooglePlayConnection.State == GPConnectionState.STATE_CONNECTED) {
						// Submits the rounded product of score and multiplier; for example, 800 ×
						// 1.5 sends 1200.
						SA_Singleton<GooglePlayManager>.instance.SubmitScoreById(LEADERBOARD_ID, Mathf.RoundToInt(jumpScore * scoreMultiplier));
					}

					Measure = false;
					countScore = false;

					// Level 0 is treated as the tutorial and shows its own panel.
					if (Level == 0) {
						StartCoroutine (tutorialCompleteSequence ());
					} else {
						StartCoroutine(jumpCompleteSequence());

					}

					Debug.Log("Success");

				}
			}
			// Check for Crash 
			if (JumpScript.NeckChest.GetComponent<Rigidbody> ().velocity.magnitude < 0.08 && JumpScript.isCrashing) {

                EnableButtons2();
                Measure = false;
                Backflips = 0;
                moveNumber = 10;



                JumpAgain(JumpNumber);
                Debug.Log("Crashed" + PlayerPrefs.GetInt("Flops", 0));

				resetmultiplier();

				//Launch Chartboost banner ad after a flip threshold
				if (PlayerPrefs.GetInt ("isAdFree") == 0 && PlayerPrefs.GetInt("Flops", 0) % 15 == 0 && PlayerPrefs.GetInt("Flops", 0) != 0) {
					Debug.Log ("FireBanner" + PlayerPrefs.GetInt("Flops", 0));
					ChartboostManagerScript.LaunchBanner ();
				}
			}
			// Check for Miss 
			if (JumpScript.NeckChest.GetComponent<Rigidbody> ().velocity.magnitude < 0.04 && JumpScript.isLanding && onFinishTrigger == false) {

				Measure = false;
                JumpAgain(JumpNumber);
                Backflips = 0;
                moveNumber = 10;
                StartCoroutine(killComboText());
                Debug.Log("Missed");
            }
		}
		if (onFinishTrigger) {
			// Counts up only while on the finish, so the one-second rule above measures the time
			// spent there; NextButtonFromSuccessPanel and StartButtonFromComplete set it back to
			// 0.
			finishTimer += Time.deltaTime;
		}

	}

	public void jumpclicked () {

		Debug.Log ("Jump Clicked");
		JumpScript.jumpclicked = true;
	}
	

	/// <summary>
	/// Disables JumpScript first so the success check in LateUpdate cannot start this again, then
	/// shows the leaderboard panel after 0.75 s.
	/// </summary>
	IEnumerator jumpCompleteSequence(){

		JumpScript.enabled = false;
		source.PlayOneShot(jumpcomplete);
        playServiceScript.LoadScore();
		inGamePanelCG.interactable = false;
		inGamePanelJumpButton.SetActive (false);

		yield return new WaitForSeconds (0.75f);

		leaderboardPanel.SetActive (true);

		yield return null;

	}
	public void startCoRoutinekilltext() {
		StartCoroutine(killComboText());

	}

	IEnumerator tutorialCompleteSequence () {

		JumpScript.enabled = false;
		inGamePanelCG.interactable = false;
		inGamePanelJumpButton.SetActive (false);

		yield return new WaitForSeconds (0.75f);
		tutorialcompletePanel.SetActive(true);
		yield return null;


	}

	/// <summary>
	/// Slides the label 300 units down, turns it red and fades it over 0.8 s. After 1 s it clears
	/// the combo state and puts the label back, so a new combo starts from empty text, zero
	/// rotation and FirstText.
	/// </summary>
	IEnumerator killComboText () {

		Debug.Log ("init");
		comboLabel.transform.DOLocalMoveY (-300, 0.8f).SetEase(Ease.OutCubic);
		comboLabel.DOColor (Color.red, 0.4f);
		comboLabel.DOFade (0, 0.8f);
		yield return new WaitForSeconds (1f);
		comboLabel.text = string.Empty;
		comboLabel.transform.position = new Vector3 (comboLabel.transform.position.x, combolabelPoint);
		comboLabel.color = Color.white;
		comboLabel.DOFade (1, 0.01f);
		movesString = string.Empty;
		flipString = string.Empty;
		fliprotation = 0;
		FirstText = true;

	}

	public void resetcombolabletext () {

		Debug.Log ("Here");
		comboLabel.text = string.Empty;

	}

	public void SwitchCameras() {

		CameraScript.gameObject.GetComponent<MenuCamera>().enabled = false;
		CameraScript.enabled = true;
		
	}

	public void addtomultiplier () {

		multiplierLabel.transform.localScale = Vector3.one;
		multiplierLabel.text = scoreMultiplier.ToString () + "X";
		// Punches by twice the scale it was just set to; resetMultiLabel, two seconds later, puts
		// the scale back to one in case the punch has not settled.
		iTween.PunchScale(multiplierLabel.gameObject, iTween.Hash("time", 1f, "amount", (multiplierLabel.gameObject.transform.localScale *2)));
		Invoke ("resetMultiLabel", 2);
	}

	public void resetMultiLabel () {

		multiplierLabel.gameObject.transform.localScale = Vector3.one;

	}
	public void resetmultiplier () {

		scoreMultiplier = 1;
		multiplierLabel.text = scoreMultiplier.ToString () + "X";
		multiplierLabel.gameObject.transform.DOPunchScale (Vector3.one*0.1f, 1, 10, 1);

	}


	/// <summary>
	/// Gives no points while landing or when scoring is off. A move that differs from the last
	/// earns 90 at once; holding the same move earns 40 per second from deltaTime.
	/// </summary>
	public void MoveScore(int move) {

		if (JumpScript.isLanding == false && countScore) {

			if (moveNumber != move) {
				jumpScore = jumpScore + 90;
			} else {
				jumpScore = jumpScore + Time.deltaTime * 40f;
			}
			scoreLabel.text = Mathf.RoundToInt(jumpScore).ToString();

		}

	}

	
	public void CheckOverAllHighScore() {

		// Compared after rounding. A missing key reads as 0, so the first positive score is always
		// stored.
		float Score = jumpScore * scoreMultiplier;

		if(Mathf.RoundToInt(Score) > PlayerPrefs.GetInt("OverallHighScore")) {

			PlayerPrefs.SetInt("OverallHighScore", Mathf.RoundToInt(Score));
			// Stores which jump set the overall best, in the same "L{level}J{jump}" form as the
			// per-jump keys.
			string OverallHighScoreLevel = "L" + Level +"J" + JumpNumber.ToString();
			PlayerPrefs.SetString("OverallHighScoreLevel", OverallHighScoreLevel);

		}

	}

	public void CheckOverAllHighMultiplier() {

		if (scoreMultiplier > PlayerPrefs.GetFloat("OverallHighMultiplier")) {

			PlayerPrefs.SetFloat("OverallHighMultiplier", scoreMultiplier);

		}

	}
	


	public void GetJumpScoreFromPrefs () {
		// Same key form that ScoretoPrefs writes, so the label shows that jump's stored best, or
		// 0.
		key = "L" + Level +"J" + JumpNumber.ToString();
		Debug.Log (key);
		highScoreLabel.text = "Jump High " + PlayerPrefs.GetInt(key, 0).ToString();
	}


	/// <summary>
	/// Records the overall best and then this jump's best, each only when the rounded score is
	/// higher.
	/// </summary>
	public void ScoretoPrefs() {
        float Score = jumpScore * scoreMultiplier;


		key2 = "L" + Level +"J" + JumpNumber.ToString();

		CheckOverAllHighScore();

		if (Mathf.RoundToInt(Score) > PlayerPrefs.GetInt(key2)) {
			PlayerPrefs.SetInt (key2, Mathf.RoundToInt(Score));
		}
	}

	public void ResestScoresButton() {
		// Deletes levels 0 through 6 and jumps 1 through 10, 70 keys, and then the three overall
		// records.
		for (int i = 0; i <= 6; i++) {
			for (int j = 1; j <= 10; j++) {
				PlayerPrefs.DeleteKey ("L" + i + "J" + j);
			}
		}
		PlayerPrefs.DeleteKey ("OverallHighScore");
		PlayerPrefs.DeleteKey ("OverallHighScoreLevel");
		PlayerPrefs.DeleteKey ("OverallHighMultiplier");
	}

	public void SwitchPlayerDirection() {

		// A yaw under 90 degrees counts as facing right. The turn is 180 degrees about y, with a
		// 0.1 shift along x that undoes itself on the next switch.
		if (JumpScript.NeckChest.transform.rotation.eulerAngles.y < 90f) {

			JumpScript.NeckChest.transform.rotation = Quaternion.Euler (new Vector3(0f, 180f, 0f));
			JumpScript.NeckChest.transform.position = JumpScript.NeckChest.transform.position + new Vector3(0.1f, 0, 0);

		} else {


			JumpScript.NeckChest.transform.rotation = Quaternion.Euler (new Vector3(0f, 0f, 0f));
			JumpScript.NeckChest.transform.position = JumpScript.NeckChest.transform.position - new Vector3(0.1f, 0, 0);

		}
		Debug.Log (JumpScript.facingRight);
		JumpScript.facingRight = !JumpScript.facingRight;
		Debug.Log (JumpScript.facingRight);

		// After the facing flag flips, these Jump methods are called again so they run with the
		// new direction.
		JumpScript.GetNormalAngle ();
		JumpScript.SetInitialFootRotation ();
		JumpScript.SwitchSortingLayerBody();

	}

	public void ResetLevel() {

		SceneManager.LoadScene ("Flipman");

	}

	// Game Logic 
	public void SetUpButton() {
		
			// Switches between levels 1 and 2; from any other level it goes to 2.
			if (Level == 2) {

				Level = 1;
				SetUpGame(Level);

			} else {

				Level = 2;
				SetUpGame(Level);
			}	
	}
	
	public void SetUpSkyColour () {

		Color ColorBlue;
		Color ColorPurple;

		// Colours are parsed from HTML hex strings; if parsing fails, the out value is left as
		// default.
		ColorUtility.TryParseHtmlString("#7F7F7FFF", out ColorBlue);
		ColorUtility.TryParseHtmlString("#CA4141FF", out ColorPurple);

		// Tints over 3 seconds: levels 1 to 3 get one colour and 4 to 6 the other. Any other
		// level, such as 0, keeps the current tint.
		if (Level == 1 || Level == 2 || Level == 3) {

		RenderSettings.skybox.DOColor (ColorBlue, "_Tint", 3);

		}

		if (Level == 4 || Level == 5 || Level == 6) {
		
			RenderSettings.skybox.DOColor (ColorPurple, "_Tint", 3);


		}
	}
	
	/// <summary>
	/// The parameter hides the Level field, so callers set the field themselves before calling.
	/// Holders are found by tags such as "Level3Spawn" and "Level3Finish".
	/// </summary>
	public void SetUpGame(int Level) {

		if (Player) {
			Destroy(Player.gameObject);
		}
		SetUpSkyColour ();
		string SpawnsName = "Level" + Level + "Spawn";
		string FinishesName = "Level" + Level + "Finish";

		GameObject FinishHolder; 
		FinishHolder = GameObject.FindGameObjectWithTag(FinishesName);
		GameObject SpawnHolder; 
		SpawnHolder = GameObject.FindGameObjectWithTag(SpawnsName);
		FirstText = true;
		Debug.Log (Level);
		// The jump count comes from the spawn holder's children. The finish holder needs at least
		// as many FinishTrigger components, or the loop below indexes past its array.
		jumpcount = SpawnHolder.transform.childCount;
		Debug.Log (jumpcount);
		Spawns = new GameObject[jumpcount];
		Finishes = new GameObject[jumpcount];
		// Passing true includes inactive finishes, which NextJump keeps hidden. Spawn i is paired
		// with finish i in the order the component search returns them.
		FinishTrigger[] FinishTriggerArray = FinishHolder.GetComponentsInChildren<FinishTrigger>(true);
		SpawnTag[] SpawnTagArray = SpawnHolder.GetComponentsInChildren<SpawnTag> ();
		for(int i = 0; i < jumpcount; i++) {
			Finishes[i] = FinishTriggerArray[i].gameObject;
			Spawns[i] = SpawnTagArray[i].gameObject;
		}

	}

	public void BackButton() {

		resetmultiplier ();
		// Within a level it steps back one jump. At level 1, jump 1 it only restarts the jump.
		// Otherwise it goes to jump 10 of the level before.
		if (JumpNumber > 1) {

			KillFinish ();
			JumpNumber = JumpNumber - 1;
			NextJump (JumpNumber);


		} else if (Level == 1) {
            ResetJumpButton();

		} else {
			KillFinish ();
			Level = Level - 1;
			JumpNumber = 10;
			SetUpGame (Level);
			NextJump (JumpNumber);
        }
		
	}

	public void NextButton() {
		
		string key = "L" + Level + "J" + JumpNumber;

		// check, whether the next level is unlocked
		if (PlayerPrefs.GetInt (key) != 0) {

			resetmultiplier ();
			// Jumps 1 to 9 advance within the level. Jump 10 moves to the next level, and level 6
			// wraps back to level 1.
			if (JumpNumber <= 9) {

				JumpNumber++;
				NextJump (JumpNumber);

			} else {
				if (Level == 6) {

					KillFinish ();
					Level = 1;
					JumpNumber = 1;
					SetUpGame (Level);
					NextJump (JumpNumber);

				} else {
					KillFinish ();
					Level++;
					JumpNumber = 1;
					SetUpGame (Level);
					NextJump (JumpNumber);
				}
			}

		}
	}
    public void ButtonCheckForward()
    {
        if (JumpNumber <= 9)
        {
            // Looks at whether the next jump's key exists at all, not at its value. At jump 10 the
            // button is left as it is.
            string key = "L" + Level + "J" + (JumpNumber + 1);
            if (PlayerPrefs.HasKey(key))
            {
                ForwardJumpButton.interactable = true;
            }else
            {
                ForwardJumpButton.interactable = false;
            }
        } else
        {
            return;
        }

    }



    public void SetLeaderboardFalse () {

        leaderboardPanel.SetActive (false);

	}

	public void SetCompletePanelFalse () {

		tutorialcompletePanel.SetActive (false);

	}

	public void disableMonolith() {

		monolith.SetActive (false);

	}


	public AudioSource source {
		// Looks up the component each time it is read, so the GameObject must have an AudioSource.
		get { return GetComponent<AudioSource>(); }
	}



	// LS Panel Logic 
	public void SettingsButtonOnLevelSelect () {
	
		LevelSelectPanel.transform.DOLocalMoveY (-600, 0.75f).SetEase (Ease.OutCubic);
		SettingsPanell.SetActive (true);
		source.PlayOneShot (startfromtutorial);

	}
	public void DoneButtonFromSettings () {
	
		// The settings panel is deactivated only when its slide ends, so it stays visible while it
		// moves away.
		SettingsPanell.transform.DOLocalMoveY (600, 0.75f).SetEase (Ease.OutCubic).OnComplete (SetSettingsPanelFalse);
		LevelSelectPanel.transform.DOMove (LandedPanelScript.InSpot.transform.position, 0.5f, false).SetEase (Ease.OutCubic);
		source.PlayOneShot (startfromtutorial);

	}
	private void SetSettingsPanelFalse() {
		SettingsPanell.SetActive (false);
	}

	public void HomeButton () {

		resetmultiplier ();

		// Fades level select in over 0.5 s and the in-game panel out over 2 s; the in-game panel
		// is deactivated only when its fade ends.
		DOTween.To (() => {
			return LevelSelectPanel.GetComponent<CanvasGroup>().alpha; }, 
			x => LevelSelectPanel.GetComponent<CanvasGroup>().alpha = x, 
			1, .5f);

		DOTween.To (() => {
			return inGamePanelCG.alpha; }, 
			x => inGamePanelCG.alpha = x, 
			0, 2).OnComplete(DisableInGameScreen);

		countScore = false;
		inGamePanelCG.interactable = false;

		LevelSelectPanel.SetActive (true);
		// The player is destroyed here, and the finish for the current JumpNumber is hidden.
		Destroy (Player);
		KillFinish ();
		StartCoroutine(killComboText());

    }

	public void DisableInGameScreen () {

		inGamePanel.SetActive (false);

	}

	/// <summary>
	/// Leaves the tutorial for level 1, jump 1: it clears the flip and move state, slides the
	/// complete panel and the monolith away, and turns the in-game controls back on.
	/// </summary>
	public void StartButtonFromComplete () {

		CameraScript.isCrashing = false;
		tutorialcompletePanel.transform.DOLocalMoveY (600, 0.75f).SetEase (Ease.OutCubic).OnComplete (SetCompletePanelFalse);
		monolith.transform.DOMove (monolithScript.spot1, 1f, false);
		Invoke ("disableMonolith", 1.5f);
		source.PlayOneShot (startfromtutorial);
		Backflips = 0;
		Frontflips = 0;
		moveNumber = 10;
		comboLabel.text = string.Empty;
		// Hides the tutorial's finish before Level and the arrays are replaced, while JumpNumber
		// still indexes the old arrays.
		KillFinish ();
		Level = 1;
		SetUpGame (Level);
		NextJump (1);
		finishTimer = 0f;
		inGamePanelJumpButton.SetActive (true);
		inGamePanelCG.interactable = true;
		otherButtonsCG.interactable = true;
		
	}
		
	public void NextButtonFromSuccessPanel() {

		// Each success in a row adds 0.5: 1 → 1.5 → 2. Crash, Back, Home and Next reset it to 1.
		scoreMultiplier = scoreMultiplier + 0.5f;
		CheckOverAllHighMultiplier ();
		
		addtomultiplier ();
		CameraScript.isCrashing = false;
		source.PlayOneShot (next);
		LandedPanelScript.NextMultiplierButtonBox.GetComponent<Button> ().interactable = false;
		leaderboardPanel.transform.DOLocalMoveY (600, 0.75f).SetEase (Ease.OutCubic).OnComplete (SetLeaderboardFalse);
		// Adds both flip counts to the lifetime "Flips" total before they are reset.
		PlayerPrefs.SetInt ("Flips", PlayerPrefs.GetInt ("Flips") + Backflips);
		PlayerPrefs.SetInt ("Flips", PlayerPrefs.GetInt ("Flips") + Frontflips);
		Backflips = 0;
		Frontflips = 0;
		moveNumber = 10;
		comboLabel.text = string.Empty;
		// Advances the same way as NextButton but without the check for a stored score.
		if (JumpNumber <= 9) {
			
			JumpNumber++;
			NextJump (JumpNumber);
			
		} else {
			if (Level == 6) {
				
				KillFinish ();
				Level = 1;
				JumpNumber = 1;
				SetUpGame (Level);
				NextJump (JumpNumber);
				
			} else {
				KillFinish ();
				Level++;
				JumpNumber = 1;
				SetUpGame (Level);
				NextJump (JumpNumber);
			}
		}
		finishTimer = 0f;
		inGamePanelJumpButton.SetActive (true);
		inGamePanelCG.interactable = true;
	}

	public void KillFinish() {

		// JumpNumber must be 1..Finishes.Length, so it has to match the arrays from the current
		// SetUpGame.
		Finishes [JumpNumber-1].SetActive (false);

	}

	public void NextJump(int jumpnum) {

		// Snaps any running tweens to their end, such as the combo fade, before the state is
		// reset.
		DOTween.CompleteAll ();
		countScore = true;
		CameraScript.isCrashing = false;

		JumpNumber = jumpnum;

		Backflips = 0;
		Frontflips = 0;
		moveNumber = 10;
		comboLabel.text = string.Empty;
		flipString = string.Empty;
		movesString = string.Empty;

		// Hides and restores the old jump before spawning. ResetObjects uses the snapshot from the
		// last SetObjectTrans; before the first one, objectCount is 0, so nothing is moved.
		KillFinish ();
		ResetObjects ();

		playerHead = null;
		Destroy (Player);
		Player = Instantiate(prefab, Spawns[jumpnum-1].transform.position, Spawns[jumpnum-1].transform.rotation);
		JumpScript = Player.GetComponent<Jump>();

		// A spawn yaw under 90 degrees means facing right, the same rule SwitchPlayerDirection
		// uses.
		if (Spawns[jumpnum-1].transform.rotation.eulerAngles.y < 90f) {
			JumpScript.facingRight = true;
			
		} else {
			JumpScript.facingRight = false;
		}

		Debug.Log (JumpScript.facingRight);

		fliprotation = 0;
		FirstText = true;
		currentRotation = 0f;
		oldRotation = 0f;
		GetJumpScoreFromPrefs ();
		CameraScript.player = Player.GetComponent<Jump>().midBody.gameObject;
        playerHead = Player.GetComponent<Jump>().NeckChest;
        Debug.Log(playerHead.activeSelf);
        Measure = true;
		// Hides the previous finish; jump 1 hides the last finish of the level, the one before it
		// in a cycle. Then it shows only this jump's finish.
		if (jumpnum != 1) {

			Finishes[jumpnum-2].SetActive(false);

		} else {

			Finishes [jumpcount - 1].SetActive (false);

		}
		Finishes[jumpnum-1].SetActive(true);
		StartCoroutine (sparkleTime (2f));
		CameraScript.finish = Finishes [jumpnum - 1];
		onFinishTrigger = false;
		// Snapshots the "ForReset" objects after spawning, so JumpAgain can put them back for a
		// retry.
		SetObjectTrans ();

	}

	IEnumerator sparkleTime (float time) {

		// Needs an object tagged "Sparkle" with a ParticleSystem. It emits for the given seconds
		// and then stops.
		ParticleSystem sparkle = GameObject.FindGameObjectWithTag ("Sparkle").GetComponent<ParticleSystem>();
		Debug.Log (sparkle.gameObject.name);
		ParticleSystem.EmissionModule emission = sparkle.emission;
		emission.enabled = true;
		sparkle.Play ();
		emission.enabled = true;
		Debug.Log ("Sparkling");
		emission.enabled = true;
		yield return new WaitForSeconds (time);
		if (sparkle.isPlaying) {
			sparkle.Stop ();
			Debug.Log ("Done Sparkling");
		}
		emission.enabled = false;
		
	}
	
	public void ResetJumpButton() {
		JumpAgain (JumpNumber);
		resetmultiplier ();
	}

	/// <summary>
	/// Respawns the given jump like NextJump, but leaves the finishes, the multiplier and the
	/// high-score label alone. It resets the flip state and restores the "ForReset" objects.
	/// </summary>
	public void JumpAgain(int jumpnum) {

		DOTween.CompleteAll ();

		flipString = string.Empty;
		movesString = string.Empty;

		countScore = true;
		playerHead = null;
		Destroy (Player);
		CameraScript.isCrashing = false;

		ResetObjects ();
		Player = Instantiate(prefab, Spawns[jumpnum-1].transform.position, Spawns[jumpnum-1].transform.rotation);
		JumpScript = Player.GetComponent<Jump>();

		if (Spawns[jumpnum-1].transform.rotation.eulerAngles.y < 90f) {

			JumpScript.facingRight = true;

		} else {

			JumpScript.facingRight = false;

		}

		Debug.Log (JumpScript.facingRight);
		
		playerHead = GameObject.Find("NeckChest");
		StartCoroutine (sparkleTime (2f));
		Measure = true;
		FirstText = true;
		fliprotation = 0;
		Backflips = 0;
		Frontflips = 0;

		currentRotation = 0f;
		oldRotation = 0f;
		CameraScript.player = Player.GetComponent<Jump>().NeckChest;
		onFinishTrigger = false;

	}

	public void SetObjectTrans () {

		// Positions and rotations are stored by index in the order returned, and ResetObjects uses
		// the same order.
		objects = GameObject.FindGameObjectsWithTag ("ForReset");
		objectCount = objects.Length;
		transformPos = new Vector3[objectCount];
		transformRot = new Quaternion[objectCount];
		for (int i = 0; i < objectCount; i++) {
			transformPos [i] = objects [i].transform.position;
			transformRot [i] = objects [i].transform.rotation;
		}
	}

	public void ResetObjects () {

		for (int i = 0; i < objectCount; i++) {
			objects [i].transform.position = transformPos [i];
			objects [i].transform.rotation = transformRot [i];
		}

	}

	public void YouLose () {



	}

	public void YouFinished () {



	}

	public void MoveButton1 () {



		// Wraps from Board back to Tuck, or to Pike if move 2 already holds Tuck (move2Num 1).
		if (move1Num == 4) {

			if (move2Num == 1) {
				move1Num = 1;
			} else {
				move1Num = 0;
			}

		} else if (move2Num == move1Num + 2) {

			move1Num++;
			MoveButton1 ();

		} else {

			move1Num++;

		}
		// The sprite table is laid out like Moves2, with "None" at 0, hence the +1.
		move1Image.sprite = trickbuttonSprites [move1Num + 1]; 

	}

	public void MoveButton2 () {


		// Wraps to None, which can never clash with move 1.
		if (move2Num == 5) {

			move2Num = 0;


		} else if (move1Num == move2Num) {

			move2Num++;
			MoveButton2 ();

		} else {

			move2Num++;


		}
		move2Image.sprite = trickbuttonSprites [move2Num];

	}


	/// <summary>
	/// The switch button is turned back on only by EnableButtons2, which runs after a crash;
	/// EnableButtons leaves it off.
	/// </summary>
	public void DisableButtons(){
		switchButton.interactable = false;
		move1.interactable = false;
		move2.interactable = false;
	}

	public void EnableButtons(){	
		move1.interactable = true;
		move2.interactable = true;
	}

	public void EnableButtons2(){
		switchButton.interactable = true;

	}
}
