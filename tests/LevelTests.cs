/*
 * Plays real levels from the registered scenes. Play launches, loads a level and runs two frames,
 * after which Scenes gives the level's ball, flag, crate, hazard and menus. Tests click to set off
 * sonic blasts, press inputs and touch triggers. They then check the ball, the scene index, the UI
 * texts and the stored records, relaunching where a value must have reached the save file.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests : GameTest
{
	static Collider2D Ball => Scenes.Ball.GetComponent<Collider2D>();
	static AudioSource BallSound => Scenes.Ball.GetComponent<AudioSource>();
	static SpriteRenderer Face => Scenes.Ball.transform.GetChild(0).GetComponent<SpriteRenderer>();

	static void Click(Vector3 screenPoint)
	{
		Host.Mouse(screenPoint);
		Host.Press("Fire1");
		Host.Frame();
	}

	[Fact]
	public void LevelStartSpawnsTheBallAndWavesTheFlag()
	{
		Play(6);
		Assert.Equal("BallInflateAnimation", Scenes.Ball.anim.state);
		Assert.Equal("Inflate", BallSound.played.Single().name);
		Assert.Equal(0, PlayerController.GetBombsUsed());
		Assert.NotNull(Scenes.Ball.transform.GetChild(0).GetComponent<FaceController>());
		Assert.Equal("FlagAnimation", Scenes.Flag.anim.state);
	}

	[Fact]
	public void SonicBlastPushesBodiesInRangeAndCountsTheBomb()
	{
		Play(6);
		Click(new Vector3(960, 540, 0));
		Assert.Equal(1, PlayerController.GetBombsUsed());
		Assert.Equal(1, Storage.GetLevelBombsUsed(6));
		// A click at screen point (960, 540) makes a blast at world x 0. The blast sends the crate
		// left at 5 and leaves the ball's x speed at 0, and the bomb counts both for the run and
		// in the level's stored record.
		Assert.Equal(5, -Scenes.Crate.velocity.x, 3);
		Assert.Equal(0, Scenes.Ball.GetComponent<Rigidbody2D>().velocity.x);
		Assert.Equal(0, GameObject.Find("Sonic Explosion(Clone)").transform.position.x);
		Assert.StartsWith("Blast", BallSound.clip.name);
	}

	[Fact]
	public void SonicBlastSkipsSunAndIgnoredBodiesAndPausedClicks()
	{
		Play(6);
		Scenes.Crate.tag = "Sun";
		Click(new Vector3(800, 540, 0));
		Assert.Equal(0, Scenes.Crate.velocity.x);
		Scenes.Crate.tag = "Ignore Explosion";
		Click(new Vector3(800, 540, 0));
		Assert.Equal(0, Scenes.Crate.velocity.x);

		// A paused click is not counted. The total stays at the two blasts on the Sun and Ignore
		// Explosion crate, which count as bombs even though they do not move it.
		GameStateController.IsPaused = true;
		Click(new Vector3(800, 540, 0));
		Assert.Equal(2, PlayerController.GetBombsUsed());
	}

	[Fact]
	public void RestartCountsAnAttemptAndReloads()
	{
		Play(7);
		PlayerController ball = Scenes.Ball;
		// There are five restarts here: the Restart input, a RestartLevel button, the victory
		// screen, the pause screen and the ball itself. Each reloads level 7, and the relaunch
		// must read 5 saved attempts.
		Host.Release("Restart");
		Host.Frame();
		Assert.NotSame(ball, Scenes.Ball);
		new GameObject("Restart button").AddComponent<RestartLevel>().OnClick();
		Host.Frame();
		Scenes.Victory.Restart();
		Host.Frame();
		Scenes.Pause.Restart();
		Host.Frame();
		Scenes.Ball.Restart();
		Host.Frame();
		Assert.Equal(7, Scene);
		Launch();
		Assert.Equal(5, Storage.GetLevelAttempts(7));
	}

	[Fact]
	public void EscapeGoesBackToTheSeasonList()
	{
		foreach ((int level, int list) in new[] { (8, 2), (9, 3), (14, 4), (15, 5) })
		{
			Play(level);
			Host.Key(KeyCode.Escape);
			Host.Frame();
			Assert.Equal(list, Scene);
		}
	}

	[Fact]
	public void FlagSavesAndEndsTheLevelOnce()
	{
		Play(6);
		Click(new Vector3(800, 540, 0));
		// Only the first flag touch counts, and the click after the finish is not a bomb. One bomb
		// therefore gives the best rating: three stars, the Great sound and a saved best par of 1.
		Host.Trigger(Ball, Scenes.Flag.GetComponent<Collider2D>());
		Host.Trigger(Ball, Scenes.Flag.GetComponent<Collider2D>());
		Click(new Vector3(800, 540, 0));
		Host.Frames(20);
		Assert.Equal("Great", Scenes.Flag.GetComponent<AudioSource>().played.Single().name);
		Assert.Equal(3, Storage.GetLevelStars(6));
		Assert.Equal(7, Storage.GetContinueLevelIndex());
		Assert.Equal("Sunglasses", Face.sprite.name);
		Assert.Equal(1, PlayerController.GetBombsUsed());
		Assert.Equal(new[] { "1", "1" }, new[] { Scenes.Victory.BombsUsedValueText.text, Scenes.Victory.BestValueText.text });
		Assert.Equal(960, Scenes.Victory.transform.position.x);
		Launch();
		Assert.Equal(1, Storage.GetBestLevelPar(6));
	}

	[Fact]
	public void FlagGivesStarsByRating()
	{
		// Clicks at screen (0, 0) still count as bombs. On level 6 (target 2), three bombs are one
		// over, which rates 1 and gives two stars and Good. Four bombs on level 12 give one star
		// and Done.
		foreach ((int level, int bombs, int stars, string sound) in new[] { (6, 3, 2, "Good"), (12, 4, 1, "Done") })
		{
			Play(level);
			for (int i = 0; i < bombs; i++) Click(new Vector3(0, 0, 0));
			Host.Trigger(Ball, Scenes.Flag.GetComponent<Collider2D>());
			Assert.Equal(sound, Scenes.Flag.GetComponent<AudioSource>().clip.name);
			Assert.Equal(stars, Storage.GetLevelStars(level));
		}
	}

	[Fact]
	public void VictoryScreenShowsTheGoalAndLeadsOn()
	{
		Play(10);
		Assert.Equal("4", Scenes.Victory.GoalValueText.text);
		Assert.Equal(540, Scenes.Victory.transform.position.y);
		Scenes.Victory.NextLevel();
		Host.Frame();
		Assert.Equal(11, Scene);
		Scenes.Victory.NextLevel();
		Host.Frame();
		Assert.Equal(3, Scene);
		Play(13);
		Scenes.Victory.Quit();
		Host.Frame();
		Assert.Equal(4, Scene);
	}

	[Fact]
	public void PauseMenuTogglesWithTheLevelStats()
	{
		Play(9);
		Storage.SetLevelStars(9, 2);
		Host.Press("SlideMenuTest");
		// The pause panel slides to x 960 over 20 frames and back to -960. Its texts show the
		// stars stored just before it opened, and it shows the level as 4 for scene 9.
		Host.Frames(20);
		Assert.True(GameStateController.IsPaused);
		Assert.Equal(960, Scenes.Pause.transform.position.x);
		Assert.Equal(new[] { "3", "0", "0", "2", "0", "0", "4" }, new[] { Scenes.Pause.ParValueText, Scenes.Pause.BestValueText, Scenes.Pause.BombsUsedText, Scenes.Pause.StarsEarnedText, Scenes.Pause.RestartsPerformedText, Scenes.Pause.DeathsText, Scenes.Pause.LevelValueText }.Select(t => t.text));

		Host.Press("SlideMenuTest");
		Host.Frames(20);
		Assert.False(GameStateController.IsPaused);
		Assert.Equal(-960, Scenes.Pause.transform.position.x);
		Scenes.Pause.Quit();
		Host.Frame();
		Assert.Equal(3, Scene);
	}

	[Fact]
	public void HazardRecordsADeathAndKillsTheBall()
	{
		Play(6);
		// A hazard touch stores a death, which a relaunch still reads, and disables the ball's
		// collider. Within a frame it also removes the ball's face child.
		Host.Trigger(Ball, Scenes.Hazard.GetComponent<Collider2D>());
		Host.Frame();
		Assert.Equal(1, Storage.GetLevelDeaths(6));
		Assert.False(Ball.enabled);
		Assert.Equal(0, Scenes.Ball.transform.childCount);
		Assert.Equal("BallExplosion", Scenes.Ball.anim.state);
		Assert.Equal("Pop", BallSound.clip.name);
		Launch();
		Assert.Equal(1, Storage.GetLevelDeaths(6));
	}

	[Fact]
	public void HazardIsHarmlessOnceTheLevelEnded()
	{
		Play(6);
		GameStateController.EndGame();
		Host.Trigger(Ball, Scenes.Hazard.GetComponent<Collider2D>());
		Assert.Equal(0, Storage.GetLevelDeaths(6));
		Assert.True(Ball.enabled);
	}

	[Fact]
	public void TimerEndPointEndsTheLevelAndLoadsItsSceneLater()
	{
		Play(6);
		GameObject end = Scenes.Make("End point");
		TimerScript timer = end.AddComponent<TimerScript>();
		timer.levelIndex = 1;
		timer.VictorySounds = new[] { Scenes.Clip("Cheer") };
		timer.anim = end.AddComponent<Animator>();
		end.AddComponent<BoxCollider2D>();
		end.SetActive(true);
		Host.Frame();
		// The end point loads scene levelIndex 1 only after a wait. The scene is still level 6 at
		// 1.75 s (7 × 0.25) and becomes scene 1 at 2 s.
		Host.Trigger(Ball, end.GetComponent<Collider2D>());
		Assert.Equal("Cheer", end.GetComponent<AudioSource>().clip.name);
		Host.Frames(7, 0.25f);
		Assert.Equal(6, Scene);
		Host.Frame(0.25f);
		Assert.Equal(1, Scene);
	}

	[Fact]
	public void FaceReactsToTaggedObjectsNearby()
	{
		Play(6);
		GameObject thing = Scenes.Make("Thing", -3, 0);
		thing.AddComponent<BoxCollider2D>();
		thing.SetActive(true);
		// Each tag gets two 0.25 s frames to change the face before it is checked, and Untagged
		// returns the face to Happy.
		foreach ((string tag, string face) in new[] { ("Sun", "Strained"), ("Spike", "Strained"), ("Deadzone", "Terrified"), ("Cloud", "Amazed"), ("Sand", "Unfaced"), ("Branch", "Surprised"), ("Untagged", "Happy") })
		{
			thing.tag = tag;
			Host.Frames(2, 0.25f);
			Assert.Equal(face, Face.sprite.name);
		}
	}
}
