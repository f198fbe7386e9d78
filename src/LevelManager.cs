using UnityEngine;

/// <summary>
/// Persists across scenes and keeps game state in statics so other scripts read it without a
/// reference.
/// </summary>
public class LevelManager : MonoBehaviour {

	//Allows to choose GUIStyle for lables
	public GUISkin MainSkin;

	//This is score that does not save between levels if DeleteScoreAfterLevel is set to True
	public static int score = 0;
	//This is of what corner score will be displayed
	public Alignment scoreAlignment;
	//This allows to enable word "Score" before displaying score
	public bool EnableScoreText;
	//This is offset from right for Score 
	public float rightOffset;
	//This is offset from bottom for Score
	public float bottomOffset;
	
	//This allows to enable showing of bonuses durign level
	public bool EnableBonuses;
	//This is real amount of bonuses that does not save between levels if DeleteBonusesAfterLevel is set to True
	public static int bonuses = 0;
	//Here you are entering name of bonuses displayed during level
	public string BonusesName = "Coins";
	//If you want to use picture for bonuses set this field's value to True
	public bool EnableBonusesPicture;
	//Here you are writing reference for displayed picture
	public Texture2D BonusesPicture;
	//This is of what corner bonuses will be displayed
	public Alignment bonusesAlignment;
	
	//This allows to go to next level in game with Score more than NecessaryScore.
	// Taking score form current level
	public bool EnableTransferToNextLevelByScore;
	public int NecessaryScore;
	//This allows to display necessary score during level
	public bool ShowNecessaryScore;
	//This allows delete score after each level
	public bool DeleteScoreAfterLevel;
	
	//This allows to go to next level in game with Bonuses more than NecessaryAmountOfBonusesL.
	// Taking bonuses form current level
	public bool EnableTransferToNextLevelByBonuses;
	public int NecessaryAmountOfBonuses;
	//This allows to display NecessaryAmountOfBonuses during level
	public bool ShowNecessaryAmountOfBonuses;
	//This allows delete bonuses after each level
	public bool DeleteBonusesAfterLevel;
	
	//Lives are like that:
	//	You have StartAmountOfLives.
	//	When your Health <= 0 you die and amount of lives decrease (Amount of lives is Displayed)
	//	When amount of lives <= 0 game is over
	//This allows to enable zero life, that means that if you are dead and amount of lives is equal to 0, the game does not end (That's senseless, but possible) 
	public bool IncludeZeroLife;
	//This allows to enable using lives
	public bool EnableLives = true;
	//This allows enable lives recharge after every level
	public bool EachLevelTheSameAmountOfLives;
	//Start amount of lives
	public int StartAmountOfLives = 3;
	public bool ShowAmountOfLives;
	//This is of what corner lives will be displayed
	public Alignment LivesAlignment;
	//If you want to use picture for lives set this field's value to True
	public bool EnableLifePicture;
	//Here you are writing reference for displayed picture of lives
	public Texture2D LifePicture;

	//This is start health of player
	public int PlayerStartHealth;
	//This is max health of player
	public int PlayerMaxHealth;
	//This is actual health of player
	public static int playerH;
	//This is actual max health of player
	public static int playerMH;

	//This allows to use pictures for healthmeter
	public bool EnableHealthPictures;
	public Texture2D HealthPicture;
	public Vector2 HealthPictureSize;
	
	//This is sound for bonuses
	public AudioClip CollectingBonusSound = null;
	
	//This is object for activa check point
	public bool EnableGameObjectInActiveCheckPoint;
	public static bool enableGOinCP;
	public string GameObjectName;
	public static string GOinCPName;
	
	//Scenes
	public string MenuScene;
	public string[] LevelScenes;
	public string GameOverScene;
	
	//Here is saved last check point
	public static Transform last_CP;

	//Here is saved current level
	private string LevelName = string.Empty;

	public static string main_menu;

	void Awake(){
		// Survives scene loads so the scene-change check in Update can reset and save state.
		DontDestroyOnLoad(this.gameObject);

		LevelName = Application.loadedLevelName;

		enableGOinCP = EnableGameObjectInActiveCheckPoint;
		GOinCPName = GameObjectName;
		main_menu = MenuScene;
	}
	
