// Stand-in for the Unity engine: time, input, application, logs, prefs, resources, downloads and the plain
// screen, sound and animation components. Nothing is drawn or played; states are kept for the host to show.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float timeScale { get; set; } = 1f;
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public enum KeyCode { Escape = 27 }

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 position;
		public int fingerId;
	}

	/// <summary>Input fed by the host: at most one finger, and keys that go down for one frame.</summary>
	public static class Input
	{
		public static Touch[] touches { get { return Engine.s_Finger.HasValue ? new[] { Engine.s_Finger.Value } : new Touch[0]; } }
		public static bool GetKeyDown(KeyCode key) { return Engine.s_Keys.Contains(key); }
	}

	public static class Application
	{
		public static bool isPlaying { get { return Engine.IsPlaying; } }

		/// <summary>The level loads after this frame.</summary>
		public static void LoadLevel(string name) { Engine.s_PendingLevel = name; }

		public static void Quit()
		{
			foreach (GameObject go in Engine.s_Objects.ToArray()) Engine.Send(go, "OnApplicationQuit");
			Engine.Print("[quit]");
			Engine.Quitting = true;
		}

		public static void OpenURL(string url) { Engine.Print("[open " + url + "]"); }
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Print(message == null ? "Null" : message.ToString()); }
	}

	/// <summary>Kept in a file beside the build, so values outlast a restart once saved.</summary>
	public static class PlayerPrefs
	{
		static readonly string s_Path = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
		static Dictionary<string, int> s_Values;

		static Dictionary<string, int> Values
		{
			get
			{
				if (s_Values == null)
					s_Values = File.Exists(s_Path)
						? File.ReadAllLines(s_Path).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
						: new Dictionary<string, int>();
				return s_Values;
			}
		}

		public static int GetInt(string key, int defaultValue) { return Values.TryGetValue(key, out int v) ? v : defaultValue; }
		public static void SetInt(string key, int value) { Values[key] = value; }
		public static void Save() { File.WriteAllLines(s_Path, Values.Select(p => p.Key + "=" + p.Value)); }

		internal static void DeleteFile()
		{
			s_Values = null;
			File.Delete(s_Path);
		}
	}

	public class TextAsset : Object { public byte[] bytes; }
	public class Texture : Object { }
	public class Texture2D : Texture { }
	public class AudioClip : Object { }

	/// <summary>Assets are files under the Resources folder beside the build, named without their extension.</summary>
	public static class Resources
	{
		public static Object Load(string path, Type systemTypeInstance)
		{
			string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
			string file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
			if (file == null) return null;
			string name = Path.GetFileName(path);
			if (systemTypeInstance.IsAssignableFrom(typeof(TextAsset))) return new TextAsset { name = name, bytes = File.ReadAllBytes(file) };
			if (systemTypeInstance == typeof(GameObject))
			{
				var prefab = new GameObject(name);
				Engine.MakePrefab(prefab);
				return prefab;
			}
			var blank = (Object)Activator.CreateInstance(systemTypeInstance);
			blank.name = name;
			return blank;
		}
	}

	public class AssetBundle : Object
	{
		readonly HashSet<string> m_AssetNames = new HashSet<string>();
		public bool Contains(string name) { return m_AssetNames.Contains(name); }
	}

	/// <summary>Fetches a file:// or http address at once; the texture is a blank placeholder named after the address.</summary>
	public class WWW
	{
		readonly string m_Url;
		Texture2D m_Texture;
		public readonly byte[] bytes;
		public readonly string error;

		public WWW(string url)
		{
			m_Url = url;
			try
			{
				if (url.StartsWith("file://")) bytes = File.ReadAllBytes(new Uri(url).LocalPath);
				else using (var client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) }) bytes = client.GetByteArrayAsync(url).Result;
			}
			catch (Exception e)
			{
				error = e.Message;
				bytes = new byte[0];
			}
		}

		public Texture2D texture { get { return m_Texture ?? (m_Texture = new Texture2D { name = m_Url }); } }

		/// <summary>Form-encodes a query argument.</summary>
		public static string EscapeURL(string s) { return WebUtility.UrlEncode(s); }
	}

	public class WaitForSeconds
	{
		internal readonly float m_Seconds;
		public WaitForSeconds(float seconds) { m_Seconds = seconds; }
	}

	public static class Random
	{
		static readonly System.Random s_Random = new System.Random();
		public static int RandomRange(int min, int max) { return s_Random.Next(min, max); }
	}

	public static class Screen
	{
		public static void SetResolution(int width, int height, bool fullscreen) { }
	}

	public static class GUILayout
	{
		public static void Label(string text) { Engine.Labels.Add(text); }
	}

	public class Camera : Behaviour
	{
		/// <summary>The first enabled camera of an active object tagged MainCamera.</summary>
		public static Camera main
		{
			get { return GameObject.FindGameObjectsWithTag("MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled); }
		}
	}

	/// <summary>Keeps the state last played; no clip plays, so nothing moves or fires an event by itself.</summary>
	public class Animator : Behaviour
	{
		public Quaternion bodyRotation, rootRotation;
		public string state { get; private set; }
		public void Play(string stateName) { state = stateName; }
		public void Play(string stateName, int layer) { state = stateName; }
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class AudioSource : Behaviour
	{
		public void PlayOneShot(AudioClip clip, float volumeScale) { }
	}

	public class RectTransform : Component
	{
		public Rect rect;
	}

	/// <summary>No Java here: each call is printed.</summary>
	public class AndroidJavaObject
	{
		readonly string m_Name;
		public AndroidJavaObject(string className) { m_Name = className; }
		public T GetStatic<T>(string fieldName)
		{
			Engine.Print("[java " + m_Name + "." + fieldName + "]");
			return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(m_Name + "." + fieldName) : default(T);
		}
		public void Call(string methodName, params object[] args) { Engine.Print("[java " + m_Name + "." + methodName + "()]"); }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
