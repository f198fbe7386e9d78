/*
 * Builds the menu, two levels and the game-over scene in code by adding the project's scripts to
 * new objects, then turns typed commands into engine input. Start registers the scenes in build
 * order, loads the menu and runs its first frames. Each later Do call changes the engine's shared
 * state (a click, a trigger pair or a held button) and then runs frames through Run. Run returns
 * the log and the last screen as text and empties the log. Main feeds standard input through Do
 * until a quit.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;

/// <summary>
/// The host's part: makes the scenes in code from the project's classes, loads the menu, then
/// takes typed commands for clicks, touches, buttons and time.
/// </summary>
public static class Program {

	/// <summary>
	/// Stops at the end of input, on the line quit, or once a script has called Application.Quit,
	/// which sets Engine.quit.
	/// </summary>
	public static void Main(){
		Console.Write(Start());
		string line;
		while(!Engine.quit && (line = Console.ReadLine()) != null && line != "quit"){
			Console.Write(Do(line));
		}
	}

	public static string Start(){
		Engine.AddScene("Menu", Menu);
		Engine.AddScene("Level 1", () => Level(true));
		Engine.AddScene("Level 2", () => Level(false));
		Engine.AddScene("GameOver", GameOverScene);
		Application.LoadLevel("Menu");
		// The first frame only carries out the pending load of Menu, which builds its objects; the
		// second starts them and draws the menu.
		return Run(2);
	}

	// Runs one command, then as many frames as it takes for its result to show.
	public static string Do(string line){
		// Splitting into at most two parts keeps the rest of the line whole, so names with spaces
		// such as Coin 1 or Try Again stay one argument.
		string[] words = line.Trim().Split(' ', 2);
		string arg = words.Length > 1 ? words[1] : string.Empty;
		// The command takes effect in the first frame, since a click answers in that frame's
		// OnGUI; the second frame shows what follows from it.
		int frames = 2;
		switch(words[0]){
		case "click":
			int n = 1;
			// A trailing " #n" picks the n-th button with that label: "Play #2" gives arg Play and
			// n 2. With no " #" the first button is meant.
			int k = arg.LastIndexOf(" #");
			if(k >= 0 && int.TryParse(arg.Substring(k + 2), out n)){
				arg = arg.Substring(0, k);
			}
			if(!Engine.Click(arg, k >= 0 ? n : 1)){
				return "error: no button " + arg + "\n";
			}
			break;
		case "enter":
		case "leave":
			// Triggers are reported between the object tagged Player and the named object, with
			// the player first.
			GameObject player = GameObject.FindGameObjectWithTag("Player");
			GameObject other = GameObject.Find(arg);
			if(player == null || other == null){
				return "error: no " + (player == null ? "Player" : arg) + " here\n";
			}
			// Touch refuses a second enter for a pair already touching, and a leave for a pair
			// that is not.
			if(!Engine.Touch(player, other, words[0] == "enter")){
				return "error: the player is " + (words[0] == "enter" ? "already" : "not") + " touching " + arg + "\n";
			}
			break;
		case "press":
			if(!new[] { "Fire1", "Fire2", "Fire3" }.Contains(arg)){
				return "error: no button " + arg + "\n";
			}
			// Run clears held after every frame, so a press is seen only by the Update of the next
			// frame.
			Engine.held.Add(arg);
			break;
		case "wait":
			if(!float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds)){
				return "error: wait SECONDS\n";
			}
			// deltaTime is 1/16 s, so wait 1.5 gives 24 frames and wait 0.5 gives 8; a wait under
			// half a frame runs none.
			frames = (int)Math.Round(seconds / Time.deltaTime);
			break;
		case "where":
			GameObject o = GameObject.Find(arg);
			if(o == null){
				return "error: no " + arg + " here\n";
			}
			// Run(0) runs no frame; it only prints and empties the log and repeats the last
			// screen.
			return o.transform.position + "\n" + Run(0);
		default:
			return "error: unknown command " + words[0] + "\n";
		}
		return Run(frames);
	}

	// Runs the frames, and on while a frame ends by loading a scene; prints the log and screen.
	static string Run(int frames){
		bool loaded = false;
		// After a frame that loaded a scene, loaded keeps the loop going past the count, so the
		// new scene's objects are started and drawn before output.
		for(int i = 0; (i < frames || loaded) && !Engine.quit; i++){
			loaded = Engine.Frame();
			Engine.held.Clear();
		}
		StringBuilder output = new StringBuilder();
		// Log lines come first, then every screen line with "| " in front, which is also put on
		// each line inside a multi-line entry.
		foreach(string s in Engine.log.Concat(Engine.screen.Select(s => "| " + s.Replace("\n", "\n| ")))){
			output.AppendLine(s);
		}
		Engine.log.Clear();
		return output.ToString();
	}

	static void Menu(){
		new GameObject("Main Menu").AddComponent<MainMenu>(m => {
			m.guiSkin = new GUISkin { name = "Skin" };
			m.EnableSaves = true;
			m.EnableLevelChoice = true;
			m.EnableCredits = true;
			// The credits test expects each side of the $ as its own screen line.
			m.Credits = "A 3D platformer$Thanks for playing";
			m.EnableLines = true;
		});
		// The menu scene is built again on each return to it; while a _LevelManager from before is
		// present, no second one is made.
		if(GameObject.Find("_LevelManager") != null){
			return;
		}
		GameObject lm = new GameObject("_LevelManager");
		lm.AddComponent<AudioSource>();
		lm.AddComponent<LevelManager>(l => {
			l.MainSkin = new GUISkin { name = "Skin" };
			l.EnableScoreText = true;
			l.scoreAlignment = Alignment.Top_Right;
			l.rightOffset = 200;
			l.bottomOffset = 100;
			l.EnableBonuses = true;
			l.BonusesName = "Coins";
			l.bonusesAlignment = Alignment.Top_Left;
			l.EnableTransferToNextLevelByScore = true;
			// Coins give 10 each, so the three coins of a level reach 30.
			l.NecessaryScore = 30;
			l.ShowNecessaryScore = true;
			l.DeleteScoreAfterLevel = true;
			l.DeleteBonusesAfterLevel = true;
			l.StartAmountOfLives = 3;
			l.ShowAmountOfLives = true;
			l.LivesAlignment = Alignment.Bottom_Right;
			l.PlayerStartHealth = 3;
			l.PlayerMaxHealth = 5;
			l.CollectingBonusSound = new AudioClip { name = "BonusSound" };
			l.EnableGameObjectInActiveCheckPoint = true;
			l.GameObjectName = "Flag";
			l.MenuScene = "Menu";
			l.LevelScenes = new[] { "Level 1", "Level 2" };
			l.GameOverScene = "GameOver";
		});
	}

	// Both levels: a player, three coins and three spikes; the first also has the rest.
	static void Level(bool first){
		// The tag is how the enter and leave commands and the scripts find the player.
		new GameObject("Player") { tag = "Player" }.AddComponent<PlayerController>();
		for(int i = 1; i <= 3; i++){
			new GameObject("Coin " + i).AddComponent<CollectableThing>(c => {
				c.AmountOfScore = 10;
				c.AmountOfBonuses = 1;
			});
			// Spikes take 10 health, more than the player's maximum of 5, so each one costs a
			// life.
			new GameObject("Spikes " + i).AddComponent<CollectableThing>(c => c.AmountOfRemoveHealth = 10);
		}
		if(!first){
			return;
		}
		new GameObject("Heart").AddComponent<CollectableThing>(c => c.AmountOfAddHealth = 5);
		for(int i = 1; i <= 2; i++){
			// The check points are at x 5 and x 10, and each has a Flag child at the same place
			// whose Renderer is logged as shown or hidden.
			GameObject cp = Place("CheckPoint " + i, new Vector3(5 * i, 0, 0), null);
			cp.AddComponent<AudioSource>();
			cp.AddComponent<CheckPoint>(c => c.CheckPointSound = new AudioClip { name = "CheckPointSound" });
			Place("Flag", cp.transform.position, cp.transform).AddComponent<Renderer>();
		}
		new GameObject("Platform").AddComponent<CrashingPlatform>(p => p.CrashAfter = 2);
		GameObject enemy = MakeEnemy("Enemy", new Vector3(0, 0, 10), e => {
			e.Agressive = true;
			e.Movement = movementType.MovingBetweenPoints;
			e.PointToGo = new Vector3(0, 0, 15);
			e.Health = e.MaxHeath = 3;
			e.Damage = 1;
			e.ScoreForKilling = 5;
			e.BonusesForKilling = 1;
		});
		Place("Enemy Field", enemy.transform.position, enemy.transform).AddComponent<EnemyField>();
		MakeEnemy("Guard", new Vector3(0, 0, -10), e => {
			e.Movement = movementType.Standing;
			e.Health = e.MaxHeath = 2;
			e.EnableRegeneration = true;
			e.RegenerationPerSecond = 1;
		});
	}

	static void GameOverScene(){
		GameObject g = new GameObject("Game Over");
		g.AddComponent<AudioSource>();
		g.AddComponent<GameOver>(o => {
			o.guiSkin = new GUISkin { name = "Skin" };
			o.gameOverMusic = new AudioClip { name = "GameOverMusic" };
		});
	}

	static GameObject Place(string name, Vector3 position, Transform parent){
		GameObject o = new GameObject(name);
		o.transform.position = position;
		o.transform.parent = parent;
		return o;
	}

	/// <summary>
	/// set runs after the four clips are assigned, so it can override them, and still before Awake,
	/// because AddComponent calls Awake after its set.
	/// </summary>
	static GameObject MakeEnemy(string name, Vector3 position, Action<Enemy> set){
		GameObject o = Place(name, position, null);
		o.AddComponent<Animation>();
		o.AddComponent<Enemy>(e => {
			e.idleAnimation = new AnimationClip { name = "Idle" };
			e.runAnimation = new AnimationClip { name = "Run" };
			e.attackAnimation = new AnimationClip { name = "Attack" };
			e.dieAnimation = new AnimationClip { name = "Die" };
			set(e);
		});
		return o;
	}
}
