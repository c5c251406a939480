using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Launches the game afresh for a test and plays it through the host's scene building and
/// commands, keeping what it prints.
/// </summary>
public class Play
{
	// The first value of every static of the scripts and stand-ins, as a new launch has them.
	static readonly Dictionary<FieldInfo, object> launch = typeof(LapManager).Assembly.GetTypes()
		.Where(t => !t.IsDefined(typeof(CompilerGeneratedAttribute)))
		.SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
		.Where(f => !f.IsInitOnly && !f.IsLiteral).ToDictionary(f => f, f => f.GetValue(null));

	readonly StringWriter printed = new StringWriter();

	public Play(params string[] commands)
	{
		// Fresh collections and settings objects stand in for the ones the launch made.
		foreach (var (field, value) in launch)
			field.SetValue(null, value == null || value is string || value.GetType().IsValueType ? value : Activator.CreateInstance(value.GetType()));
		Console.SetOut(printed);
		Game.Start();
		Run(commands);
	}

	// From the menu to Level1, through the level selection.
	public static readonly string[] ToLevel1 = { "click UiManager.Play LevelSelection", "click LevelSelectionScript.SelectVehicle" };

	public static Play Race(params string[] commands)
	{
		var play = new Play(ToLevel1);
		play.Run(commands);
		return play;
	}

	public void Run(params string[] commands)
	{
		foreach (var command in commands)
			Game.Run(command);
	}

	// What the game printed since the last call.
	public string News()
	{
		var news = printed.ToString();
		printed.GetStringBuilder().Clear();
		return news;
	}

	public static GameObject Find(string name) { return Engine.Objects.Find(o => o.name == name); }
	public static string Text(string name) { return Find(name).GetComponent<Text>().text; }
	public static T Script<T>() where T : Component { return Engine.Objects.Select(o => o.GetComponent<T>()).First(c => c != null); }
}
