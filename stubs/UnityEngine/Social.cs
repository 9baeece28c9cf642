// Stand-in for the Unity engine's sign-in and leaderboard service (Social): signs this machine's user in,
// keeps each board's best score and prints the boards. No service is reached.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
	public static class Social
	{
		internal static ILocalUser s_LocalUser = new SocialPlatforms.Impl.LocalUser();
		internal static readonly SortedDictionary<string, long> s_Boards = new SortedDictionary<string, long>();

		public static ILocalUser localUser { get { return s_LocalUser; } }

		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			if (!s_Boards.TryGetValue(board, out long best) || score > best) s_Boards[board] = score;
			Engine.Print("[score " + score + " reported to " + board + "]");
			callback(true);
		}

		public static void ShowLeaderboardUI()
		{
			Engine.Print("[leaderboards]");
			foreach (var board in s_Boards) Engine.Print("  " + board.Key + ": " + board.Value);
		}
	}
}

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		bool authenticated { get; }
		string userName { get; }
		void Authenticate(Action<bool> callback);
	}
}

namespace UnityEngine.SocialPlatforms.Impl
{
	public class LocalUser : ILocalUser
	{
		public bool authenticated { get; private set; }
		public string userName { get; private set; }

		public void Authenticate(Action<bool> callback)
		{
			authenticated = true;
			userName = Environment.UserName;
			Engine.Print("[signed in as " + userName + "]");
			callback(true);
		}
	}
}
