// Stand-in for Unity's UI components (UnityEngine.UI): a label's text and a slider's value, clamped to 0..1.
using System;

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
	}

	public class Slider : Behaviour
	{
		float current;

		public float value
		{
			get { return current; }
			set { current = Math.Clamp(value, 0, 1); }
		}
	}
}
