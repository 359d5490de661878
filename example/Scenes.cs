// The host's scenes, built in code with the fields that the editor would set (engine scenes are not
// written): 0 main menu, 1 level select, 6-17 levels. Other build indices load an empty scene.
using Assets.Data;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

/// <summary>
/// Each scene builder overwrites these fields, so they always point at the components of the most
/// recently built scene, and the objects of the previous scene have been destroyed by then.
/// </summary>
public static class Scenes
{
	public static GameObject Manager;
	public static MainMenuController Menu;
	public static AudioSliderController Sliders;
	public static ClickScript[] Buttons;
	public static ButtonStarController[] Stars;
	public static StarCounter Counter;
	public static GenericTextTranslate Translate;
	public static PlayerController Ball;
	public static FlagScript Flag;
	public static VictoryMenuController Victory;
	public static SlideInMenuController Pause;
	public static KillPlayerByTouch Hazard;
	public static Rigidbody2D Crate;

	public static void RegisterAll()
	{
		Host.Register(0, MainMenu);
		Host.Register(1, LevelSelect);
		// The loop registers build indices 6 to 17, which is twelve levels.
		for (int i = 6; i <= 17; i++)
		{
			// The copy into level is needed because a for loop's variable is shared by every
			// lambda. Without it, each builder would run after the loop ends and call Level(18).
			int level = i;
			Host.Register(level, () => Level(level));
		}
	}

	/// <summary>
	/// The sample count is seconds times 44100. The default of one second gives 44100 samples, so
	/// the clip's length works out to 1.
	/// </summary>
	public static AudioClip Clip(string name, float seconds = 1) => AudioClip.Create(name, (int)(seconds * 44100), 2, 44100, false);

	/// <summary>An inactive object: the caller sets its fields, then activates it, as a scene load does.</summary>
	public static GameObject Make(string name, float x = 0, float y = 0, string tag = "Untagged")
	{
		// The object starts inactive so that Awake and OnEnable do not run until the caller has
		// filled in the component fields and activates it.
		GameObject go = new GameObject(name, typeof(RectTransform)) { tag = tag };
		go.SetActive(false);
		go.transform.position = new Vector3(x, y, 0);
		return go;
	}

	/// <summary>
	/// A TextTagId is added only when id is 0 or more. Its Level defaults to -1, and the label is
	/// activated before the Text is added.
	/// </summary>
	public static Text Label(string name, int id = -1, int level = -1)
	{
		GameObject go = Make(name);
		if (id >= 0)
		{
			TextTagId tag = go.AddComponent<TextTagId>();
			tag.ID = id;
			tag.Level = level;
		}
		go.SetActive(true);
		return go.AddComponent<Text>();
	}

	static void MainMenu()
	{
		// The game manager's fields are set while it is inactive. It holds one background clip per
		// season, in the order spring, summer, fall and winter.
		Manager = Make("Game Manager");
		Manager.AddComponent<AudioSource>();
		UnitySingleton singleton = Manager.AddComponent<UnitySingleton>();
		singleton.CrossFadeDuration = 1;
		singleton.BackgroundMusic = new[] { Clip("Spring theme"), Clip("Summer theme"), Clip("Fall theme"), Clip("Winter theme") };
		Manager.SetActive(true);

		// Credits start 1200 units below the screen and stats start 2000 units to the left. Their
		// on-screen positions are given as 0 in the setups below.
		GameObject credits = Make("Credits", 0, -1200);
		GameObject stats = Make("Stats", -2000, 0);
		GameObject menuObject = Make("Main Menu");
		Menu = menuObject.AddComponent<MainMenuController>();
		Menu.CreditsSettings = new MainMenuController.CreditsSetup { CreditsMenuElement = credits, OnScreenYPos = 0 };
		Menu.StatsSettings = new MainMenuController.StatsSetup
		{
			StatsMenuElement = stats, OnScreenXPos = 0,
			TotalBombsUsed = Label("Total bombs"), TotalStars = Label("Total stars"), TotalAttempts = Label("Total attempts"), TotalDeaths = Label("Total deaths"),
			SeasonBombsUsed = Label("Season bombs"), SeasonStars = Label("Season stars"), SeasonAttempts = Label("Season attempts"), SeasonDeaths = Label("Season deaths"),
			SeasonDropdown = stats.AddComponent<Dropdown>()
		};
		// The listener refreshes the season stats when the dropdown's value changes. Setting the
		// same value again raises no event.
		Menu.StatsSettings.SeasonDropdown.onValueChanged.AddListener(season => Menu.UpdateSeasonStats());
		Menu.LanguageData = new MainMenuController.LanguageSetup
		{
			LanguageText = Label("Language"),
			TextObjects = new[] { Label("Continue", 0), Label("Play", 1), Label("Stats", 2), Label("Credits", 3), Label("Exit", 4), Label("Level header", 11, 1) }
		};
		// The menu object is activated last, so its controller wakes only once both of its panels
		// and all of its labels exist.
		stats.SetActive(true);
		credits.SetActive(true);
		menuObject.SetActive(true);

		GameObject sliders = Make("Volume");
		Sliders = sliders.AddComponent<AudioSliderController>();
		// Only the names musicVol and sfxVol are exposed, with starting values of -10 and -5.
		// SetFloat on any other name returns false and changes nothing.
		Sliders.MasterMixer = new AudioMixer();
		Sliders.MasterMixer.exposed["musicVol"] = -10;
		Sliders.MasterMixer.exposed["sfxVol"] = -5;
		Sliders.MusicSlider = sliders.AddComponent<Slider>();
		Sliders.SfxSlider = sliders.AddComponent<Slider>();
		sliders.SetActive(true);
	}

