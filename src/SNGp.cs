using System;
using UnityEngine;

/// <summary>
/// The game's sign-in and leaderboard service, over the engine's Social API. A login reports to the
/// listeners that the title scene registers.
/// </summary>
public class SNGp
{
	public bool bLogin;
	public Action<string> onLoginSuccess;
	public Action<string> onLoginFailure;

	public void InitializeGPGS()
	{
		bLogin = Social.localUser.authenticated;
	}

	public bool GetAuthentiacted()
	{
		return Social.localUser.authenticated;
	}

	public void LoginGPGS()
	{
		Social.localUser.Authenticate((bool success) =>
		{
			bLogin = success;
			Action<string> listener = success ? onLoginSuccess : onLoginFailure;
			if (listener != null)
			{
				listener(Social.localUser.userName);
			}
		});
	}

	public string GetNameGPGS()
	{
		return Social.localUser.userName;
	}

	public void SetHighScore(int score, string board)
	{
		Social.ReportScore(score, board, (bool success) => { });
	}

	public void OnHighScores()
	{
		Social.ShowLeaderboardUI();
	}
}
