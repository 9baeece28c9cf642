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

	public static void Run(params string[] commands)
	{
		foreach (string command in commands) Program.Run(command);
	}

	public static bool Active(string name) { return GameObject.Find(name) != null; }

	public static T Get<T>(string name) { return GameObject.Find(name).GetComponent<T>(); }

	public static bool Printed(string text) { return Engine.Printed.Any(l => l.Contains(text)); }
}
