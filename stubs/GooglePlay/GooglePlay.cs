// Stand-in for the Google Play plugin (GooglePlayConnection, GPConnectionState, SA_Singleton,
// GooglePlayManager): written for this project from its callers, not the plugin's code. No
// network: the player signs in through the host, and each leaderboard keeps each player's best
// score in memory.
using System;
using System.Collections.Generic;
using System.Linq;

public enum GPConnectionState { STATE_DISCONNECTED, STATE_CONNECTED }

public static class GooglePlayConnection
{
	public static GPConnectionState State = GPConnectionState.STATE_DISCONNECTED;
	public static string PlayerName;

	public static void SignIn(string playerName)
	{
		PlayerName = playerName;
		State = GPConnectionState.STATE_CONNECTED;
	}
}

public class SA_Singleton<T> where T : new()
{
	static T _instance;
	public static T instance { get { return _instance == null ? (_instance = new T()) : _instance; } }
}

public class GPScore
{
	public string playerName;
	public long score;
}

public class GooglePlayManager
{
	Dictionary<string, Dictionary<string, long>> boards = new Dictionary<string, Dictionary<string, long>>();

	// Keeps the signed-in player's best score on that board.
	public void SubmitScoreById(string leaderboardId, long score)
	{
		if (!boards.TryGetValue(leaderboardId, out var board)) boards[leaderboardId] = board = new Dictionary<string, long>();
		if (!board.TryGetValue(GooglePlayConnection.PlayerName, out long best) || score > best) board[GooglePlayConnection.PlayerName] = score;
		Console.WriteLine("[google play] " + GooglePlayConnection.PlayerName + " submitted " + score + " to " + leaderboardId);
	}

	// The board's entries, best first.
	public List<GPScore> GetScores(string leaderboardId)
	{
		if (!boards.TryGetValue(leaderboardId, out var board)) return new List<GPScore>();
		return board.OrderByDescending(e => e.Value).Select(e => new GPScore { playerName = e.Key, score = e.Value }).ToList();
	}
}
