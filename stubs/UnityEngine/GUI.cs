// Stand-in for the Unity engine's immediate-mode GUI, GUILayout, Event and Gizmos (host program, not rebuilt): state is stored; the Repaint pass's text goes to StandIn.drawnText.
using System.Collections.Generic;

namespace UnityEngine
{
	public class GUI
	{
		static GUISkin skinValue;

		public static Color color { get; set; } = Color.white;
		public static Color backgroundColor { get; set; } = Color.white;
		public static Color contentColor { get; set; } = Color.white;
		public static bool changed { get; set; }
		public static bool enabled { get; set; } = true;
		public static int depth { get; set; }

		public static GUISkin skin
		{
			get
			{
				if (skinValue == null) skinValue = ScriptableObject.CreateInstance<GUISkin>();
				return skinValue;
			}
		}

		public static void Label(Rect position, string text, GUIStyle style)
		{
			Draw(text);
		}

		internal static void Draw(string text)
		{
			if (Event.current.type == EventType.Repaint) StandIn.drawnText.Add(text);
		}

		internal static void Clear()
		{
			color = Color.white;
			backgroundColor = Color.white;
			contentColor = Color.white;
			changed = false;
			enabled = true;
			depth = 0;
			skinValue = null;
			GUILayout.pressedButtons.Clear();
		}
	}

	public class GUILayout
	{
		// stand-in: host sets state for one frame; Button/RepeatButton return true in its Repaint pass for content whose text is in this set
		public static readonly HashSet<string> pressedButtons = new HashSet<string>();

		/// <summary>
		/// Unity reports a click during the mouse event, not in the Repaint pass as this stub does.
		/// </summary>
		static bool Pressed(GUIContent content)
		{
			Draw(content);
			return Event.current.type == EventType.Repaint && content != null && content.text != null && pressedButtons.Contains(content.text);
		}

		static void Draw(GUIContent content)
		{
			if (content != null) GUI.Draw(content.text);
		}

		public static bool Button(GUIContent content, GUIStyle style, params GUILayoutOption[] options) { return Pressed(content); }
		public static bool Button(GUIContent content, params GUILayoutOption[] options) { return Pressed(content); }
		public static bool RepeatButton(GUIContent content, GUIStyle style, params GUILayoutOption[] options) { return Pressed(content); }
		public static bool RepeatButton(GUIContent content, params GUILayoutOption[] options) { return Pressed(content); }

		public static string PasswordField(string password, char maskChar, int maxLength, GUIStyle style, params GUILayoutOption[] options) { return password; }
		public static string PasswordField(string password, char maskChar, int maxLength, params GUILayoutOption[] options) { return password; }

		public static float HorizontalSlider(float value, float leftValue, float rightValue, params GUILayoutOption[] options) { return value; }
		public static float VerticalSlider(float value, float leftValue, float rightValue, params GUILayoutOption[] options) { return value; }

		public static Vector2 BeginScrollView(Vector2 scrollPosition, bool alwaysShowHorizontal, bool alwaysShowVertical, params GUILayoutOption[] options) { return scrollPosition; }
		public static void EndScrollView() { }
		public static void BeginVertical(GUIStyle style, params GUILayoutOption[] options) { }
		public static void BeginVertical(params GUILayoutOption[] options) { }
		public static void EndVertical() { }
		public static void FlexibleSpace() { }
		public static void Label(GUIContent content, GUIStyle style, params GUILayoutOption[] options) { Draw(content); }
		public static void Label(GUIContent content, params GUILayoutOption[] options) { Draw(content); }
		public static void Box(GUIContent content, GUIStyle style, params GUILayoutOption[] options) { Draw(content); }
		public static void Box(GUIContent content, params GUILayoutOption[] options) { Draw(content); }

		/// <summary>
		/// Each option drops its value, so options change no layout here, unlike Unity's.
		/// </summary>
		public static GUILayoutOption Width(float width) { return new GUILayoutOption(); }
		public static GUILayoutOption Height(float height) { return new GUILayoutOption(); }
		public static GUILayoutOption MinWidth(float minWidth) { return new GUILayoutOption(); }
		public static GUILayoutOption MaxWidth(float maxWidth) { return new GUILayoutOption(); }
		public static GUILayoutOption MinHeight(float minHeight) { return new GUILayoutOption(); }
		public static GUILayoutOption MaxHeight(float maxHeight) { return new GUILayoutOption(); }
		public static GUILayoutOption ExpandWidth(bool expand) { return new GUILayoutOption(); }
		public static GUILayoutOption ExpandHeight(bool expand) { return new GUILayoutOption(); }
	}

	public sealed class GUILayoutOption
	{
		internal GUILayoutOption()
		{
		}
	}

	public class GUIContent
	{
		public string text { get; set; }
		public Texture image { get; set; }
		public string tooltip { get; set; }
	}

	public sealed class GUIStyle
	{
	}

	public sealed class GUISkin : ScriptableObject
	{
		readonly Dictionary<string, GUIStyle> styles = new Dictionary<string, GUIStyle>();

		/// <summary>
		/// An unknown name gets a new empty style, kept for later calls; Unity's FindStyle returns
		/// null for a style the skin lacks.
		/// </summary>
		public GUIStyle FindStyle(string styleName)
		{
			GUIStyle s;
			if (!styles.TryGetValue(styleName, out s))
			{
				s = new GUIStyle();
				styles[styleName] = s;
			}
			return s;
		}
	}

	public sealed class Event
	{
		/// <summary>
		/// Never null here, unlike Unity, where Event.current is null outside OnGUI.
		/// </summary>
		public static Event current { get; } = new Event();

		public EventType type { get; internal set; } = EventType.Layout;
	}

	public enum EventType
	{
		Repaint = 7,
		Layout = 8
	}

	public sealed class Gizmos
	{
		public static Color color { get; set; }

		/// <summary>
		/// These draw nothing in this stub; Unity draws them in the Scene view.
		/// </summary>
		public static void DrawCube(Vector3 center, Vector3 size) { }
		public static void DrawSphere(Vector3 center, float radius) { }
		public static void DrawWireCube(Vector3 center, Vector3 size) { }
		public static void DrawWireSphere(Vector3 center, float radius) { }
	}
}
