using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds one leaderboard row's texts; Disable only blanks them and leaves the row active.
/// </summary>
public class CustomLeaderboardFiledsHolder1 : MonoBehaviour
{

	/// <summary>
	/// Playe Resul Info 
	/// </summary>
	public Text rank;
	public Text score;
	public Text playerName;

	// Use this for initialization
	void Awake ()
	{
		
	}

	/// <summary>
	/// Reset Leaderboard Values to Default
	/// </summary>
	public void Disable()
	{
		rank.text = string.Empty;
		score.text = string.Empty;
		playerName.text = string.Empty;
	}
}
