/*
 * Fills in and animates the end-of-jump result panel each time it is enabled. It compares the
 * multiplied jump score with the best score saved in PlayerPrefs, then shows either the
 * new-high-score group or the lower-score group. Stars are popped with staggered DOTween punches
 * and sounds, using the Game script's per-jump star thresholds. If the multiplier is above 1, a
 * coroutine counts the shown score up to the multiplied total. It then dims the leaderboard unless
 * Google Play is connected, has Game save scores, and writes a readout about the next jump and the
 * streak.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using UnityEngine.UI;

public class LandedPanel : MonoBehaviour {

    public GameObject HighScoreGroup;
    public GameObject LowerScoreGroup;
    public GameObject LeaderboardGroup;
    public GameObject SignInButton;
    public GameObject Highspot;
    public GameObject InSpot;

    public Text Nextlabel;
    public Text MultiplierText;
    public Text InfoLabel;

    public Text LowerScore;
    public Text LowerCurrentHigh;
    public Text HighHighScore;

    public Transform LowStar1;
    public Transform LowStar2;
    public Transform LowStar3;

    public Transform HighStar1;
    public Transform HighStar2;
    public Transform HighStar3;

    public Game gameScript;
    public Text NextMultiplierButton;
    public Text LowMultiLabel;
    public Text HighMultiLabel;
    public Text ReadOutLabel;

    public GameObject LowMultiBox;
    public GameObject HighMultiBox;
    public GameObject NextMultiplierButtonBox;

    public string firststring;
    public string secondstring;

    public float delay1;

    public AudioClip click;
    public AudioClip starbig;

    public AudioSource star1;
    public AudioSource star2;
    public AudioSource star3;
    public AudioSource star4;
    public AudioSource star5;
    public AudioSource star6;

    public AudioSource ticker;
    void OnEnable()
    {
        // With a multiplier of 1.5 the button reads 2x; the values use plain float ToString, so
        // 1.5 shows as 1.5x.
        NextMultiplierButton.text = (gameScript.scoreMultiplier + 0.5f).ToString() + "x";
		LowMultiLabel.text = gameScript.scoreMultiplier.ToString () + "x";
		HighMultiLabel.text = gameScript.scoreMultiplier.ToString () + "x";
        NextMultiplierButtonBox.GetComponent<Button>().interactable = true;

        transform.DOMove(InSpot.transform.position, 0.5f).SetEase(Ease.OutBack);

       

        string key;
		// Save key for this jump; level 2 jump 3 gives L2J3. The next jump's key below is built
		// the same way.
		key = "L" + gameScript.Level + "J" + (gameScript.JumpNumber).ToString ();

        Debug.Log(gameScript.jumpScore);
        Debug.Log(PlayerPrefs.GetInt(key, 0));

        // The multiplied score is rounded before it is compared with the stored int. A missing key
        // reads as 0, so any positive first score counts as a new high.
        if (Mathf.RoundToInt(gameScript.jumpScore * gameScript.scoreMultiplier) > PlayerPrefs.GetInt (key, 0))
        {

            HighScoreGroup.SetActive(true);
            LowerScoreGroup.SetActive(false);

            HighHighScore.text = Mathf.RoundToInt(gameScript.jumpScore).ToString();

            if(gameScript.scoreMultiplier > 1)
            {
                StartCoroutine(CountMultiplierHigh());
            }
            

            HighStar1.gameObject.SetActive(false);
            HighStar2.gameObject.SetActive(false);
            HighStar3.gameObject.SetActive(false);


            // Level and JumpNumber start at 1, so they are shifted to zero-based indexes; the last
            // index picks the one-, two- or three-star threshold.
            int star1Score = gameScript.LevelStarScores[gameScript.Level - 1, gameScript.JumpNumber - 1, 0];
            int star2Score = gameScript.LevelStarScores[gameScript.Level - 1, gameScript.JumpNumber - 1, 1];
            int star3Score = gameScript.LevelStarScores[gameScript.Level - 1, gameScript.JumpNumber - 1, 2];

            // Here stars are judged by the new multiplied score. Each threshold is tested on its
            // own, and the delays 0, 0.5 and 1 stagger the pops.
            if (gameScript.jumpScore * gameScript.scoreMultiplier >= star1Score)
            {
                HighStar1.gameObject.SetActive(true);
                Pop(HighStar1.gameObject, 0f);
            }
            if (gameScript.jumpScore  * gameScript.scoreMultiplier >= star2Score)
            {
                HighStar2.gameObject.SetActive(true);
                Pop(HighStar2.gameObject, 0.5f);
            }
            if (gameScript.jumpScore * gameScript.scoreMultiplier >= star3Score)
            {
                HighStar3.gameObject.SetActive(true);
                Pop(HighStar3.gameObject, 1f);

            }
        

        }
        else
        {
            HighScoreGroup.SetActive(false);
            LowerScoreGroup.SetActive(true);

            LowerScore.text = Mathf.RoundToInt(gameScript.jumpScore).ToString();

            if (gameScript.scoreMultiplier > 1)
            {
                StartCoroutine(CountMultiplierLow());
            }
            LowerCurrentHigh.text = PlayerPrefs.GetInt(key).ToString();
            Debug.Log(key);


            // In this branch the stars reflect the saved best score, not this attempt, because
            // this attempt did not beat it.
            int highScore = PlayerPrefs.GetInt(key);
            int star1Score = gameScript.LevelStarScores[gameScript.Level - 1, gameScript.JumpNumber - 1, 0];
            int star2Score = gameScript.LevelStarScores[gameScript.Level - 1, gameScript.JumpNumber - 1, 1];
            int star3Score = gameScript.LevelStarScores[gameScript.Level - 1, gameScript.JumpNumber - 1, 2];

            LowStar1.gameObject.SetActive(false);
            LowStar2.gameObject.SetActive(false);
            LowStar3.gameObject.SetActive(false);

            if (highScore >= star1Score)
            {
                LowStar1.gameObject.SetActive(true);
                Pop(LowStar1.gameObject, 0f);

            }
            if (highScore >= star2Score)
            {
                LowStar2.gameObject.SetActive(true);
                Pop(LowStar2.gameObject, 0.5f);

            }
            if (highScore >= star3Score)
            {
                LowStar3.gameObject.SetActive(true);
                Pop(LowStar3.gameObject, 1f);


            }
        }

        if (GooglePlayConnection.State == GPConnectionState.STATE_CONNECTED)
        {
            LeaderboardGroup.GetComponent<CanvasGroup>().alpha = 1;
            SignInButton.SetActive(false);
        }
        else
        {
            LeaderboardGroup.GetComponent<CanvasGroup>().alpha = 0.44f;
            SignInButton.SetActive(true);
        }

        gameScript.ScoretoPrefs();




        // The streak is derived from the multiplier's 0.5 steps: 1.5 gives 1.5/0.5 - 1 = 2, and
        // 2.0 gives 3.
        if (gameScript.scoreMultiplier >= 1.5)
        {
            secondstring = "  -  " + ((gameScript.scoreMultiplier / 0.5f) - 1).ToString() + " jump streak";
        }
        else
        {
            secondstring = string.Empty;
        }

        int nextJump;
        int nextLevel;

        // Jumps 1 to 9 move on within the same level; jump 10 or higher rolls over to jump 1 of
        // the next level, so L1J10 leads to L2J1.
        if (gameScript.JumpNumber <= 9)
        {
            nextJump = gameScript.JumpNumber + 1;
            nextLevel = gameScript.Level;
        }
        else
        {
            nextLevel = gameScript.Level + 1;
            nextJump = 1;
        }

        string key2 = "L" + nextLevel + "J" + nextJump;

        // Any nonzero stored score gives a readout naming the jump, for example Next Jump L2J1.
        if (PlayerPrefs.GetInt(key2) == 0 || !PlayerPrefs.HasKey(key2))//if its zero or doesnt exist
        {
            firststring = "Next Jump Unlocked";
        }
        else//doesnt equal 0 and exists
        {
            firststring = "Next Jump L" + nextLevel + "J" + nextJump;
        }

        ReadOutLabel.text = firststring + secondstring;


    }

    public void SetLeaderboardFalse()
    {
        gameObject.SetActive(false);
    }
    /// <summary>
    /// StarSound runs when the scale punch starts and picks star1, star2 or star3 by comparing
    /// delay1 exactly with 0, 0.5 or 1. The three Pop calls run back to back, so the field holds
    /// only the last delay. The OnStart lambda therefore sets it again to this star's own delay
    /// just before the sound plays.
    /// </summary>
    public void Pop(GameObject pic, float delay)
    {
        delay1 = delay;
        pic.transform.DOPunchScale(Vector3.one, 0.5f, 2, 1).SetDelay(delay).OnStart(() => { delay1 = delay; StarSound(); });
        pic.transform.DOPunchRotation(new Vector3(0, 0, 180), 0.5f, 2, 1).SetDelay(delay);
    }

    public void StarSound()
    {
        if (delay1 == 0)
        {
            star1.PlayOneShot(starbig);
        }

        if (delay1 == 0.5f)
        {
            star2.PlayOneShot(starbig);
        }
        if (delay1 == 1)
        {
            star3.PlayOneShot(starbig);
        }
    } 

    /// <summary>
    /// Waits 0.5 s, then lerps the shown score from jumpScore to jumpScore times the multiplier.
    /// Timer grows by half the frame time, so the count takes about two seconds; at 1.5x a score of
    /// 100 counts up to 150 while the ticker plays.
    /// </summary>
    IEnumerator CountMultiplierHigh()
    {
        yield return new WaitForSeconds(0.5f);
        HighMultiBox.SetActive(true);
        HighMultiBox.transform.DOPunchScale(Vector3.one, 1, 2, 1);

        var scoreFrom = gameScript.jumpScore;
        var scoreTo = gameScript.jumpScore * gameScript.scoreMultiplier;

        float currentDisplayScore = scoreFrom;

        var Timer = 0f;

        ticker.Play();

        while (currentDisplayScore < scoreTo)
        {
            currentDisplayScore = Mathf.Lerp(scoreFrom, scoreTo, Timer);
            Timer += Time.deltaTime * 0.5f;
            HighHighScore.text = Mathf.RoundToInt(currentDisplayScore).ToString();
            yield return null;
        }
        ticker.Stop();

        HighMultiBox.SetActive(false);
        yield return null;
    }

    /// <summary>
    /// Works like CountMultiplierHigh for the lower-score group, but with a smaller punch and Timer
    /// growing at the full frame time, so the count takes about one second.
    /// </summary>
    IEnumerator CountMultiplierLow()
    {
        yield return new WaitForSeconds(0.5f);
        LowMultiBox.SetActive(true);
        LowMultiBox.transform.DOPunchScale(Vector3.one * 0.5f, 0.5f, 2, 1);

        var scoreFrom = gameScript.jumpScore;
        var scoreTo = gameScript.jumpScore * gameScript.scoreMultiplier;
        float currentDisplayScore = scoreFrom;

        var Timer = 0f;


        ticker.Play();

        while (currentDisplayScore < scoreTo)
        {
            currentDisplayScore = Mathf.Lerp(scoreFrom, scoreTo, Timer);
            Timer += Time.deltaTime * 1f;
            LowerScore.text = Mathf.RoundToInt(currentDisplayScore).ToString();
            yield return null;
        }
        ticker.Stop();

        LowMultiBox.SetActive(false);
        yield return null;
    }
}
