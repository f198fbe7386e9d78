/*
 * Passes the player entering or leaving this trigger to the parent object as Activate and
 * DeActivate messages, which Enemy handles.
 */
using UnityEngine;

public class EnemyField : MonoBehaviour {
	
	void OnTriggerEnter(Collider other){
		if(other.gameObject.tag == "Player"){
			gameObject.transform.parent.gameObject.SendMessage("Activate");
		}
	}
	
	void OnTriggerExit(Collider other){
		if(other.gameObject.tag == "Player"){
			gameObject.transform.parent.gameObject.SendMessage("DeActivate");
		}
	}
}
