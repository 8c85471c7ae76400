using UnityEngine;

// Marks a level panel of the level select.
public class MenuLevelPanel : MonoBehaviour {
}
