// Stand-in for the Unity engine's UI components (host program, not rebuilt): values are stored (Slider clamps to 0..1), nothing is drawn.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	/// <summary>
	/// Setting Slider.value or Toggle.isOn only stores the value here, unlike Unity, where both
	/// setters also invoke onValueChanged.
	/// </summary>
	public class Selectable : UIBehaviour
	{
	}

	public class Button : Selectable
	{
		[Serializable]
		public class ButtonClickedEvent : UnityEvent
		{
		}

		public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
	}

	[RequireComponent(typeof(RectTransform))]
	public abstract class Graphic : UIBehaviour
	{
		public virtual Color color { get; set; } = Color.white;

		public RectTransform rectTransform
		{
			get { return transform as RectTransform; }
		}
	}

	public abstract class MaskableGraphic : Graphic
	{
	}

	public class Image : MaskableGraphic
	{
		public Sprite sprite { get; set; }
	}

	public class Text : MaskableGraphic
	{
		public virtual string text { get; set; } = "";
	}

	public class Slider : Selectable
	{
		float valueStore;

		public virtual float value
		{
			get { return valueStore; }
			set { valueStore = Mathf.Clamp01(value); }
		}
	}

	public class Toggle : Selectable
	{
		public bool isOn { get; set; }
	}
}
