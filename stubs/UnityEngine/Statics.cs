// Stand-in for the engine's application, time, input, saves and screen (4.x API).
using System.Collections.Generic;

namespace UnityEngine {
	public static class Application {
		public static string loadedLevelName { get; internal set; }
		public static int loadedLevel { get; internal set; }

		// Takes effect at the end of the frame.
		public static void LoadLevel(string name){
			int i = Engine.scenes.FindIndex(s => s.Key == name);
			if(i < 0){
				Engine.log.Add("error: no scene " + name);
			}else{
				Engine.pending = i;
			}
		}

		public static void LoadLevel(int index){
			LoadLevel(index < Engine.scenes.Count ? Engine.scenes[index].Key : "#" + index);
		}

		public static void Quit(){
			Engine.log.Add("quit");
			Engine.quit = true;
		}
	}

	public static class Time {
		public static float time { get; internal set; }

		/// <summary>
		/// Fixed at 1/16 s in this stub, unlike Unity, where it is the measured length of each
		/// frame.
		/// </summary>
		public static float deltaTime {
			get { return 1 / 16f; }
		}
	}

	public static class Input {
		public static bool GetButton(string buttonName){
			return Engine.held.Contains(buttonName);
		}
	}

	public static class PlayerPrefs {
		static Dictionary<string, string> prefs = new Dictionary<string, string>();

		public static string GetString(string key, string defaultValue){
			return prefs.TryGetValue(key, out string v) ? v : defaultValue;
		}

		public static void SetString(string key, string value){
			prefs[key] = value;
		}
	}

	public static class Screen {
		public static int width {
			get { return 800; }
		}

		public static int height {
			get { return 600; }
		}
	}
}
