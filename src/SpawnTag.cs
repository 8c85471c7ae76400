using UnityEngine;

// Marks a jump's spawn point under a LevelNSpawn holder.
public class SpawnTag : MonoBehaviour {
}
