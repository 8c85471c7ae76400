/*
 * Starts gameplay at a chosen level and jump. StartLevelAtJump finishes running DOTween tweens,
 * hides the menu player, sets up the shared Game script for Level and jumpNumber, switches cameras
 * and audio, then cross-fades the level-select panel out and the in-game panel in with iTween.
 * iTween calls the fade callbacks SetValue, SetValue2 and SetPanelTodisabled by the strings in its
 * hashes, so those method names must match the strings.
 */
using UnityEngine;
using DG.Tweening;

public class JumpPrefab : MonoBehaviour {

	public int Level;
	public int jumpNumber;

	public Game gameScript;
	public GameObject camera3;
	public Camera1 camera1script;
	public MenuCamera menuCamScript;
    public AudioClip sound;
    public AudioSource musicsource;
    public GameObject darkPanel;
    public GameObject levelPanel;
    public GameObject inGamePanel;
    // Use this for initialization
    void Start ()
    {
        // These lookups by object name overwrite any Inspector values; inGamePanel is read from
        // gameScript, so gameScript must be assigned before Start.
        darkPanel = GameObject.Find("Dark");
        levelPanel = GameObject.Find("LevelSelect");
        inGamePanel = gameScript.inGamePanel;

    }
	
	// Update is called once per frame
	void Update () 
	{
	
	}


	public void StartLevelAtJump ()
	{
        // Snaps every running DOTween tween to its end state before the scene is rearranged.
        DOTween.CompleteAll();

        GameObject oldPlayer = GameObject.FindGameObjectWithTag("MenuPlayer");
        if (oldPlayer)
        {
            oldPlayer.SetActive(false);
        }
       
        gameScript.inGamePanelCG.interactable = true;
        gameScript.resetmultiplier();
        gameScript.Level = Level;
		gameScript.SetUpGame (Level);
		gameScript.NextJump (jumpNumber);
		gameScript.SwitchCameras ();
        musicsource.Stop();
        gameScript.source.PlayOneShot(sound);

        FadeOut();
        FadeIn();

        inGamePanel.SetActive(true);

	}

    private void FadeOut()
    {
        iTween.ValueTo(gameObject, iTween.Hash("from", 1f,
                                                "to", 0f,
                                                "onupdate", "SetValue", "time", 0.5,
                                                "oncomplete", "SetPanelTodisabled"
                                                ));
    }

    void SetValue(float alpha)
    {
        levelPanel.GetComponent<CanvasGroup>().alpha = alpha;
    }
    private void FadeIn()
    {
        iTween.ValueTo(gameObject, iTween.Hash("from", 0f,
                                                "to", 1f,
                                                "onupdate", "SetValue2", "time", 0.5
                                                ));
        // One second later, after the 0.5 s fade has run, alpha is set to exactly 1.
        Invoke("setPanelAlpha", 1);
    }
    private void setPanelAlpha()
    {
        inGamePanel.GetComponent<CanvasGroup>().alpha = 1f;
    }

    void SetValue2(float alpha)
    {
        inGamePanel.GetComponent<CanvasGroup>().alpha = alpha;
    }

    void SetPanelTodisabled()
    {
        levelPanel.SetActive(false);
    }
}
