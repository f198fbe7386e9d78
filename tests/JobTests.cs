using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// The jobs of shared/JOBS.md, each driven through the example's scenes as a user types them.
/// </summary>
public class JobTests {

	static Dictionary<FieldInfo, object> first;

	// Each test starts a fresh game: the scripts, the engine and the example keep their state in
	// statics, so every static goes back to what it held before the first game started, a
	// collection or other object to a new one of its type.
	public JobTests(){
		first ??= new[] { typeof(LevelManager), typeof(GameObject), typeof(Program) }
			.SelectMany(t => t.Assembly.GetTypes()).Where(t => !t.ContainsGenericParameters)
			.SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
			.Where(f => !f.IsLiteral && !f.IsInitOnly).ToDictionary(f => f, f => f.GetValue(null));
		foreach(KeyValuePair<FieldInfo, object> f in first){
			object v = f.Value;
			f.Key.SetValue(null, v == null || v is string || v.GetType().IsValueType ? v : Activator.CreateInstance(v.GetType()));
		}
		Program.Start();
	}

	// Runs the commands; returns what they print.
	static string Do(params string[] commands){
		return string.Concat(commands.Select(Program.Do));
	}

	[Fact]
	public void PlayLoadsTheLevelAfterTheMenu(){
		Assert.StartsWith("loaded Level 1\n", Do("click Play"));
	}

	[Fact]
	public void CheckPointsBecomeTheRespawnPoint(){
		Do("click Play");
		Assert.Contains("CheckPoint 1 plays CheckPointSound\nCheckPoint 1/Flag shown\n", Do("enter CheckPoint 1"));
		Assert.Contains("CheckPoint 2 plays CheckPointSound\nCheckPoint 2/Flag shown\nCheckPoint 1/Flag hidden\n", Do("enter CheckPoint 2"));
		Assert.Contains("(10.0, 0.0, 0.0)", Do("enter Spikes 1", "where Player"));
	}

	[Fact]
	public void TheNecessaryScoreLoadsTheNextSceneInEveryLevel(){
		Assert.Contains("loaded Level 2\n", Do("click Play", "enter Coin 1", "enter Coin 2", "enter Coin 3"));
		Assert.Contains("loaded GameOver\n", Do("enter Coin 1", "enter Coin 2", "enter Coin 3"));
	}

	[Fact]
	public void EnteringALevelSavesItToResumeButNotTheMenu(){
		Do("click Play", "enter Coin 1", "enter Coin 2", "enter Coin 3", "enter Spikes 1", "enter Spikes 2", "enter Spikes 3");
		Do("click Main Menu");
		Assert.StartsWith("loaded Level 2\n", Do("click Play #2"));
	}
}
