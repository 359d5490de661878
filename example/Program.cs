// The start: does the Unity host's part for a short walk through the game - main menu, Play, level 6,
// two sonic blasts, the ball reaching the flag, then Continue from the main menu.
using System;
using System.Linq;
using Assets.Data;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
	static void Show(string step) => Console.WriteLine($"[scene {SceneManager.GetActiveScene().buildIndex}] {step}");

	public static void Main()
	{
		// The builders must be registered before Host.Load, which looks up the build index among
		// them and builds nothing for an index that has none.
		Scenes.RegisterAll();
		// Host.Load builds scene 0 at once, and the ten frames that follow give each script its
		// Start and then its Update calls.
		Host.Load(0);
		Host.Frames(10);
		// The instance is kept so the game manager can be compared with the one found after the
		// next load of the main menu.
		UnitySingleton first = UnitySingleton.Instance;
		Show("main menu: " + string.Join(" | ", Scenes.Menu.LanguageData.TextObjects.Select(t => t.text)) + " | language " + Scenes.Menu.LanguageData.LanguageText.text);
		Show("save file: " + Application.persistentDataPath + "/gamedata.dat, continue point " + StorageController.Instance.GetContinueLevelIndex());

		Scenes.Menu.GoToPlay();
		Host.Frames(5);
		Show("level select: stars " + Scenes.Counter.StarCounterText.text + ", " + string.Join(" | ", Scenes.Translate.TextObjects.Select(t => t.text)));

		Scenes.Buttons[0].GoToLevel();
		Host.Frames(5);
		Show("level: " + string.Join(" | ", Scenes.Translate.TextObjects.Select(t => t.text)) + ", goal " + Scenes.Victory.GoalValueText.text);

		// For each click, Host.Mouse sets the pointer and Host.Press puts Fire1 into the input of
		// the next frame only, because Host.Frame clears all input when it ends.
		foreach (Vector3 click in new[] { new Vector3(800, 540, 0), new Vector3(700, 560, 0) })
		{
			Host.Mouse(click);
			Host.Press("Fire1");
			Host.Frame();
			Show($"Fire1 at {click}: bombs {PlayerController.GetBombsUsed()}, crate velocity {Scenes.Crate.velocity}");
		}

		// No physics runs here, so Host.Trigger sends OnTriggerEnter2D straight to the scripts on
		// the ball and on the flag, each receiving the other's collider.
		Host.Trigger(Scenes.Ball.GetComponent<Collider2D>(), Scenes.Flag.GetComponent<Collider2D>());
		// The thirty frames of 0.02 s give 0.6 s of game time, enough for tweens and coroutines
		// started by the flag to move on.
		Host.Frames(30);
		Show($"flag reached: victory screen at x {Scenes.Victory.transform.position.x}, bombs {Scenes.Victory.BombsUsedValueText.text}, best {Scenes.Victory.BestValueText.text}, goal {Scenes.Victory.GoalValueText.text}, stars {StorageController.Instance.GetLevelStars(6)}");

		Scenes.Victory.Quit();
		Host.Frame();
		Show("season list (empty scene here); back to the main menu");
		// SceneManager.LoadScene only records the index; the load happens at the end of the next
		// frame, which is why frames are played before the menu is read.
		SceneManager.LoadScene(0);
		Host.Frames(5);
		Show($"main menu again: continue point {StorageController.Instance.GetContinueLevelIndex()}, first game manager kept: {UnitySingleton.Instance == first}");

		Scenes.Menu.Continue();
		Host.Frames(5);
		StorageController s = StorageController.Instance;
		Show($"continued; stored: level 6 best {s.GetBestLevelPar(6)}, bombs {s.GetTotalBombsUsed()}, stars {s.GetTotalStars()}, attempts {s.GetTotalAttempts()}, deaths {s.GetTotalDeaths()}");
	}
}
