/*
 * The harness every test uses: a fresh game started through the host (an empty engine, empty
 * PlayerPrefs, a new data folder, every static field of the game back to its start value, the
 * host's scenes and prefabs registered), and small helpers to play it by the host's own commands.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Reflection.Emit;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class TestHost
{
	// An engine and a game with nothing played yet, the host's scenes registered; no scene loaded.
	public static void Fresh()
	{
		Player.PrefsFile = null;
		Player.DataPath = Directory.CreateTempSubdirectory().FullName;
		Player.Reset();
		foreach (Type t in typeof(Profile).Assembly.GetTypes())
		{
			if (t.ContainsGenericParameters) continue;
			foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				if (!f.IsLiteral && !f.IsInitOnly) f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
			if (t.TypeInitializer != null) Rerun(t.TypeInitializer);
		}
		Host.Game.Setup();
	}

	// Runs a static initializer again (reflection's own Invoke does nothing once it has run).
	static void Rerun(ConstructorInfo init)
	{
		DynamicMethod m = new DynamicMethod("rerun", null, Type.EmptyTypes, init.Module, true);
		ILGenerator il = m.GetILGenerator();
		il.Emit(OpCodes.Call, init);
		il.Emit(OpCodes.Ret);
		m.Invoke(null, null);
	}

	// A fresh game with `scene` loaded.
	public static void Start(string scene)
	{
		Fresh();
		Player.LoadScene(scene);
	}

	// Runs the host's commands, one a line, as a player types them; returns what the host printed.
	public static string Do(params string[] lines)
	{
		string printed = "";
		foreach (string l in lines) printed += Host.Commands.Run(l);
		return printed;
	}

	public static GameObject Find(string name) { return Host.Commands.Find(name); }

	public static void Run(float seconds) { Player.Run(seconds); }

	public static List<string> Labels { get { return Player.Labels; } }

	public static string Show() { return Host.Commands.Show(); }
}
