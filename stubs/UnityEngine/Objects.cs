// Stand-in for the engine's objects and components (4.x API): no physics, no drawing; sounds,
// animations and renderers are written to the engine's log instead.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Object {
		public string name;
		internal bool dead;

		// As in the engine, a destroyed object equals null.
		public static bool operator ==(Object a, Object b){
			if(a is null || a.dead){
				return b is null || b.dead;
			}
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b){
			return !(a == b);
		}

		/// <summary>
		/// Only a GameObject can be passed here: a component fails the cast with an
		/// InvalidCastException, whereas Unity removes just that component.
		/// </summary>
		public static void Destroy(Object o){
			Engine.doomed.Add((GameObject)o);
		}

		/// <summary>
		/// A component fails this cast, whereas Unity keeps the component's game object.
		/// </summary>
		public static void DontDestroyOnLoad(Object o){
			((GameObject)o).keep = true;
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public Transform transform;
		internal bool keep;
		internal List<Component> components = new List<Component>();

		public GameObject(string name){
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		// set stands for the values an editor gives the component before it wakes.
		public T AddComponent<T>(Action<T> set = null) where T : Component, new(){
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			set?.Invoke(c);
			Engine.Call(c, "Awake");
			return c;
		}

		public T GetComponent<T>() where T : Component {
			return components.OfType<T>().FirstOrDefault();
		}

		public Renderer renderer {
			get { return GetComponent<Renderer>(); }
		}

		public void SendMessage(string methodName){
			if(!Engine.Send(this, methodName)){
				Engine.log.Add("error: SendMessage " + methodName + " has no receiver on " + Engine.Path(this));
			}
		}

		public static GameObject Find(string name){
			return Engine.objects.Find(o => o.name == name);
		}

		/// <summary>
		/// An undefined tag gives null in this stub, unlike Unity, which throws.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag){
			return Engine.objects.Find(o => o.tag == tag);
		}
	}

	public class Component : Object {
		public GameObject gameObject;

		public Transform transform {
			get { return gameObject.transform; }
		}

		public AudioSource audio {
			get { return gameObject.GetComponent<AudioSource>(); }
		}

		public Animation animation {
			get { return gameObject.GetComponent<Animation>(); }
		}
	}

	public class MonoBehaviour : Component {
		internal bool started;

		public void StartCoroutine(IEnumerator routine){
			Engine.Resume(this, routine);
		}

		public void StartCoroutine(string methodName){
			Engine.Resume(this, (IEnumerator)Engine.Method(this, methodName).Invoke(this, null), methodName);
		}

		public void StopCoroutine(string methodName){
			Engine.Stop(this, methodName);
		}
	}

	public class Collider : Component {
	}

	public class Transform : Component {
		public Vector3 position;
		public Transform parent;

		public Transform FindChild(string name){
			GameObject o = Engine.objects.Find(c => c.transform.parent == this && c.name == name);
			return o?.transform;
		}

		// Turning is not drawn.
		public void LookAt(Transform target){
		}

		public void LookAt(Vector3 worldPosition){
		}

		// Moves along the world's axes, the one space the scripts name.
		public void Translate(Vector3 translation, Space relativeTo){
			position = position + translation;
		}
	}

	public class AudioSource : Component {
		public AudioClip clip;
		public bool loop;

		public void Play(){
			Engine.log.Add(Engine.Path(gameObject) + " plays " + clip?.name + (loop ? " (loop)" : ""));
		}
	}

	public class Animation : Component {
		public AnimationClip clip;
		public WrapMode wrapMode;

		public void Play(){
			Engine.log.Add(Engine.Path(gameObject) + " animates " + clip?.name + " (" + wrapMode + ")");
		}
	}

	public enum WrapMode { Once, Loop }

	public enum Space { World }

	public class Renderer : Component {
		private bool shown = true;

		public bool enabled {
			get { return shown; }
			set {
				shown = value;
				Engine.log.Add(Engine.Path(gameObject) + (value ? " shown" : " hidden"));
			}
		}
	}

	public class AudioClip : Object {
	}

	public class AnimationClip : Object {
	}

	public class Texture : Object {
	}

	public class Texture2D : Texture {
	}

	public class WaitForSeconds {
		internal float seconds;

		public WaitForSeconds(float seconds){
			this.seconds = seconds;
		}
	}
}
