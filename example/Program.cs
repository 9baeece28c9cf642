// The host's part: registers the scenes, builds SOA_Splash, then runs frames and feeds the typed commands.
using System;
using System.Globalization;
using UnityEngine;

public static class Program
{
	public static void Main()
	{
		Scenes.Register();
		Engine.LoadScene("SOA_Splash");
		string line;
		// Stops on a command that quits, on Engine.Quitting set by a script, or when input ends
		// and ReadLine gives null.
		while (!Engine.Quitting && (line = Console.ReadLine()) != null && Run(line)) { }
	}

	/// <summary>Runs one command; false once the game should stop.</summary>
	public static bool Run(string line)
	{
		string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return true;
		// The command is chosen by verb and word count together, so "touch began 10 20" becomes
		// "touch 4"; a command with a missing or extra word falls to the usage line.
		switch (w[0] + " " + w.Length)
		{
			case "wait 2":
				// Seconds become whole frames: "wait 1" at 0.02 s a frame runs 50 frames, and the
				// loop stops early once a script sets Quitting.
				int frames = (int)Math.Round(float.Parse(w[1], CultureInfo.InvariantCulture) / Engine.FrameTime);
				for (int i = 0; i < frames && !Engine.Quitting; i++) Engine.Frame();
				break;
			case "touch 4":
				Engine.Touch((TouchPhase)Enum.Parse(typeof(TouchPhase), w[1], true), float.Parse(w[2], CultureInfo.InvariantCulture), float.Parse(w[3], CultureInfo.InvariantCulture));
				// One frame runs after the input so scripts can read it; Engine.Frame then turns
				// the touch stationary, or drops it once ended, and clears the key.
				Engine.Frame();
				break;
			case "key 2":
				Engine.KeyDown((KeyCode)Enum.Parse(typeof(KeyCode), w[1], true));
				Engine.Frame();
				break;
			case "click 2":
				if (Engine.Click(w[1]) == 0) Console.WriteLine("nothing active has " + w[1]);
				break;
			case "toggle 1":
				// Flipping isOn fires the onValueChanged listener that Scenes wires to
				// SNSceneLobby.OnTogglePause.
				UnityEngine.UI.Toggle toggle = GameObject.FindGameObjectWithTag("GameMgr")?.GetComponent<SNSceneLobby>().m_TogglePause;
				if (toggle != null) toggle.isOn = !toggle.isOn;
				else Console.WriteLine("no pause toggle here");
				break;
			case "press 2":
			case "release 2":
				GameObject target = GameObject.Find(w[1]);
				if (target != null) Engine.Send(target, w[0] == "press" ? "OnMouseDown" : "OnMouseUp");
				else Console.WriteLine("no active object named " + w[1]);
				break;
			case "show 1":
				Console.Write(Engine.Show());
				break;
			case "quit 1":
				return false;
			default:
				Console.WriteLine("commands: wait S | touch began|moved|ended X Y | key escape | click METHOD | toggle | press NAME | release NAME | show | quit");
				break;
		}
		return !Engine.Quitting;
	}
}
