// Stand-in for the engine's immediate GUI (4.x API): what OnGUI draws becomes lines of the
// frame's screen, and a button returns true in the frame after the host clicks it.
namespace UnityEngine {
	public static class GUI {
		public static GUISkin skin { get; set; }

		public static void Label(Rect position, string text, string style){
			Engine.Draw(text, position);
		}

		public static void Label(Rect position, GUIContent content, string style){
			Engine.Draw(content.ToString(), position);
		}

		public static void Label(Rect position, Texture image){
			Engine.Draw(new GUIContent(null, image).ToString(), position);
		}

		/// <summary>
		/// Position and style are ignored in this stub; a button is true only in the frame after
		/// Engine.Click names it, not on a mouse press as in Unity.
		/// </summary>
		public static bool Button(Rect position, string text, string style){
			return Engine.Button(text);
		}
	}

	public static class GUILayout {
		public static void BeginArea(Rect screenRect){
		}

		public static void EndArea(){
		}

		public static Vector2 BeginScrollView(Vector2 scrollPosition, params GUILayoutOption[] options){
			return scrollPosition;
		}

		public static void EndScrollView(){
		}

		public static GUILayoutOption Width(float width){
			return new GUILayoutOption();
		}

		public static GUILayoutOption Height(float height){
			return new GUILayoutOption();
		}

		public static bool Button(string text, string style){
			return Engine.Button(text);
		}

		public static string TextArea(string text){
			Engine.screen.Add(text.TrimEnd('\n'));
			return text;
		}
	}

	public class GUILayoutOption {
	}

	public class GUISkin : Object {
	}

	public class GUIContent {
		string text;
		Texture image;

		public GUIContent(string text, Texture image){
			this.text = text;
			this.image = image;
		}

		public override string ToString(){
			return image == null ? text : ("<" + image.name + "> " + text).Trim();
		}
	}

	public struct Rect {
		public float x;
		public float y;

		/// <summary>
		/// Width and height are dropped in this stub, unlike Unity's Rect, which keeps them.
		/// </summary>
		public Rect(float x, float y, float width, float height){
			this.x = x;
			this.y = y;
		}
	}
}
