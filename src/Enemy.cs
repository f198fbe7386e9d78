/*
 * Runs one enemy each frame. It regenerates and clamps health, and pays rewards once when health
 * reaches zero. While active it chases and hits the player; otherwise it patrols back and forth
 * between its start position and PointToGo. It becomes active through Activate and DeActivate,
 * sent by EnemyField from a child trigger, and also when the player hits it. One-shot flags make
 * each animation switch happen once per state change, and coroutines pace both its attacks and the
 * delay before it can be hurt again.
 */
using UnityEngine;
using System.Collections;

public class Enemy : MonoBehaviour {
	
	public bool Agressive;
	public float Health;
	public float MaxHeath;
	public bool EnableRegeneration;
	public float RegenerationPerSecond = 0.15f;
	public int Damage;
	public float TimeBetweenTakingDamage = 1.0f;
	public float TimeBetweenAttacks = 1.0f;
	public AnimationClip idleAnimation;
	public AnimationClip runAnimation;
	public AnimationClip attackAnimation;
	public AnimationClip dieAnimation;
	public movementType Movement;
	public Vector3 PointToGo;
	public int ScoreForKilling;
	public int BonusesForKilling;
	public int AddHealthForKilling;
	public int RemoveHealthForKilling;
	
	//Variables
	private bool onceNotActive = true;
	private bool takingDamage = false;
	private bool dead = false;
	private bool activeEn = false;
	private bool onceActive = false;
	private bool plNear = false;
	private bool goodAttack = false;
	
	private bool toPoint = false;
	private Vector3 startPoint;
	public float MovementSpeed = 1.0f;
	private bool move = false;
	private bool firstMove = false;

	private float startTime;

	// Use this for initialization
	void Start () {
		startPoint = transform.position;
		startTime = Time.time;
	}
	
	// Update is called once per frame
	void Update () {
		if(Health > MaxHeath){
			Health = MaxHeath;
		}
		// Regeneration can pass MaxHeath by one frame's step, and the clamp above trims it on the
		// next frame; e.g. 0.15 per second at 60 frames per second adds 0.0025 a frame.
		if(EnableRegeneration && Health < MaxHeath){
			Health += RegenerationPerSecond * Time.deltaTime;
		}
		
		// The dead flag latches, so rewards are paid only once; the object stays in the scene
		// playing its die animation.
		if(Health <= 0 && !dead){
			dead = true;
			animation.clip = dieAnimation;
			animation.wrapMode = WrapMode.Once;
			animation.Play();
			LevelManager.score += ScoreForKilling;
			LevelManager.bonuses += BonusesForKilling;
			LevelManager.playerH += AddHealthForKilling;
			LevelManager.playerH -= RemoveHealthForKilling;
		}
		
		// firstMove is never cleared here, so the run clip is forced only on the first patrol
		// frame.
		if(move && !firstMove){
			firstMove = true;
			animation.clip = runAnimation;
			animation.wrapMode = WrapMode.Loop;
			animation.Play();
		}
		
		if(!activeEn && !onceNotActive && !dead){
			onceNotActive = true;
			onceActive = false;
			if(Movement == movementType.MovingBetweenPoints){
				animation.clip = runAnimation;
				animation.wrapMode = WrapMode.Loop;
			}else{
				animation.clip = idleAnimation;
				animation.wrapMode = WrapMode.Loop;
			}
			animation.Play();
		}
		
		// Once the player's health sum reaches zero, the enemy leaves its active state and goes
		// back to its patrol or idle loop.
		if(activeEn && LevelManager.playerH + AndroidMM.fHP <= 0 && !dead){
			activeEn = false;
			onceNotActive = true;
			onceActive = false;
			if(Movement == movementType.MovingBetweenPoints){
				animation.clip = runAnimation;
				animation.wrapMode = WrapMode.Loop;
			}else{
				animation.clip = idleAnimation;
				animation.wrapMode = WrapMode.Loop;
			}
			animation.Play();
		}
		
		// Attack reschedules itself, so this one-shot start ends a loop left from the last time
		// before it launches a new one.
		if(activeEn && !onceActive && !dead){
			onceNotActive = false;
			onceActive = true;
			animation.clip = attackAnimation;
			animation.wrapMode = WrapMode.Loop;
			animation.Play();
			StopCoroutine("Attack");
			StartCoroutine("Attack");
		}
		
		if(activeEn && !dead && LevelManager.playerH + AndroidMM.fHP > 0){
			transform.LookAt(GameObject.FindGameObjectWithTag("Player").transform);
			Transform pl = GameObject.FindGameObjectWithTag("Player").transform;
			// The ground offset to the player is the velocity, so speed grows with distance; e.g. 4
			// units away moves 4 units per second.
			Vector3 translation = new Vector3(pl.position.x - transform.position.x, 0, pl.position.z - transform.position.z);
			transform.Translate(translation*Time.deltaTime, Space.World);
		}
		
		// Arriving within one unit of an end point on every axis flips the leg and restarts its
		// clock, so the next leg's Lerp starts exactly at that end point.
		if(CheckPoints(transform.position, PointToGo) && !toPoint){
			toPoint = true;
			startTime = Time.time;
		}
		
		if(CheckPoints(transform.position, startPoint) && toPoint){
			toPoint = false;
			startTime = Time.time;
		}
		
		if(!activeEn && !dead && Movement == movementType.MovingBetweenPoints){
			move = true;
			if(!toPoint){
				// The Lerp fraction is elapsed time times speed over leg length; e.g. speed 1 on a
				// 10-unit leg puts the enemy halfway after 5 seconds.
				float distCovered = (Time.time - startTime) * MovementSpeed;
				float journeyLength = Vector3.Distance(startPoint, PointToGo);
				float fracJourney = distCovered / journeyLength;
				transform.position = Vector3.Lerp(startPoint, PointToGo, fracJourney);
				transform.LookAt(PointToGo);
			}else{
				float distCovered = (Time.time - startTime) * MovementSpeed;
				float journeyLength = Vector3.Distance(startPoint, PointToGo);
				float fracJourney = distCovered / journeyLength;
				transform.position = Vector3.Lerp(PointToGo, startPoint, fracJourney);
				transform.LookAt(startPoint);
			}
		}else{
			move = false;
			// The leg's clock waits while the enemy does not patrol, so it resumes where it left.
			startTime += Time.deltaTime;
		}
		
	}