	// Use this for initialization
	void Start () {
		// Requires MainMenu.Awake to have run earlier, otherwise the save key is null.
		saveCode = MainMenu.saveCode;
		playerH = PlayerStartHealth;
		playerMH = PlayerMaxHealth;
		lives = StartAmountOfLives;
	}
	
	// Update is called once per frame
	void Update () {
		//Checks if scene has changed
		if(LevelName != Application.loadedLevelName){
			if(Application.loadedLevelName != GameOverScene){
				bool exists = false;
				// The save key stores the latest level; "_lvls" holds a ';'-separated list of
				// reached levels, e.g. ";Level 1;Level 2".
				if(Application.loadedLevelName != MenuScene){
					PlayerPrefs.SetString(saveCode, Application.loadedLevelName);
				}
				string levels = PlayerPrefs.GetString(saveCode + "_lvls", string.Empty);
				if(levels.Length > 0){
					string[] levelNames = levels.Split(';');
					foreach(string s in levelNames){
						if(s != string.Empty && s == Application.loadedLevelName){
							exists = true;
						}
					}
				}
				// Appends only new, non-menu scenes so the list has no duplicates.
				if(!exists && Application.loadedLevelName != MenuScene){
					PlayerPrefs.SetString(saveCode + "_lvls", PlayerPrefs.GetString(saveCode + "_lvls", string.Empty) + ";" + Application.loadedLevelName);
				}
			}else{
				// Entering the game-over scene resets the run; health goes to the configured max,
				// not start, health.
				playerH = PlayerMaxHealth;
				lives = StartAmountOfLives;
				bonuses = 0;
				score = 0;
			}
			LevelName = Application.loadedLevelName;
			onceLoad = false;
			if(DeleteBonusesAfterLevel){
				bonuses = 0;
			}
			if(DeleteScoreAfterLevel){
				score = 0;
			}
			if(EachLevelTheSameAmountOfLives){
				lives = StartAmountOfLives;
			}
		}
		
		if(Application.loadedLevelName != GameOverScene){
			// With IncludeZeroLife, the game ends only below zero lives.
			if(lives == 0 && !IncludeZeroLife){
				Application.LoadLevel(GameOverScene);
			}
			
			if(lives < 0){
				Application.LoadLevel(GameOverScene);
			}
		
			if(playerH > playerMH){
				playerH = playerMH;
			}
		
			// Sends "Die" every frame while effective health is at or below zero; the player
			// object must handle it.
			if((playerH + AndroidMM.fHP) <= 0 && Application.loadedLevelName != GameOverScene && Application.loadedLevelName != MenuScene){
				GameObject.FindGameObjectWithTag("Player").SendMessage("Die");
			}
			
			// onceLoad stops repeated loads while the next scene starts; a scene change resets it.
			if(EnableTransferToNextLevelByScore && score >= NecessaryScore && !onceLoad){
				onceLoad = true;
				// Next scene by build index, so level order in the build settings matters.
				Application.LoadLevel(Application.loadedLevel + 1);
			}
			
			if(EnableTransferToNextLevelByBonuses && bonuses >= NecessaryAmountOfBonuses && !onceLoad){
				onceLoad = true;
				Application.LoadLevel(Application.loadedLevel + 1);
			}
		}
	}
	
	//Rects for lables
	private Rect scoreR;
	private string scoreT;
	private Rect bonusesR;
	private bool onceLoad = false;
	private Rect livesR;

	//Lives
	public static int lives;

