/*
 * Checks the save data: the persistent manager that carries StorageController across scene loads,
 * the save file, per-level records and totals, par ratings, the continue point, stat reset and
 * language. GameTest sets one temporary persistentDataPath per test. Each Launch resets the world
 * but keeps that folder, so a second Launch reads back only what reached the file. Level 40 serves
 * throughout as an index with no stored record.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Assets.Data;
using UnityEngine;
using Xunit;

public class GameDataTests : GameTest
{
	[Fact]
	public void SingletonKeepsStorageAndMusicAcrossLoadsAndALaterCopyDestroysItself()
	{
		Launch();
		UnitySingleton first = UnitySingleton.Instance;
		StorageController storage = Storage;
		Load(1);
		Load(0);
		// After the return to scene 0, Scenes.Manager finds that scene's new manager object. It
		// must carry no StorageController and be gone after one frame, while the first instance
		// and its storage stay.
		GameObject copy = Scenes.Manager;
		Assert.Null(copy.GetComponent<StorageController>());
		Host.Frame();
		Assert.True(copy == null);
		Assert.Same(first, UnitySingleton.Instance);
		Assert.Same(storage, Storage);
		Assert.Equal(1f, first.GetComponent<BackgroundMusicController>().CrossFadeDuration);
	}

	[Fact]
	public void FirstStartWritesTheSaveFileAndALaterStartLoadsIt()
	{
		Launch();
		Assert.True(File.Exists(Application.persistentDataPath + "/gamedata.dat"));
		Assert.All(TargetParCollection.TargetedPars, p => Assert.Equal(p.Value, Storage.GetTargetLevelPar(p.Key)));
		Assert.Equal(-1, Storage.GetContinueLevelIndex());
		Assert.Equal(ELanguage.ENGLISH, Storage.GetCurrentLanguage());

		// Setting stars alone, with no save call made here, must reach the file that the next
		// Launch reads.
		Storage.SetLevelStars(9, 2);
		Launch();
		Assert.Equal(2, Storage.GetLevelStars(9));
	}

	[Fact]
	public void LoadedDataGetsTargetParsReappliedAndMissingLevelsAdded()
	{
		// Only level 6 comes in with a record. The result must still hold 12 entries, with the
		// absent levels filled in (level 11 gets target 8), while level 6 keeps its best par of 4.
		GameData data = new GameData(7, new Dictionary<int, LevelData> { { 6, new LevelData(99, 4, 1, 0, 2, 4, true) } }, ELanguage.DANISH);
		Assert.Equal(2, data.LevelStats[6].TargetPar);
		Assert.Equal(4, data.LevelStats[6].BestPar);
		Assert.Equal(8, data.LevelStats[11].TargetPar);
		Assert.Equal(12, data.LevelStats.Count);
	}

	[Fact]
	public void LevelRecordsKeepTheBestAndCountUp()
	{
		Launch();
		Assert.True(Storage.SetLevelBestPar(7, 5));
		// A best par only replaces a higher one: 5 is taken, 6 is refused as worse, and 3 improves
		// it.
		Assert.False(Storage.SetLevelBestPar(7, 6));
		Assert.True(Storage.SetLevelBestPar(7, 3));
		Assert.Equal(3, Storage.GetBestLevelPar(7));
		Assert.Contains("invalid level: 40", Log(() => Assert.False(Storage.SetLevelBestPar(40, 1))));

		Storage.AddToLevelAttempt(7);
		Storage.AddToLevelAttempt(8);
		Storage.AddToLevelDeath(7);
		Storage.AddToLevelBombsUsed(7);
		Storage.AddToLevelBombsUsed(7);
		// Stars keep their maximum too, so the later 1 leaves level 7 at 2. Totals add across
		// levels: attempts 1 + 1 = 2 and stars 2 + 3 = 5.
		Storage.SetLevelStars(7, 2);
		Storage.SetLevelStars(7, 1);
		Storage.SetLevelStars(8, 3);
		Assert.Equal(new[] { 1, 1, 2, 2 }, new[] { Storage.GetLevelAttempts(7), Storage.GetLevelDeaths(7), Storage.GetLevelBombsUsed(7), Storage.GetLevelStars(7) });
		Assert.Equal(new[] { 2, 1, 2, 5 }, new[] { Storage.GetTotalAttempts(), Storage.GetTotalDeaths(), Storage.GetTotalBombsUsed(), Storage.GetTotalStars() });
		Assert.All(new[] { Storage.GetLevelAttempts(40), Storage.GetLevelDeaths(40), Storage.GetLevelBombsUsed(40), Storage.GetLevelStars(40), Storage.GetBestLevelPar(40), Storage.GetTargetLevelPar(40) }, v => Assert.Equal(-1, v));

		Launch();
		Assert.Equal(2, Storage.GetLevelStars(7));
	}

	[Fact]
	public void ParRatingComparesWithTheTarget()
	{
		Launch();
		// With level 6's target par of 2, pars of 1 and 2 rate 0, one or two over (3 or 4) rate 1,
		// and three over (5) rates 2.
		Assert.Equal(new[] { 0, 0, 1, 1, 2 }, new[] { 1, 2, 3, 4, 5 }.Select(par => Storage.GetParRating(6, par)));
		Assert.Equal(-1, Storage.GetParRating(40, 1));
	}

	[Fact]
	public void ContinuePointIsTheNextCampaignLevelAndZeroAfterTheLast()
	{
		Play(11);
		Host.Trigger(Scenes.Ball.GetComponent<Collider2D>(), Scenes.Flag.GetComponent<Collider2D>());
		Assert.Equal(12, Storage.GetContinueLevelIndex());

		Storage.SetContinueLevelIndex(18);
		Assert.Equal(0, Storage.GetContinueLevelIndex());
	}

	[Fact]
	public void ResetStatsClearsProgressKeepsTargetsAndSaves()
	{
		Launch();
		Storage.SetLevelBestPar(6, 1);
		Storage.SetLevelStars(6, 3);
		Storage.AddToLevelAttempt(6);
		Storage.AddToLevelDeath(6);
		Storage.AddToLevelBombsUsed(6);
		MainMenuController menu = Scenes.Menu;
		menu.ResetStats();
		Host.Frame();
		Assert.NotSame(menu, Scenes.Menu);

		Launch();
		Assert.Equal(new[] { 0, 0, 0, 0, 0, 2 }, new[] { Storage.GetBestLevelPar(6), Storage.GetLevelStars(6), Storage.GetLevelAttempts(6), Storage.GetLevelDeaths(6), Storage.GetLevelBombsUsed(6), Storage.GetTargetLevelPar(6) });
		Assert.Equal(2, Storage.GetContinueLevelIndex());
	}

	[Fact]
	public void LanguageIsStoredAndLoaded()
	{
		Launch();
		Host.Frame();
		Scenes.Menu.ChangeLanguageForward();
		Launch();
		Assert.Equal(ELanguage.GERMAN, Storage.GetCurrentLanguage());
	}
}