	/// <summary>
	/// Compares each axis separately with an inclusive tolerance of 1, which tests a box and not a
	/// sphere: (0,0,0) and (1,1,1) match even though they are about 1.73 apart.
	/// </summary>
	bool CheckPoints(Vector3 first, Vector3 second){
		if(Mathf.Abs(first.x - second.x) <= 1){
			if(Mathf.Abs(first.y - second.y) <= 1){
				if(Mathf.Abs(first.z - second.z) <= 1){
					return true;
				}else{
					return false;
				}
			}else{
				return false;
			}
		}else{
			return false;
		}
	}
	
	void OnTriggerStay(Collider other){
		if(other.gameObject.tag == "Player"){
			// StartCoroutine runs the damage coroutine up to its first yield at once, so
			// takingDamage is already true for the checks below, and at most one attack flag deals
			// damage per frame.
			if(PlayerController.attack && !takingDamage){
				StartCoroutine(TakeDamage());
			}
			if(PlayerController.attack2 && !takingDamage){
				StartCoroutine(TakeDamage2());
			}
			if(PlayerController.attack3 && !takingDamage){
				StartCoroutine(TakeDamage3());
			}
		}
	}

	void OnTriggerEnter(Collider other){
		if(other.gameObject.tag == "Player"){
			// goodAttack marks the player as inside this enemy's own trigger, and Attack deals
			// damage only while it is set.
			goodAttack = true;
		}
	}

	void OnTriggerExit(Collider other){
		if(other.gameObject.tag == "Player"){
			goodAttack = false;
		}
	}

	
	public void Activate(){
		// Only aggressive enemies respond to the field, but a player hit activates any enemy
		// through the TakeDamage coroutines.
		if(Agressive){
			activeEn = true;
		}
	}
	
	public void DeActivate(){
		if(Agressive){
			activeEn = false;
		}
	}
	
	/// <summary>
	/// Deals Damage once, waits TimeBetweenAttacks, then restarts itself while still active and
	/// alive; e.g. Damage 2 every 1 second drains 2 health per second while in contact.
	/// </summary>
	IEnumerator Attack(){
		if (activeEn && !dead && goodAttack){
			LevelManager.playerH -= Damage;
		}
		
		yield return new WaitForSeconds(TimeBetweenAttacks);
		if (activeEn && !dead){
			StartCoroutine("Attack");
		}
	}

	IEnumerator TakeDamage(){
		// A hit makes the enemy active and then blocks further hits for TimeBetweenTakingDamage
		// seconds.
		activeEn = true;
		takingDamage = true;
		Health -= PlayerController.damage1;
		yield return new WaitForSeconds(TimeBetweenTakingDamage);
		takingDamage = false;
	}
	
	IEnumerator TakeDamage2(){
		activeEn = true;
		takingDamage = true;
		Health -= PlayerController.damage2;
		yield return new WaitForSeconds(TimeBetweenTakingDamage);
		takingDamage = false;
	}
	
	IEnumerator TakeDamage3(){
		activeEn = true;
		takingDamage = true;
		Health -= PlayerController.damage3;
		yield return new WaitForSeconds(TimeBetweenTakingDamage);
		takingDamage = false;
	}
}