	static void LevelSelect()
	{
		// Three buttons are made, for build indices 6, 7 and 8. Each button carries a ClickScript
		// and a ButtonStarController that point at the same index.
		Buttons = new ClickScript[3];
		Stars = new ButtonStarController[3];
		for (int i = 0; i < 3; i++)
		{
			GameObject button = Make("Level " + (6 + i));
			Buttons[i] = button.AddComponent<ClickScript>();
			Buttons[i].LevelIndex = 6 + i;
			Stars[i] = button.AddComponent<ButtonStarController>();
			Stars[i].BuildIndex = 6 + i;
			// Each button gets three images for its stars, all on the button's own object.
			Stars[i].starImages = new[] { button.AddComponent<Image>(), button.AddComponent<Image>(), button.AddComponent<Image>() };
			button.SetActive(true);
		}

		GameObject counter = Make("Star Counter");
		Counter = counter.AddComponent<StarCounter>();
		Counter.StarCounterText = counter.AddComponent<Text>();
		counter.SetActive(true);

		GameObject texts = Make("Texts");
		Translate = texts.AddComponent<GenericTextTranslate>();
		// The labels use IDs 5 and 11. The first ID 11 label is given level 1, while the second
		// keeps the default of -1.
		Translate.TextObjects = new[] { Label("Season", 5), Label("Level 1", 11, 1), Label("Level", 11) };
		texts.SetActive(true);
	}

	static void Level(int buildIndex)
	{
		Make("Game State").AddComponent<GameStateController>().gameObject.SetActive(true);

		// The MainCamera tag is what Camera.main looks for, so without it the level would have no
		// main camera.
		GameObject cameraObject = Make("Main Camera", 0, 0, "MainCamera");
		cameraObject.AddComponent<Camera>();
		cameraObject.SetActive(true);

		// The victory screen is placed at x -960, left of the screen. The flag is given this
		// object as its victory screen.
		GameObject victoryObject = Make("Victory Screen", -960, 0);
		Victory = victoryObject.AddComponent<VictoryMenuController>();
		Victory.BombsUsedValueText = Label("Bombs used");
		Victory.BestValueText = Label("Best");
		Victory.GoalValueText = Label("Goal");
		victoryObject.SetActive(true);

		GameObject pauseObject = Make("Pause Menu", -960, 0);
		Pause = pauseObject.AddComponent<SlideInMenuController>();
		// The displayed level number is the build index minus 5, so build index 6 shows as level 1
		// and build index 17 as level 12.
		Pause.DisplayLevel = buildIndex - 5;
		Pause.ParValueText = Label("Par");
		Pause.BestValueText = Label("Best");
		Pause.BombsUsedText = Label("Bombs");
		Pause.StarsEarnedText = Label("Stars");
		Pause.RestartsPerformedText = Label("Restarts");
		Pause.DeathsText = Label("Deaths");
		Pause.LevelValueText = Label("Level");
		pauseObject.SetActive(true);

		// The prefab is kept out of the scene's object list, so frames never update it and a scene
		// load never destroys it. Copies of it get a DestroyByTime with a 0.5 s delay.
		GameObject explosion = Host.Prefab("Sonic Explosion");
		explosion.AddComponent<DestroyByTime>().Delay = 0.5f;

		// The Player tag is set on the ball, which sits at x -4, two units left of the crate and
		// ten units left of the flag.
		GameObject ball = Make("Ball", -4, 0, "Player");
		ball.AddComponent<CircleCollider2D>();
		ball.AddComponent<Rigidbody2D>();
		ball.AddComponent<AudioSource>();
		Ball = ball.AddComponent<PlayerController>();
		Ball.SonicBombRange = 3;
		Ball.SonicBombForce = 5;
		Ball.SonicExplosion = explosion;
		Ball.SonicExplosionSounds = new[] { Clip("Blast 1"), Clip("Blast 2") };
		Ball.BallSpawnSound = Clip("Inflate");
		Ball.BallDeathSound = Clip("Pop");
		Ball.anim = ball.AddComponent<Animator>();
		ball.SetActive(true);

		GameObject crate = Make("Crate", -2, 0);
		crate.AddComponent<BoxCollider2D>();
		Crate = crate.AddComponent<Rigidbody2D>();
		crate.SetActive(true);

		GameObject flag = Make("Flag", 6, 0);
		// The flag's collider is a trigger, so it is meant to be reached through trigger messages
		// rather than collisions.
		flag.AddComponent<BoxCollider2D>().isTrigger = true;
		Flag = flag.AddComponent<FlagScript>();
		Flag.VictorySounds = new[] { Clip("Great"), Clip("Good"), Clip("Done") };
		Flag.anim = flag.AddComponent<Animator>();
		Flag.VictoryScreen = victoryObject;
		flag.SetActive(true);

		// The spikes carry the Spike tag and sit four units below the origin, with a trigger
		// collider.
		GameObject spikes = Make("Spikes", 0, -4, "Spike");
		spikes.AddComponent<BoxCollider2D>().isTrigger = true;
		Hazard = spikes.AddComponent<KillPlayerByTouch>();
		spikes.SetActive(true);

		GameObject texts = Make("Texts");
		Translate = texts.AddComponent<GenericTextTranslate>();
		// The level label uses the same number as the pause menu, the build index minus 5.
		Translate.TextObjects = new[] { Label("Level", 11, buildIndex - 5), Label("Goal", 20), Label("Best", 21), Label("Bombs", 23) };
		texts.SetActive(true);
	}
}
