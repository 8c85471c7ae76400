using UnityEngine;
using System.Collections.Generic;

public class PlayServiceCustomLBNew : MonoBehaviour {

	public Game gameScript;

	// Fills the rows from the Google Play board, best first; rows past its entries, and every
	// row while signed out, are blanked.
	public void LoadScore () {
		CustomLeaderboardFiledsHolder1[] rows = GetComponentsInChildren<CustomLeaderboardFiledsHolder1> (true);
		List<GPScore> scores = SA_Singleton<GooglePlayManager>.instance.GetScores (gameScript.LEADERBOARD_ID);
		for (int i = 0; i < rows.Length; i++) {
			if (GooglePlayConnection.State != GPConnectionState.STATE_CONNECTED || i >= scores.Count) {
				rows [i].Disable ();
			} else {
				rows [i].rank.text = (i + 1).ToString ();
				rows [i].score.text = scores [i].score.ToString ();
				rows [i].playerName.text = scores [i].playerName;
			}
		}
	}
}
