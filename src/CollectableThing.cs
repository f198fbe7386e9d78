/*
 * When the player touches it, adds each configured amount to the shared LevelManager counters,
 * asks the _LevelManager object through SendMessage to play its bonus sound, and then destroys
 * itself so it can be taken only once.
 */
using UnityEngine;

//This is class for creating bonuses
public class CollectableThing : MonoBehaviour {
		
	public int AmountOfScore;
	public int AmountOfBonuses;
	public int AmountOfAddHealth;
	public int AmountOfRemoveHealth;
	public int AmountOfAddMaxHealth;
	public int AmountOfRemoveMaxHealth;
	public int AmountOfAddLives;

	void OnTriggerEnter(Collider other){
		if(other.gameObject.tag == "Player"){
			LevelManager.score += AmountOfScore;
			LevelManager.bonuses += AmountOfBonuses;
			LevelManager.playerMH += AmountOfAddMaxHealth;
			LevelManager.playerMH -= AmountOfRemoveMaxHealth;
			LevelManager.playerH += AmountOfAddHealth;
			LevelManager.playerH -= AmountOfRemoveHealth;
			LevelManager.lives += AmountOfAddLives;

			GameObject.Find("_LevelManager").SendMessage("BonusCollected");

			Destroy(gameObject);
		}
	}
}
