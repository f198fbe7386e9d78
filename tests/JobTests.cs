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
}
