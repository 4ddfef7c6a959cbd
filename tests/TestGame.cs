using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Starts the program as a new process would: its own saved-data folder, the game's static state as it
/// was before any test ran, then the example's scene registration and the given first scene.
/// </summary>
public static class TestGame
{
	static readonly List<KeyValuePair<FieldInfo, object>> initialStatics = new List<KeyValuePair<FieldInfo, object>>();

	/// <summary>Takes the snapshot before any test touches the game.</summary>
	[System.Runtime.CompilerServices.ModuleInitializer]
	internal static void TakeSnapshot()
	{
		System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TestGame).TypeHandle);
	}

	static TestGame()
	{
		foreach (Type type in typeof(SaveManager).Assembly.GetTypes())
		{
			if (type.ContainsGenericParameters)
				continue;
			foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				if (!field.IsLiteral && !field.IsInitOnly)
					initialStatics.Add(new KeyValuePair<FieldInfo, object>(field, field.GetValue(null)));
		}
	}

	/// <summary>A new player: empty saved data, then the first scene.</summary>
	public static void Start(string scene = "Landing")
	{
		NewPlayer();
		Host.Start(scene);
	}

	/// <summary>The same player's next start: saved data kept, everything else new.</summary>
	public static void Restart(string scene = "Landing")
	{
		ResetStatics();
		Host.Start(scene);
	}

	/// <summary>An empty saved-data folder and the game's static state as a new process has it; no scene yet.</summary>
	public static void NewPlayer()
	{
		string folder = Path.Combine(Path.GetTempPath(), "na2048-tests", Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(folder);
		Environment.SetEnvironmentVariable("NA2048_DATA_PATH", folder);
		ResetStatics();
	}

	static void ResetStatics()
	{
		foreach (KeyValuePair<FieldInfo, object> field in initialStatics)
			field.Key.SetValue(null, field.Value);
	}

	/// <summary>Runs the commands and returns what the run printed.</summary>
	public static string Run(params string[] commands)
	{
		return Capture(() =>
		{
			foreach (string command in commands)
				Host.Run(command);
		});
	}

	/// <summary>Returns what the action printed.</summary>
	public static string Capture(Action action)
	{
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		try
		{
			action();
		}
		finally
		{
			Console.SetOut(console);
		}
		return output.ToString();
	}
}
