using System;
using System.IO;
using Assets.Data;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts a fresh world with the start example's scenes and its own save folder.</summary>
public abstract class GameTest
{
	protected GameTest()
	{
		Host.Reset();
		Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
		PlayerPrefs.DeleteAll();
		Scenes.RegisterAll();
	}

	protected static StorageController Storage => StorageController.Instance;
	protected static int Scene => SceneManager.GetActiveScene().buildIndex;

	/// <summary>Starts the game in the main menu, as a new run of the program does.</summary>
	protected static void Launch()
	{
		Host.Reset();
		Scenes.RegisterAll();
		Host.Load(0);
		Host.Frame();
	}

	protected static void Play(int level)
	{
		Launch();
		Load(level);
		Host.Frames(2);
	}

	protected static void Load(int scene)
	{
		SceneManager.LoadScene(scene);
		Host.Frame();
	}

	protected static string Log(Action action)
	{
		TextWriter console = Console.Out;
		StringWriter log = new StringWriter();
		Console.SetOut(log);
		try { action(); }
		finally { Console.SetOut(console); }
		return log.ToString();
	}
}
