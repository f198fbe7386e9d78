/*
 * Destroys the platform CrashAfter seconds after the player enters its trigger, using a delayed
 * coroutine.
 */
using UnityEngine;
using System.Collections;

public class CrashingPlatform : MonoBehaviour {
	
	public float CrashAfter;

	void OnTriggerEnter(Collider other){
		if(other.gameObject.tag == "Player"){
			StartCoroutine(Crash());
		}
	}

	IEnumerator Crash(){
		yield return new WaitForSeconds(CrashAfter);
		Destroy(gameObject);
	}
}
