/*
 * Loops the game-over clip from Start and draws the game-over title with two buttons, each loading
 * the menu scene whose name LevelManager keeps in main_menu.
 */
using UnityEngine;

public class GameOver : MonoBehaviour {
	public GUISkin guiSkin;
	public AudioClip gameOverMusic = null;
	
	void Start(){
		audio.loop = true;
		audio.clip = gameOverMusic;
		audio.Play();
	}
	
	void OnGUI(){
		GUI.skin = guiSkin;
		
		GUI.Label(new Rect(0, 30, Screen.width, 200), "Game Over", "GameOver");
		
		if(GUI.Button(new Rect(Screen.width / 3, Screen.height - 200, Screen.width / 3, 100), "Try Again", "MButton")){
			Application.LoadLevel(LevelManager.main_menu);
		}
		
		if(GUI.Button(new Rect(Screen.width / 3, Screen.height - 100, Screen.width / 3, 100), "Main Menu", "MButton")){
			Application.LoadLevel(LevelManager.main_menu);
		}
	}
}
