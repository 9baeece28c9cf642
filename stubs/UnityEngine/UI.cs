// Stand-in for the Unity engine: the UI classes and their events, and the scene manager's namespace.
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction<T0>(T0 arg0);

	public class UnityEvent<T0>
	{
		readonly List<UnityAction<T0>> m_Listeners = new List<UnityAction<T0>>();
		public void AddListener(UnityAction<T0> call) { m_Listeners.Add(call); }
		public void Invoke(T0 arg0) { foreach (UnityAction<T0> call in m_Listeners.ToArray()) call(arg0); }
	}
}

namespace UnityEngine.UI
{
	using UnityEngine.Events;

	public class Text : Behaviour { public string text; }
	public class Image : Behaviour { public Color color = new Color(1, 1, 1, 1); }

	/// <summary>onValueChanged fires when the value changes.</summary>
	public class Slider : Behaviour
	{
		float m_Value;
		public readonly UnityEvent<float> onValueChanged = new UnityEvent<float>();
		public float value
		{
			get { return m_Value; }
			// Any value is kept here, while Unity clamps it to the slider's minValue..maxValue,
			// which is 0 to 1 by default.
			set { if (m_Value != value) { m_Value = value; onValueChanged.Invoke(value); } }
		}
		public void GraphicUpdateComplete() { }
	}

	/// <summary>onValueChanged fires when isOn changes.</summary>
	public class Toggle : Behaviour
	{
		bool m_IsOn = true;
		public readonly UnityEvent<bool> onValueChanged = new UnityEvent<bool>();
		public bool isOn
		{
			get { return m_IsOn; }
			set { if (m_IsOn != value) { m_IsOn = value; onValueChanged.Invoke(value); } }
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager { }
}
