/*
 * Plays the example game through Program.Do the way a user types commands, and checks the printed
 * log and screen lines. The scripts, the engine stubs and the example keep their state in static
 * fields. The constructor therefore restores them before every test and starts a new game, keeping
 * the printed menu. Tests that change LevelManager settings do so on the live object found through
 * Manager, between commands.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// What the scripts do, each driven through the example's scenes as a user types them.
/// </summary>
public class JobTests {

	/// <summary>
	/// Each static field's value as first seen, shared by all test instances.
	/// </summary>
	static Dictionary<FieldInfo, object> first;

	// Each test starts a fresh game: the scripts, the engine and the example keep their state in
	// statics, so every static goes back to what it held before the first game started, a
	// collection or other object to a new one of its type.
	public JobTests(){
		// Filled by the first test constructed: every static field that is not a constant and not
		// readonly, in every non-generic type of the assemblies of these three types.
		first ??= new[] { typeof(LevelManager), typeof(GameObject), typeof(Program) }
			.SelectMany(t => t.Assembly.GetTypes()).Where(t => !t.ContainsGenericParameters)
			.SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
			.Where(f => !f.IsLiteral && !f.IsInitOnly).ToDictionary(f => f, f => f.GetValue(null));
		foreach(KeyValuePair<FieldInfo, object> f in first){
			object v = f.Value;
			// Nulls, strings and value types are put back as they were; any other value becomes a
			// new instance of its type, so a list or set comes back empty.
			f.Key.SetValue(null, v == null || v is string || v.GetType().IsValueType ? v : Activator.CreateInstance(v.GetType()));
		}
		// scenes was reset to an empty list just above, so Start registers the four scenes without
		// doubling them.
		menu = Program.Start();
	}

	// What the start prints: the menu.
	string menu;

	// Runs the commands; returns what they print.
	static string Do(params string[] commands){
		return string.Concat(commands.Select(Program.Do));
	}

	static LevelManager Manager(){
		return GameObject.Find("_LevelManager").GetComponent<LevelManager>();
	}

	/// <summary>
	/// Play loads Level 1 and the three coins reach 30 and load Level 2. There each spike costs one
	/// of the 3 lives, and the third ends the game.
	/// </summary>
	static readonly string[] ToGameOverFromLevel2 = { "click Play", "enter Coin 1", "enter Coin 2", "enter Coin 3", "enter Spikes 1", "enter Spikes 2", "enter Spikes 3" };

	[Fact]
	public void PlayLoadsTheLevelAfterTheMenu(){
		Assert.StartsWith("loaded Level 1\n", Do("click Play"));
	}

	[Fact]
	public void CheckPointsBecomeTheRespawnPoint(){
		Do("click Play");
		Assert.Contains("CheckPoint 1 plays CheckPointSound\nCheckPoint 1/Flag shown\n", Do("enter CheckPoint 1"));
		Assert.Contains("CheckPoint 2 plays CheckPointSound\nCheckPoint 2/Flag shown\nCheckPoint 1/Flag hidden\n", Do("enter CheckPoint 2"));
		// The spikes kill the player, who comes back at CheckPoint 2, x 10.
		Assert.Contains("(10.0, 0.0, 0.0)", Do("enter Spikes 1", "where Player"));
	}

	[Fact]
	public void TheNecessaryScoreLoadsTheNextSceneInEveryLevel(){
		Assert.Contains("loaded Level 2\n", Do("click Play", "enter Coin 1", "enter Coin 2", "enter Coin 3"));
		// Score starts over in Level 2, so three more coins are needed; passing the last level
		// loads GameOver.
		Assert.Contains("loaded GameOver\n", Do("enter Coin 1", "enter Coin 2", "enter Coin 3"));
	}

	[Fact]
	public void EnteringALevelSavesItToResumeButNotTheMenu(){
		Do(ToGameOverFromLevel2);
		Do("click Main Menu");
		Assert.StartsWith("loaded Level 2\n", Do("click Play #2"));
	}

	[Fact]
	public void TheSecondPlayLoadsLevel1WhenNothingIsSaved(){
		Assert.StartsWith("loaded Level 1\n", Do("click Play #2"));
	}

	[Fact]
	public void ChooseLevelListsEachLevelReachedOnceAndLoadsIt(){
		Do(ToGameOverFromLevel2);
		Do("click Main Menu");
		// Level 1 is listed once, though it was entered twice.
		Assert.Equal("| [Level 1]\n| [Level 2]\n| [Return]\n", Do("click Choose Level"));
		Assert.StartsWith("loaded Level 1\n", Do("click Level 1"));
		Do("enter Spikes 1", "enter Spikes 2", "enter Spikes 3", "click Main Menu");
		Assert.Equal("| [Level 1]\n| [Level 2]\n| [Return]\n", Do("click Choose Level"));
		Assert.Contains("| [Choose Level]\n", Do("click Return"));
	}

	[Fact]
	public void CreditsShowTheirLinesAndReturn(){
		Assert.Equal("| A 3D platformer\n| Thanks for playing\n| [Return]\n", Do("click Credits"));
		Assert.Contains("| [Credits]\n", Do("click Return"));
	}

	[Fact]
	public void ExitQuits(){
		Assert.StartsWith("quit\n", Do("click Exit"));
	}

	[Fact]
	public void TheHudShowsOnlyInLevels(){
		Assert.DoesNotContain("Score", menu);
		// Score and lives sit 200 in from the right edge of the 800-wide screen, at x 600; lives
		// also sit 100 above the bottom of the 600-high screen, at y 500.
		Assert.Contains("| Score: 0/ 30 at 600,5\n| Coins: 0 at 10,5\n| Health: 3 at 10,5\n| Lives: 3 at 600,500\n", Do("click Play"));
		Do("enter Spikes 1", "enter Spikes 2");
		// The third spike ends the game, and the GameOver scene draws no HUD.
		Assert.DoesNotContain("Score", Do("enter Spikes 3"));
	}

	[Fact]
	public void HealthAndBonusesPicturesAndTheNecessaryBonuses(){
		LevelManager m = Manager();
		m.EnableHealthPictures = true;
		m.HealthPicture = new Texture2D { name = "Heart" };
		m.HealthPictureSize = new Vector2(32, 32);
		m.EnableBonusesPicture = true;
		m.BonusesPicture = new Texture2D { name = "Coin" };
		string hud = Do("click Play");
		// One heart is drawn per point of health, each 32 to the right of the last: x 10, 42 and
		// 74 for health 3.
		Assert.Contains("| <Coin> 0 at 10,5\n| <Heart> at 10,10\n| <Heart> at 42,10\n| <Heart> at 74,10\n| Lives", hud);
		m.EnableTransferToNextLevelByBonuses = true;
		m.ShowNecessaryAmountOfBonuses = true;
		m.NecessaryAmountOfBonuses = 3;
		Assert.Contains("| <Coin> 1/ 3 at 10,5\n", Do("enter Coin 1"));
	}

	[Fact]
	public void CollectablesChangeTheHudPlayTheSoundAndGo(){
		string coin = Do("click Play", "enter Coin 1");
		Assert.Contains("_LevelManager plays BonusSound\n", coin);
		Assert.Contains("Coin 1 destroyed\n| Score: 10/ 30 at 600,5\n| Coins: 1 at 10,5\n", coin);
		// The Heart adds 5 to health 3, and the result is held at the maximum of 5.
		Assert.Contains("| Health: 5 at", Do("enter Heart"));
		// A collected coin has been destroyed, so GameObject.Find gives null and the command
		// fails.
		Assert.StartsWith("error", Do("enter Coin 1"));
	}

	[Fact]
	public void TheNecessaryBonusesLoadTheNextLevelInsteadOfScore(){
		LevelManager m = Manager();
		m.EnableTransferToNextLevelByScore = false;
		m.EnableTransferToNextLevelByBonuses = true;
		m.ShowNecessaryAmountOfBonuses = true;
		m.NecessaryAmountOfBonuses = 2;
		// With the score route off, the score line shows no target.
		Assert.Contains("| Score: 0 at 600,5\n| Coins: 0/2 at 10,5\n", Do("click Play"));
		Assert.DoesNotContain("loaded", Do("enter Coin 1"));
		Assert.Contains("loaded Level 2\n", Do("enter Coin 2"));
	}

	[Fact]
	public void APlatformCrashesAfterItsTime(){
		Do("click Play", "enter Platform");
		Assert.DoesNotContain("destroyed", Do("wait 1.5"));
		// CrashAfter is 2 s: 1.5 s is 24 frames and not yet enough, and the next 0.5 s reaches 32.
		Assert.Contains("Platform destroyed\n", Do("wait 0.5"));
	}

	[Fact]
	public void AnEnemyPatrolsThenChasesAndAttacksInsideItsField(){
		string patrol = Do("click Play", "wait 2", "where Enemy");
		Assert.Contains("Enemy animates Run (Loop)\n", patrol);
		// Two seconds in, the enemy is at z 12, between its start at z 10 and its point at z 15.
		Assert.Contains("(0.0, 0.0, 12.0)\n", patrol);
		Do("wait 6");
		Assert.StartsWith("(0.0, 0.0, 11.1)\n", Do("where Enemy"));
		Assert.Contains("Enemy animates Attack (Loop)\n", Do("enter Enemy Field"));
		Do("leave Enemy Field", "enter Enemy Field");
		Assert.Contains("| Health: 1 at", Do("enter Enemy", "wait 2", "where Enemy"));
		Assert.Contains("Enemy animates Run (Loop)\n", Do("leave Enemy Field"));
		Assert.Contains("| Health: 1 at", Do("wait 2"));
		Do("leave Enemy", "enter CheckPoint 2", "enter Spikes 1", "enter Enemy Field", "wait 6");
		// After the spikes the player is back at CheckPoint 2, and the chasing enemy ends at that
		// spot, x 10.
		Assert.StartsWith("(10.0, 0.0, 0.0)\n", Do("where Enemy"));
		Assert.Contains("(0.0, 0.0, 12.7)\n", Do("leave Enemy Field", "where Enemy"));
	}

	[Fact]
	public void PlayerAttacksHurtEnemiesOncePerSecondAndWakeThem(){
		Assert.Contains("Guard animates Attack (Loop)\n", Do("click Play", "enter Guard", "press Fire1"));
		Do("leave Guard", "enter Enemy", "press Fire2");
		// Fire2 took 2 of the enemy's 3 health; another attack within the same second does
		// nothing.
		Assert.DoesNotContain("Die", Do("press Fire1"));
		string die = Do("wait 1", "press Fire1");
		Assert.Contains("Enemy animates Die (Once)\n", die);
		// The kill pays the enemy's 5 score and 1 bonus.
		Assert.Contains("| Score: 5/ 30 at 600,5\n| Coins: 1 at 10,5\n", die);
	}

	[Fact]
	public void RegenerationHealsAndTheRewardIsPaidOnce(){
		Do("click Play", "enter Guard", "press Fire1", "wait 1");
		// The Guard has 2 health: Fire1 takes 1 and a second of regeneration gives it back, twice
		// over. Fire3's 3 damage then kills it.
		Assert.DoesNotContain("Die", Do("press Fire1", "wait 1"));
		Assert.Contains("Guard animates Die (Once)\n", Do("press Fire3"));
		Do("leave Guard", "enter Enemy", "press Fire3", "wait 1");
		// The Guard's kill paid nothing and the Enemy's paid 5 and 1; a further Fire3 on the dead
		// Enemy adds nothing.
		Assert.Contains("| Score: 5/ 30 at 600,5\n| Coins: 1 at 10,5\n", Do("press Fire3"));
	}

	[Fact]
	public void DeathTakesALifeAndReturnsToTheLastCheckPointOfThisLevel(){
		// Death restores health to the maximum of 5 rather than the start value of 3.
		Assert.Contains("| Health: 5 at 10,5\n| Lives: 2 at 600,500\n", Do("click Play", "enter CheckPoint 1", "enter Spikes 1"));
		Assert.StartsWith("(5.0, 0.0, 0.0)\n", Do("where Player"));
		Do("enter Coin 1", "enter Coin 2", "enter Coin 3", "enter Spikes 1");
		// The check point from Level 1 is not kept in Level 2, so the player returns to its start.
		Assert.StartsWith("(0.0, 0.0, 0.0)\n", Do("where Player"));
	}

	[Fact]
	public void GameOverLoopsItsMusicAndStartsTheRunAgain(){
		Do("click Play", "enter Coin 1", "enter Spikes 1", "enter Spikes 2");
		string over = Do("enter Spikes 3");
		Assert.Contains("loaded GameOver\nGame Over plays GameOverMusic (loop)\n| Game Over at 0,30\n| [Try Again]\n| [Main Menu]\n", over);
		Assert.StartsWith("loaded Menu\n", Do("click Try Again"));
		// Lives are back at 3 for the new run, while health still shows the 5 set at the last
		// death.
		Assert.Contains("| Score: 0/ 30 at 600,5\n| Coins: 0 at 10,5\n| Health: 5 at 10,5\n| Lives: 3 at 600,500\n", Do("click Play"));
	}

	[Fact]
	public void IncludeZeroLifeEndsTheGameOnlyBelowZero(){
		Manager().IncludeZeroLife = true;
		// With IncludeZeroLife, losing the third life leaves 0 and play goes on; the next death
		// ends the game.
		Assert.DoesNotContain("loaded GameOver", Do("click Play", "enter Spikes 1", "enter Spikes 2", "enter Spikes 3"));
		Assert.Contains("loaded GameOver\n", Do("enter Enemy Field", "enter Enemy", "wait 6"));
	}
}
