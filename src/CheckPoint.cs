using UnityEngine;

/// <summary>
/// Shows an optional marker child while this is the most recently reached checkpoint, and plays a
/// sound when the player enters it.
/// </summary>
public class CheckPoint : MonoBehaviour {

	public AudioClip CheckPointSound = null;
	
	private GameObject go = null;
	private bool activeCP = false;

	// Use this for initialization
	void Start () {
		if(LevelManager.enableGOinCP){
			go = transform.FindChild(LevelManager.GOinCPName).gameObject;
			go.renderer.enabled = false;
		}
	}
	
	// Update is called once per frame
	void Update () {
		// Another checkpoint became last_CP, so this one hides its marker.
		if(activeCP && LevelManager.last_CP.position != transform.position){
			if(LevelManager.enableGOinCP){
				go.renderer.enabled = false;
			}
			activeCP = false;
		}
	}

	void OnTriggerEnter(Collider other){
		// Only the object tagged "Player" counts; the audio component must exist on this object.
		if(other.gameObject.tag == "Player"){
			activeCP = true;
			LevelManager.last_CP = transform;

			audio.clip = CheckPointSound;
			audio.Play();

			if(LevelManager.enableGOinCP){
				go.renderer.enabled = true;
			}
		}
	}
}
