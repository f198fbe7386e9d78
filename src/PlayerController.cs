using UnityEngine;

/// <summary>
/// The player, tagged "Player": holds the attack buttons for enemies and dies when LevelManager
/// sends "Die".
/// </summary>
public class PlayerController : MonoBehaviour {

	//True while "Fire1", "Fire2" or "Fire3" is held
	public static bool attack;
	public static bool attack2;
	public static bool attack3;
	//What each attack takes off an enemy's health
	public static int damage1 = 1;
	public static int damage2 = 2;
	public static int damage3 = 3;

	private Vector3 startPoint;

	void Start () {
		startPoint = transform.position;
	}

	void Update () {
		attack = Input.GetButton("Fire1");
		attack2 = Input.GetButton("Fire2");
		attack3 = Input.GetButton("Fire3");
	}

	//Takes a life, gives the health back and returns to the last check point of this level
	void Die(){
		LevelManager.lives--;
		LevelManager.playerH = LevelManager.playerMH;
		if(LevelManager.last_CP != null){
			transform.position = LevelManager.last_CP.position;
		}else{
			transform.position = startPoint;
		}
	}
}
