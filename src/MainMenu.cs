/*
 * Draws the main menu as three pages chosen by page: 0 for the buttons, 1 for the list of reached
 * levels, and 2 for the credits text. Awake copies the inspector save key into the static
 * saveCode. LevelManager reads that key and stores the last level and the reached-level list under
 * it in PlayerPrefs, and this menu reads both back. Exit buttons call ExitWithUI through Instance.
 */
using UnityEngine;

public class MainMenu : MonoBehaviour {
	public GUISkin guiSkin;

	//This allows to enable saves
	public bool EnableSaves;
	//This is key for players shared prefs saves
	public string UniSaveCode = "APK3D_1";
	//This allows to show level choice button
	public bool EnableLevelChoice;
	//This allows to show credits button
	public bool EnableCredits;
	public string Credits;
	//This allows to enable lines in credtis
	public bool EnableLines;
	
	//APK name (For saves, you can put anything and it still will work if it is not empty)
	public static string saveCode;
	
	/// <summary>
	/// Awake runs before any Start in the scene, so a LevelManager starting in this scene already
	/// sees this key.
	/// </summary>
	void Awake(){
		saveCode = UniSaveCode;
	}
	
	private int page = 0;
	private Vector2 scrollPosition;
	
	void OnGUI(){
		GUI.skin = guiSkin;
		// Page 0 stacks its buttons 75 pixels apart below Screen.height / 2.5, and each enabled
		// option pushes the later ones down, with Exit always last; e.g. at height 1000 the first
		// Play sits at 320 and the next button at 445.
		if(page == 0){
			if(GUI.Button(new Rect(Screen.width / 3, Screen.height / 2.5f - 80, Screen.width / 3, 100), "Play", "MButton")){
				// Loads the scene that follows this one in build order, so the menu must sit just
				// before the first level.
				Application.LoadLevel(Application.loadedLevel + 1);
			}
			if(EnableSaves){
				if(GUI.Button(new Rect(Screen.width / 3, Screen.height / 2.5f + 45, Screen.width / 3, 100), "Play", "MButton")){
					// Resumes at the scene name saved under UniSaveCode, or at a scene named Level
					// 1 when nothing has been saved yet.
					Application.LoadLevel(PlayerPrefs.GetString(UniSaveCode, "Level 1"));
				}
				if(EnableLevelChoice){
					if(GUI.Button(new Rect(Screen.width / 3, Screen.height / 2.5f + 120, Screen.width / 3, 100), "Choose Level", "MButton")){
						page = 1;
					}
					if(EnableCredits){
						if(GUI.Button(new Rect(Screen.width / 3, Screen.height / 2.5f + 195, Screen.width / 3, 100), "Credits", "MButton")){
							page = 2;
						}
						if(GUI.Button(new Rect(Screen.width / 3, Screen.height / 2.5f + 270, Screen.width / 3, 100), "Exit", "MButton")){
							CmBillingAndroid.Instance.ExitWithUI();
						}
					}else if(GUI.Button(new Rect(Screen.width / 3, Screen.height / 2.5f + 195, Screen.width / 3, 100), "Exit", "MButton")){
						CmBillingAndroid.Instance.ExitWithUI();
					}
				}else if(EnableCredits){
					if(GUI.Button(new Rect(Screen.width / 3, Screen.height / 2.5f + 120, Screen.width / 3, 100), "Credits", "MButton")){
						page = 2;
					}
					if(GUI.Button(new Rect(Screen.width / 3, Screen.height / 2.5f + 195, Screen.width / 3, 100), "Exit", "MButton")){
						CmBillingAndroid.Instance.ExitWithUI();
					}
				}else if(GUI.Button(new Rect(Screen.width / 3, Screen.height / 2.5f + 120, Screen.width / 3, 100), "Exit", "MButton")){
					CmBillingAndroid.Instance.ExitWithUI();
				}
			}else if(EnableLevelChoice){
				if(GUI.Button(new Rect(Screen.width / 3, Screen.height / 2.5f + 45, Screen.width / 3, 100), "Choose Level", "MButton")){
					page = 1;
				}
				if(EnableCredits){
					if(GUI.Button(new Rect(Screen.width / 3, Screen.height / 2.5f + 120, Screen.width / 3, 100), "Credits", "MButton")){
						page = 2;
					}
					if(GUI.Button(new Rect(Screen.width / 3, Screen.height / 2.5f + 195, Screen.width / 3, 100), "Exit", "MButton")){
						CmBillingAndroid.Instance.ExitWithUI();
					}
				}else if(GUI.Button(new Rect(Screen.width / 3, Screen.height / 2.5f + 120, Screen.width / 3, 100), "Exit", "MButton")){
					CmBillingAndroid.Instance.ExitWithUI();
				}
			}else if(EnableCredits){
				if(GUI.Button(new Rect(Screen.width / 3, Screen.height / 2.5f + 45, Screen.width / 3, 100), "Credits", "MButton")){
					page = 2;
				}
				if(GUI.Button(new Rect(Screen.width / 3, Screen.height / 2.5f + 120, Screen.width / 3, 100), "Exit", "MButton")){
					CmBillingAndroid.Instance.ExitWithUI();
				}
			}else if(GUI.Button(new Rect(Screen.width / 3, Screen.height / 2.5f + 45, Screen.width / 3, 100), "Exit", "MButton")){
				CmBillingAndroid.Instance.ExitWithUI();
			}
		}else if(page == 1){
			GUILayout.BeginArea(new Rect(Screen.width / 3, Screen.height / 2.5f - 30, Screen.width / 3, Screen.height / 2));
			scrollPosition = GUILayout.BeginScrollView(scrollPosition, GUILayout.Width(Screen.width / 3), GUILayout.Height(Screen.height / 2 - 100));
			// The stored list starts with ';', so splitting ";A;B" gives an empty first entry,
			// which the check below skips.
			string levels = PlayerPrefs.GetString(saveCode + "_lvls", string.Empty);
			if(levels.Length > 0){
				string[] levelNames = levels.Split(';');
				foreach(string s in levelNames){
					if(s != string.Empty){
						if(GUILayout.Button(s, "MButton")){
							Application.LoadLevel(s);
						}
					}
				}
			}
			GUILayout.EndScrollView();
			
			if(GUILayout.Button("Return", "MButton")){
				page = 0;
			}
			GUILayout.EndArea();
		}else if(page == 2){
			GUILayout.BeginArea(new Rect(Screen.width / 3, Screen.height / 2.5f - 30, Screen.width / 3, Screen.height / 2));
			
			if(EnableLines){
				// A '$' in Credits marks a line break, so A$B is shown as A and B on two lines,
				// each followed by a newline.
				string[] lines = Credits.Split('$');
				string text = string.Empty;
				foreach(string line in lines){
					text += line + "\n";
				}
				GUILayout.TextArea(text);
			}else{
				GUILayout.TextArea(Credits);
			}
			
			if(GUILayout.Button("Return", "MButton")){
				page = 0;
			}
			GUILayout.EndArea();
		}
	}
}