	void OnGUI(){
		if(Application.loadedLevelName != MenuScene && Application.loadedLevelName != GameOverScene){
			GUI.skin = MainSkin;
			
			scoreT = string.Empty;
			
			if(EnableScoreText){
				scoreT += "Score: ";
			}
			
			scoreT += score.ToString();
			
			if(ShowNecessaryScore && EnableTransferToNextLevelByScore){
				scoreT = scoreT + "/ " + NecessaryScore.ToString();
			}
			
			if(scoreAlignment == Alignment.Top_Right){
				// Right-aligned labels use rightOffset as both inset and width.
				scoreR = new Rect(Screen.width-rightOffset, 5, rightOffset, 100);
			}else if(scoreAlignment == Alignment.Top_Left){
				scoreR = new Rect(10, 5, Screen.width/2, 100);
			}else if(scoreAlignment == Alignment.Bottom_Right){
				scoreR = new Rect(Screen.width-rightOffset, Screen.height-bottomOffset, rightOffset, bottomOffset);
			}else if(scoreAlignment == Alignment.Bottom_Left){
				scoreR = new Rect(10, Screen.height-bottomOffset, Screen.width/2, bottomOffset);
			}
			
			if(bonusesAlignment == Alignment.Top_Right){
				bonusesR = new Rect(Screen.width-rightOffset, 5, rightOffset, 100);
			}else if(bonusesAlignment == Alignment.Top_Left){
				bonusesR = new Rect(10, 5, Screen.width/2, 100);
			}else if(bonusesAlignment == Alignment.Bottom_Right){
				bonusesR = new Rect(Screen.width-rightOffset, Screen.height-bottomOffset, rightOffset, bottomOffset);
			}else if(bonusesAlignment == Alignment.Bottom_Left){
				bonusesR = new Rect(10, Screen.height-bottomOffset, Screen.width/2, bottomOffset);
			}
			
			if(LivesAlignment == Alignment.Top_Right){
				livesR = new Rect(Screen.width-rightOffset, 5, rightOffset, 100);
			}else if(LivesAlignment == Alignment.Top_Left){
				livesR = new Rect(10, 5, Screen.width/2, 100);
			}else if(LivesAlignment == Alignment.Bottom_Right){
				livesR = new Rect(Screen.width-rightOffset, Screen.height-bottomOffset, rightOffset, bottomOffset);
			}else if(LivesAlignment == Alignment.Bottom_Left){
				livesR = new Rect(10, Screen.height-bottomOffset, Screen.width/2, bottomOffset);
			}
			
			GUI.Label(scoreR, scoreT, "Score");
			
			if(EnableBonuses){
				if(EnableBonusesPicture){
					if(EnableTransferToNextLevelByBonuses && ShowNecessaryAmountOfBonuses){
						GUI.Label(bonusesR, new GUIContent(bonuses.ToString() + "/ " + NecessaryAmountOfBonuses.ToString(), BonusesPicture), "Bonuses");
					}else{
						GUI.Label(bonusesR, new GUIContent(bonuses.ToString(), BonusesPicture), "Bonuses");
					}
				}else{
					if(EnableTransferToNextLevelByBonuses && ShowNecessaryAmountOfBonuses){
						GUI.Label(bonusesR, new GUIContent(BonusesName + ": " + bonuses.ToString() + "/" + NecessaryAmountOfBonuses.ToString(), BonusesPicture), "Bonuses");
					}else{
						GUI.Label(bonusesR, BonusesName + ": " + bonuses.ToString(), "Bonuses");
					}
				}
			}
			
			if(EnableHealthPictures){
				// One picture per health point; effective health from AndroidMM.fHP is not drawn
				// in this mode.
				for(int i = 0; i < playerH; i++){
					GUI.Label(new Rect(10 + HealthPictureSize.x*i, 10, HealthPictureSize.x, HealthPictureSize.y), HealthPicture);
				}
			}else{
				GUI.Label(new Rect(10, 5, Screen.width/2, 200), "Health: " + (playerH + AndroidMM.fHP).ToString(), "HealthText");
			}
			
			if(EnableLives){
				if(EnableLifePicture){
					GUI.Label(livesR, new GUIContent("x " + lives.ToString(), LifePicture), "Lives");
				}else{
					GUI.Label(livesR, "Lives: " + lives.ToString(), "Lives");
				}
			}
		}
	}
	
	public static string saveCode;
	
	/// <summary>
	/// Called by name through SendMessage from collected bonuses.
	/// </summary>
	public void BonusCollected(){
		audio.clip = CollectingBonusSound;
		audio.Play();
	}
}
