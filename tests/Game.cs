using System.Linq;
using UnityEngine;

/// <summary>Starts a scene that the example builds and runs the example's commands on it.</summary>
public static class Game
{
	public static void Start(string scene)
	{
		Engine.Reset();
		Scenes.Register();
		Engine.LoadScene(scene);
	}

	/// <summary>Signs in on the title and starts: the lobby of SOA_Shooter.</summary>
	public static void Lobby()
	{
		Start("SOA_Title");
		Run("wait 0.02", "click OnBtnClickStart", "click OnBtnClickStart", "wait 0.52");
	}

	/// <summary>The lobby's start button, then the HUD and the HP drain, 2 s in: in play.</summary>
	public static void Play()
	{
		Lobby();
		Run("click OnClickStart", "wait 2.1");
	}

	public static SNPlayer Hero { get { return Get<SNPlayer>("SOA"); } }

	public static void Run(params string[] commands)
	{
		foreach (string command in commands) Program.Run(command);
	}

	public static bool Active(string name) { return GameObject.Find(name) != null; }

	public static T Get<T>(string name) { return GameObject.Find(name).GetComponent<T>(); }

	public static bool Printed(string text) { return Engine.Printed.Any(l => l.Contains(text)); }
}
