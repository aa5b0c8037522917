// Stand-in for the Unity engine's immediate GUI: what is drawn is recorded as text for the example, and a
// button is true when this frame's click lands in its rect (the first button to take a click uses it up).
namespace UnityEngine
{
	public class GUIStyle
	{
		public string name = "";
		public int fontSize;
	}

	public static class GUI
	{
		public static int depth;

		public static bool Button(Rect position, string text, GUIStyle style)
		{
			Runtime.Draw("button", position, style == null ? text : style.name, text);
			return Runtime.TakeClick(position);
		}

		public static bool Button(Rect position, string text) { return Button(position, text, null); }

		public static bool Toggle(Rect position, bool value, string text)
		{
			Runtime.Draw("toggle", position, text, value ? "on" : "off");
			return Runtime.TakeClick(position) ? !value : value;
		}

		public static void Box(Rect position, string text) { Runtime.Draw("box", position, "", text); }

		public static void Label(Rect position, string text, GUIStyle style) { Runtime.Draw("label", position, style.name, text); }

		public static string TextArea(Rect position, string text, GUIStyle style)
		{
			Runtime.Draw("text", position, style.name, text);
			return text;
		}

		public static void DrawTexture(Rect position, Texture image) { Runtime.Draw("texture", position, image == null ? "" : image.name, ""); }
	}

	// The host runs one OnGUI pass a frame, which takes the click and draws: that pass is the repaint.
	public enum EventType { Repaint }

	public class Event
	{
		public static Event current = new Event();
		public EventType type = EventType.Repaint;
	}

	public static class GUIUtility
	{
		// Rotation changes nothing in a text record.
		public static void RotateAroundPivot(float angle, Vector2 pivotPoint) { }
	}
}
