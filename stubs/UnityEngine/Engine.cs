// Stand-in for the Unity engine: the host's side of it. The host registers scenes by name, keeps prefabs out
// of the scene, feeds input and runs frames; messages reach scripts by name, as the engine sends them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
	public static class Engine
	{
		public const float FrameTime = 0.02f;

		internal class Coroutine { internal MonoBehaviour m_Owner; internal IEnumerator m_Routine; internal double m_Until; internal int m_Frame; }
		internal class Invoke { internal MonoBehaviour m_Owner; internal string m_Method; internal double m_Due; internal float m_Rate; }

		internal static readonly List<GameObject> s_Objects = new List<GameObject>();
		internal static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
		internal static readonly List<Invoke> s_Invokes = new List<Invoke>();
		static readonly List<KeyValuePair<Object, double>> s_Destroys = new List<KeyValuePair<Object, double>>();
		static readonly Dictionary<string, Action> s_Scenes = new Dictionary<string, Action>();
		static readonly Dictionary<(Type, string, int), MethodInfo> s_Methods = new Dictionary<(Type, string, int), MethodInfo>();
		internal static HashSet<(Collider, Collider)> s_Touching = new HashSet<(Collider, Collider)>();
		internal static double s_Time;
		internal static int s_Frame;
		internal static bool s_Building;
		internal static string s_PendingLevel;
		internal static Touch? s_Finger;
		internal static readonly HashSet<KeyCode> s_Keys = new HashSet<KeyCode>();

		/// <summary>Every line the engine printed (logs, addresses opened, levels loaded), in order.</summary>
		public static readonly List<string> Printed = new List<string>();
		/// <summary>The GUI labels drawn in the last frame.</summary>
		public static readonly List<string> Labels = new List<string>();
		public static string SceneName { get; private set; }
		public static bool Quitting { get; internal set; }
		public static bool IsPlaying { get; private set; }
		public static double GameTime { get { return s_Time; } }

		internal static void Print(string line)
		{
			Printed.Add(line);
			Console.WriteLine(line);
		}

		public static void RegisterScene(string name, Action build) { s_Scenes[name] = build; }

		/// <summary>Keeps an object and its children out of the scene, as a prefab: it gets no messages and no search finds it.</summary>
		public static void MakePrefab(GameObject go)
		{
			go.m_IsPrefab = true;
			s_Objects.Remove(go);
			foreach (Transform child in go.transform.m_Children) MakePrefab(child.gameObject);
		}

		/// <summary>Destroys what DontDestroyOnLoad did not keep and builds the scene; Awake runs once all of it is made.</summary>
		public static void LoadScene(string name)
		{
			foreach (GameObject go in s_Objects.ToArray())
				if (go.transform.parent == null && !go.m_Kept) DestroyNow(go);
			s_Touching.Clear();
			s_Building = true;
			try { s_Scenes[name](); }
			finally { s_Building = false; }
			SceneName = name;
			IsPlaying = true;
			Print("[scene " + name + " loaded]");
			foreach (GameObject go in s_Objects.ToArray()) AwakeTree(go);
		}

		/// <summary>Starts over: no objects, time, input, prefs or sign-in (for a host that runs several games, as tests do).</summary>
		public static void Reset()
		{
			foreach (GameObject go in s_Objects.ToArray()) if (go.transform.parent == null) DestroyNow(go);
			s_Coroutines.Clear(); s_Invokes.Clear(); s_Destroys.Clear(); s_Touching.Clear(); s_Keys.Clear();
			Printed.Clear(); Labels.Clear();
			s_Time = 0; s_Finger = null; s_PendingLevel = null; Quitting = false; IsPlaying = false;
			Time.timeScale = 1f;
			PlayerPrefs.DeleteFile();
			Social.s_LocalUser = new SocialPlatforms.Impl.LocalUser();
			Social.s_Boards.Clear();
			Advertisements.Advertisement.s_Initialized = false;
		}

		public static void Touch(TouchPhase phase, float x, float y)
		{
			s_Finger = new Touch { phase = phase, position = new Vector2(x, y) };
		}
		public static void KeyDown(KeyCode key) { s_Keys.Add(key); }

		/// <summary>One frame: Starts, FixedUpdate and physics, Update, Invokes, coroutines, OnGUI, destroys, then a level asked for.</summary>
		public static void Frame()
		{
			s_Frame++;
			// Time moves by exactly 0.02 s times timeScale each frame in this stub; Unity measures
			// the real length of each frame instead.
			Time.deltaTime = FrameTime * Time.timeScale;
			s_Time += Time.deltaTime;
			foreach (MonoBehaviour b in Behaviours())
				if (b.m_Awoken && !b.m_Started && b.isActiveAndEnabled)
				{
					b.m_Started = true;
					Call(b, "Start");
				}
			// Here FixedUpdate and one physics step run once every frame with the scaled frame
			// time, and not at all at timeScale zero; Unity runs them zero or more times a frame
			// at its fixed step.
			if (Time.timeScale != 0f)
			{
				Send("FixedUpdate");
				Physics.Step(Time.deltaTime);
			}
			Send("Update");
			foreach (Invoke inv in s_Invokes.ToArray())
			{
				if (!inv.m_Owner.IsAlive) s_Invokes.Remove(inv);
				else if (s_Time + 1e-6 >= inv.m_Due)
				{
					inv.m_Due += inv.m_Rate;
					Call(inv.m_Owner, inv.m_Method);
				}
			}
			foreach (Coroutine c in s_Coroutines.ToArray())
			{
				if (!s_Coroutines.Contains(c)) continue;
				if (!c.m_Owner.IsAlive) s_Coroutines.Remove(c);
				else if (c.m_Frame < s_Frame && s_Time + 1e-6 >= c.m_Until && !Advance(c)) s_Coroutines.Remove(c);
			}
			Labels.Clear();
			Send("OnGUI");
			foreach (var d in s_Destroys.ToArray())
				if (s_Time + 1e-6 >= d.Value)
				{
					s_Destroys.Remove(d);
					DestroyNow(d.Key);
				}
			if (s_Finger.HasValue)
				s_Finger = s_Finger.Value.phase == TouchPhase.Ended || s_Finger.Value.phase == TouchPhase.Canceled
					? (Touch?)null : new Touch { phase = TouchPhase.Stationary, position = s_Finger.Value.position };
			s_Keys.Clear();
			if (s_PendingLevel != null)
			{
				string level = s_PendingLevel;
				s_PendingLevel = null;
				LoadScene(level);
			}
		}

		static IEnumerable<MonoBehaviour> Behaviours()
		{
			return s_Objects.ToArray().SelectMany(g => g.m_Components.ToArray()).OfType<MonoBehaviour>();
		}

		static void Send(string message)
		{
			foreach (MonoBehaviour b in Behaviours())
				if (b.m_Started && b.isActiveAndEnabled) Call(b, message);
		}

		/// <summary>Calls a message on every component of the object that has it, as the engine's SendMessage does.</summary>
		public static int Send(GameObject go, string message, params object[] args)
		{
			int n = 0;
			foreach (Component c in go.m_Components.ToArray())
				if (c.IsAlive && (!(c is Behaviour b) || b.isActiveAndEnabled) && Call(c, message, args)) n++;
			return n;
		}

		/// <summary>A UI button or an animation event: calls the method on every active component that has it.</summary>
		public static int Click(string method)
		{
			return s_Objects.ToArray().Where(g => g.activeInHierarchy).Sum(g => Send(g, method));
		}

		static MethodInfo Find(Type type, string name, int args)
		{
			var key = (type, name, args);
			if (s_Methods.TryGetValue(key, out MethodInfo found)) return found;
			for (Type t = type; found == null && t != null && t != typeof(Object); t = t.BaseType)
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(m => m.Name == name && m.GetParameters().Length == args);
			return s_Methods[key] = found;
		}

		internal static bool Call(Component c, string name, params object[] args)
		{
			MethodInfo m = Find(c.GetType(), name, args.Length);
			if (m == null) return false;
			try
			{
				if (m.Invoke(c, args) is IEnumerator routine && c is MonoBehaviour mb) StartCoroutine(mb, routine);
			}
			catch (TargetInvocationException e)
			{
				Print("Exception in " + c.GetType().Name + "." + name + ": " + Describe(e.InnerException));
			}
			return true;
		}

		static string Describe(Exception e)
		{
			return e.GetType().Name + ": " + e.Message + " " + e.StackTrace?.Split('\n')[0].Trim();
		}

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			var c = new Coroutine { m_Owner = owner, m_Routine = routine };
			if (Advance(c)) s_Coroutines.Add(c);
		}

		static bool Advance(Coroutine c)
		{
			try
			{
				if (!c.m_Routine.MoveNext()) return false;
			}
			catch (Exception e)
			{
				Print("Exception in coroutine of " + c.m_Owner.GetType().Name + ": " + Describe(e));
				return false;
			}
			c.m_Frame = s_Frame;
			c.m_Until = c.m_Routine.Current is WaitForSeconds w ? s_Time + w.m_Seconds : 0;
			return true;
		}

		/// <summary>Runs Awake on every component not yet awoken of an active object in the tree, unless a scene is being built.</summary>
		internal static void AwakeTree(GameObject go)
		{
			if (s_Building || go.m_IsPrefab || !go.activeInHierarchy) return;
			foreach (Component c in go.m_Components.ToArray())
				if (c is MonoBehaviour b && !b.m_Awoken && b.IsAlive)
				{
					b.m_Awoken = true;
					Call(b, "Awake");
				}
			foreach (Transform child in go.transform.m_Children.ToArray()) AwakeTree(child.gameObject);
		}

		internal static void DestroyLater(Object obj, float t) { s_Destroys.Add(new KeyValuePair<Object, double>(obj, s_Time + t)); }

		internal static void DestroyNow(Object obj)
		{
			if (ReferenceEquals(obj, null) || obj.m_Destroyed) return;
			if (obj is GameObject go)
			{
				foreach (Transform child in go.transform.m_Children.ToArray()) DestroyNow(child.gameObject);
				foreach (Component c in go.m_Components.ToArray()) DestroyNow(c);
				go.m_Destroyed = true;
				go.transform.m_Parent?.m_Children.Remove(go.transform);
				s_Objects.Remove(go);
				return;
			}
			if (obj is MonoBehaviour b && b.m_Awoken) Call(b, "OnDestroy");
			obj.m_Destroyed = true;
			if (obj is Component comp && !(obj is Transform)) comp.gameObject.m_Components.Remove(comp);
		}

		internal static GameObject CloneTree(GameObject source, Transform parent, Dictionary<object, object> map)
		{
			var copy = new GameObject(parent == null ? source.name + "(Clone)" : source.name) { tag = source.tag, layer = source.layer };
			copy.m_Active = source.m_Active;
			map[source] = copy;
			map[source.transform] = copy.transform;
			if (parent != null)
			{
				copy.transform.m_Parent = parent;
				parent.m_Children.Add(copy.transform);
			}
			foreach (Component c in source.m_Components.Skip(1)) map[c] = copy.AddRaw(c.GetType());
			foreach (Transform child in source.transform.m_Children) CloneTree(child.gameObject, copy.transform, map);
			return copy;
		}

		static IEnumerable<FieldInfo> SerialisedFields(Type type)
		{
			// Only public fields count in this stub; Unity also serialises private fields marked
			// SerializeField, which are neither defaulted nor copied here.
			for (Type t = type; t != null && t != typeof(Component) && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
					if (!f.IsInitOnly && !f.IsNotSerialized) yield return f;
		}

		static bool IsSerialisableClass(Type t)
		{
			return t.IsClass && t != typeof(string) && (t.Attributes & TypeAttributes.Serializable) != 0
				&& !typeof(Object).IsAssignableFrom(t) && !typeof(Delegate).IsAssignableFrom(t) && t.GetConstructor(Type.EmptyTypes) != null;
		}

		/// <summary>The engine's serialised defaults: a new instance in each public [Serializable] class field, an empty array in each array field.</summary>
		internal static void SetSerialisedDefaults(object target)
		{
			foreach (FieldInfo f in SerialisedFields(target.GetType()))
				if (f.GetValue(target) == null)
				{
					if (f.FieldType.IsArray) f.SetValue(target, Array.CreateInstance(f.FieldType.GetElementType(), 0));
					else if (IsSerialisableClass(f.FieldType)) f.SetValue(target, Activator.CreateInstance(f.FieldType));
				}
		}

		internal static void CopyFields(object source, object target, Dictionary<object, object> map)
		{
			foreach (FieldInfo f in SerialisedFields(source.GetType())) f.SetValue(target, CopyValue(f.GetValue(source), map));
		}

		static object CopyValue(object value, Dictionary<object, object> map)
		{
			switch (value)
			{
				case null: return null;
				case Object o: return map.TryGetValue(o, out object mapped) ? mapped : o;
				case Array a:
					Array copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
					for (int i = 0; i < a.Length; i++) copy.SetValue(CopyValue(a.GetValue(i), map), i);
					return copy;
			}
			if (!IsSerialisableClass(value.GetType())) return value;
			object clone = Activator.CreateInstance(value.GetType());
			CopyFields(value, clone, map);
			return clone;
		}

		/// <summary>The screen as text: each active object with its position, Animator state and Text, then the GUI labels.</summary>
		public static string Show()
		{
			var sb = new StringBuilder();
			sb.AppendLine("[" + SceneName + ", " + s_Time.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture) + " s, timeScale " + Time.timeScale + "]");
			foreach (GameObject go in s_Objects.Where(g => g.transform.parent == null)) ShowTree(go, "", sb);
			foreach (string label in Labels) sb.AppendLine("label: " + label);
			return sb.ToString();
		}

		static void ShowTree(GameObject go, string indent, StringBuilder sb)
		{
			if (!go.activeInHierarchy) return;
			sb.Append(indent).Append(go.name).Append(' ').Append(go.transform.position);
			if (go.GetComponent<Animator>() is Animator a && a.state != null) sb.Append(" [").Append(a.state).Append(']');
			if (go.GetComponent<UI.Text>() is UI.Text t && t.text != null) sb.Append(" \"").Append(t.text).Append('"');
			sb.AppendLine();
			foreach (Transform child in go.transform.m_Children) ShowTree(child.gameObject, indent + "  ", sb);
		}
	}
}
