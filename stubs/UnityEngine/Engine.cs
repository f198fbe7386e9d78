// Stand-in for the engine's player loop, for the host that starts the scripts: scenes in build
// order, frames, coroutines, triggers the host reports, held buttons and clicks, and in place of
// sound and pixels a log and the frame's screen.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public static class Engine {
		public static List<string> log = new List<string>();
		public static List<string> screen = new List<string>();
		public static HashSet<string> held = new HashSet<string>();
		public static bool quit;
		internal static List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<GameObject> doomed = new List<GameObject>();
		internal static int pending = -1;
		static List<GameObject[]> touching = new List<GameObject[]>();
		static List<Tuple<MonoBehaviour, IEnumerator, float, string>> routines = new List<Tuple<MonoBehaviour, IEnumerator, float, string>>();
		static string click;
		static int clickNumber;
		static int frames;

		public static void AddScene(string name, Action make){
			scenes.Add(new KeyValuePair<string, Action>(name, make));
		}

		// One frame; true when it ended by loading a scene.
		public static bool Frame(){
			Time.time = ++frames * Time.deltaTime;
			foreach(GameObject[] p in touching.ToArray()){
				Send(p[0], "OnTriggerStay", Collider(p[1]));
				Send(p[1], "OnTriggerStay", Collider(p[0]));
			}
			foreach(MonoBehaviour b in Behaviours().Where(b => !b.started)){
				b.started = true;
				Call(b, "Start");
			}
			foreach(MonoBehaviour b in Behaviours()){
				Call(b, "Update");
			}
			foreach(var r in routines.ToArray()){
				if(Time.time >= r.Item3){
					routines.Remove(r);
					if(!r.Item1.dead){
						Resume(r.Item1, r.Item2, r.Item4);
					}
				}
			}
			screen.Clear();
			foreach(MonoBehaviour b in Behaviours()){
				Call(b, "OnGUI");
			}
			click = null;
			foreach(GameObject o in doomed.ToArray()){
				log.Add(Path(o) + " destroyed");
				Kill(o);
			}
			doomed.Clear();
			if(pending < 0){
				return false;
			}
			foreach(GameObject o in objects.ToArray()){
				if(!o.keep){
					Kill(o);
				}
			}
			Application.loadedLevel = pending;
			Application.loadedLevelName = scenes[pending].Key;
			pending = -1;
			log.Add("loaded " + Application.loadedLevelName);
			scenes[Application.loadedLevel].Value();
			return true;
		}

		// The host's report that two objects start or stop touching; false when nothing changes.
		public static bool Touch(GameObject a, GameObject b, bool on){
			int i = touching.FindIndex(p => ReferenceEquals(p[0], a) && ReferenceEquals(p[1], b));
			if(on == i >= 0){
				return false;
			}
			if(on){
				touching.Add(new[] { a, b });
			}else{
				touching.RemoveAt(i);
			}
			string message = on ? "OnTriggerEnter" : "OnTriggerExit";
			Send(a, message, Collider(b));
			Send(b, message, Collider(a));
			return true;
		}

		// The host clicks the n-th button with that label on the last screen.
		public static bool Click(string label, int n){
			click = label;
			clickNumber = n;
			return screen.Count(s => s == "[" + label + "]") >= n;
		}

		internal static bool Button(string text){
			screen.Add("[" + text + "]");
			if(click == text && screen.Count(s => s == "[" + text + "]") == clickNumber){
				click = null;
				return true;
			}
			return false;
		}

		internal static void Draw(string text, Rect position){
			screen.Add(text + " at " + position.x + "," + position.y);
		}

		// name is the method's for a coroutine started by name, which alone can be stopped.
		internal static void Resume(MonoBehaviour owner, IEnumerator routine, string name = null){
			if(routine.MoveNext()){
				float wait = routine.Current is WaitForSeconds w ? w.seconds : 0;
				routines.Add(Tuple.Create(owner, routine, Time.time + wait, name));
			}
		}

		internal static void Stop(MonoBehaviour owner, string name){
			routines.RemoveAll(r => ReferenceEquals(r.Item1, owner) && r.Item4 == name);
		}

		internal static string Path(GameObject o){
			Transform parent = o.transform.parent;
			return parent is null ? o.name : Path(parent.gameObject) + "/" + o.name;
		}

		internal static MethodInfo Method(object o, string name){
			return o.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		}

		// Calls a script's method by name, as the engine does; an exception is logged.
		internal static bool Call(Component c, string name, params object[] args){
			MethodInfo m = Method(c, name);
			if(m == null || c.dead){
				return false;
			}
			try{
				m.Invoke(c, args);
			}catch(TargetInvocationException e){
				log.Add("error: " + e.InnerException.GetType().Name + " in " + c.GetType().Name + "." + name);
			}
			return true;
		}

		internal static bool Send(GameObject o, string name, params object[] args){
			bool any = false;
			foreach(Component c in o.components.ToArray()){
				any |= Call(c, name, args);
			}
			return any;
		}

		static List<MonoBehaviour> Behaviours(){
			return objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
		}

		static Collider Collider(GameObject o){
			return o.GetComponent<Collider>() ?? o.AddComponent<Collider>();
		}

		static void Kill(GameObject o){
			o.dead = true;
			o.components.ForEach(c => c.dead = true);
			objects.Remove(o);
			touching.RemoveAll(p => ReferenceEquals(p[0], o) || ReferenceEquals(p[1], o));
		}
	}
}
