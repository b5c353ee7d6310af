using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from an empty engine and empty saved settings, with the printed lines caught;
// no script may throw.
public abstract class GameTest : IDisposable
{
	protected readonly StringWriter Printed = new StringWriter();
	readonly TextWriter _console = Console.Out;

	protected GameTest()
	{
		Scenes.Register();
		Engine.Reset();
		Engine.SystemLanguage = SystemLanguage.English;
		PlayerPrefs.DeleteAll();
		Console.SetOut(Printed);
	}

	public void Dispose()
	{
		Console.SetOut(_console);
		Assert.Empty(Engine.Errors);
	}

	// Starts at the preload scene, which goes on to the menu, then loads the scene asked for.
	protected static void Boot(int scene = 1)
	{
		Engine.LoadScene(0);
		Engine.Run(0.04f);
		if (scene != 1) Engine.LoadScene(scene);
		Engine.Run(0.04f);
	}

	protected static void Play(params string[] commands)
	{
		foreach (string command in commands) Host.Command(command);
	}

	protected static GameObject Find(string path) { return Host.Find(path); }
	protected static bool Shown(string path)
	{
		try { return Host.Find(path) != null; }
		catch (ArgumentException) { return false; }
	}
	protected static T Get<T>(string path) { return Host.Find(path).GetComponent<T>(); }
	protected static int Saved(string key) { return PlayerPrefs.GetInt(key); }
	protected static GameController Referee { get { return Object.FindObjectOfType<GameController>(); } }

	protected static T Private<T>(object target, string field)
	{
		for (Type t = target.GetType(); t != null; t = t.BaseType)
		{
			FieldInfo f = t.GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly);
			if (f != null) return (T)f.GetValue(target);
		}
		throw new ArgumentException(field);
	}
}
