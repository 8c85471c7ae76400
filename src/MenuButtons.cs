/*
 * Drives the main menu. MaintoLevel slides the title panel away and brings the level-select parent
 * in with iTween. The next and back buttons cycle through six level panels taken from the parent's
 * MenuLevelPanel children. Each move places the incoming panel 1600 units to one side, tweens it
 * to the parent's position and pushes the outgoing panel the other way, then deactivates the
 * outgoing panel when its tween completes. onLevelPanel is the 1-based number of the panel on
 * screen and wraps at both ends.
 */
using UnityEngine;
using DG.Tweening;

public class MenuButtons : MonoBehaviour {

    public GameObject titlepanel;
    public GameObject levelpanelparent;
    public GameObject darkpanel;

    public GameObject[] levelPanels;

    public MenuCamera cameraScript1;
    public Camera1 cameraScript2;

    public int NumberOfLevels = 6;

    /// <summary>
    /// 1-based: panel n is stored at levelPanels[n - 1].
    /// </summary>
    public int onLevelPanel = 1;
    public int onlevelTemp;

	// Use this for initialization
	void Start () {

        // Sets the count to six whatever the Inspector says, so the parent needs at least six
        // MenuLevelPanel children, inactive ones included, taken in hierarchy order.
        NumberOfLevels = 6;

        Debug.Log(NumberOfLevels);
        levelPanels = new GameObject[NumberOfLevels];

        MenuLevelPanel[] levelpanelArray = levelpanelparent.GetComponentsInChildren<MenuLevelPanel>(true);
        for( int i = 0; i <= NumberOfLevels -1;i++ )
        {
            levelPanels[i] = levelpanelArray[i].gameObject;
        }
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    public void NextLevelPanel()
    {
        if (onLevelPanel < NumberOfLevels)
        {

            levelPanels[onLevelPanel].SetActive(true);
            levelPanels[onLevelPanel].transform.position = levelpanelparent.transform.position + (Vector3.right*1600);
            // onlevelTemp keeps the outgoing index for disableLevelPanel, which runs from
            // OnComplete after onLevelPanel has already changed.
            onlevelTemp = onLevelPanel - 1;
            levelPanels[onLevelPanel].transform.DOMove(levelpanelparent.transform.position, 0.25f).SetEase(Ease.OutBack);
            levelPanels[onLevelPanel - 1].transform.DOMove(levelpanelparent.transform.position + (Vector3.left * 1600), 0.25f).OnComplete(disableLevelPanel);
            onLevelPanel++;

            Debug.Log(onLevelPanel);
        }
        else
        {
            // From panel 6, Next wraps around: index 0 slides in from the right and onLevelPanel
            // goes back to 1.
            levelPanels[0].SetActive(true);
            levelPanels[0].transform.position = levelpanelparent.transform.position + (Vector3.right * 1600);
            onlevelTemp = onLevelPanel - 1;
            levelPanels[0].transform.DOMove(levelpanelparent.transform.position, 0.25f).SetEase(Ease.OutBack);
            levelPanels[onLevelPanel - 1].transform.DOMove(levelpanelparent.transform.position + (Vector3.left * 1600), 0.25f).OnComplete(disableLevelPanel);
            onLevelPanel = 1;

            Debug.Log(onLevelPanel);
        }
    }

    public void BackLevelPanel()
    {
        if (onLevelPanel > 1)
        {
            levelPanels[onLevelPanel - 2].SetActive(true);
            levelPanels[onLevelPanel - 2].transform.position = levelpanelparent.transform.position + (Vector3.left * 1600);
            onlevelTemp = onLevelPanel - 1;
            levelPanels[onLevelPanel - 2].transform.DOMove(levelpanelparent.transform.position, 0.25f).SetEase(Ease.OutBack);
            levelPanels[onLevelPanel - 1].transform.DOMove(levelpanelparent.transform.position + (Vector3.right * 1600), 0.25f).OnComplete(disableLevelPanel);
            onLevelPanel--;

            Debug.Log(onLevelPanel);
        }
        else
        {
            // From panel 1, Back wraps to the last panel, which enters from the left.
            levelPanels[NumberOfLevels - 1].SetActive(true);
            levelPanels[NumberOfLevels - 1].transform.position = levelpanelparent.transform.position + (Vector3.left *1600);
            onlevelTemp = onLevelPanel - 1;
            levelPanels[NumberOfLevels - 1].transform.DOMove(levelpanelparent.transform.position, 0.25f).SetEase(Ease.OutBack);
            levelPanels[onLevelPanel - 1].transform.DOMove(levelpanelparent.transform.position + (Vector3.right * 1600), 0.25f).OnComplete(disableLevelPanel);
            onLevelPanel = NumberOfLevels;

            Debug.Log(onLevelPanel);
        }
    }

    public void disableLevelPanel ()
    {
        levelPanels[onlevelTemp].SetActive(false);
    }

    public void MaintoLevel()
    {
        // When the title has moved 1000 units down, iTween calls TitleGone by name on this object.
        iTween.MoveAdd(titlepanel, iTween.Hash("time", 0.5, "amount", Vector3.down * 1000, "easetype", iTween.EaseType.easeInExpo, 
            "oncompletetarget",gameObject, "oncomplete", "TitleGone"));
        levelpanelparent.SetActive(true);
        iTween.MoveFrom(levelpanelparent, iTween.Hash("time", 0.5, "position", levelpanelparent.transform.position + (Vector3.right * 300), 
            "easetype", iTween.EaseType.easeOutExpo));
    }

    public void TitleGone()
    {
        titlepanel.SetActive(false);
    }
}
