/*
 * Drives the menu, level select and translation scenes through a test host that steps frames by
 * hand, then checks scene indices, UI texts, panel positions and saved progress. Each test calls
 * Launch, changes storage or triggers a menu action, and advances frames so animations,
 * translations and scene loads finish before asserting.
 */
using System.Linq;
using Assets.Data;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	[Fact]
	public void ContinueLoadsTheStoredLevelOrSceneSix()
	{
		Launch();
		// With no stored continue point, Continue falls back to scene 6; Load(0) returns to scene
		// 0 so Continue runs again with index 10 stored.
		Scenes.Menu.Continue();
		Host.Frame();
		Assert.Equal(6, Scene);

		Storage.SetContinueLevelIndex(10);
		Load(0);
		Scenes.Menu.Continue();
		Host.Frame();
		Assert.Equal(10, Scene);
	}

	[Fact]
	public void PlayLoadsTheLevelSelect()
	{
		Launch();
		Scenes.Menu.GoToPlay();
		Host.Frame();
		Assert.Equal(1, Scene);
	}

	[Fact]
	public void CreditsSlideInAndOutThenHide()
	{
		Launch();
		GameObject credits = Scenes.Menu.CreditsSettings.CreditsMenuElement;
		Assert.False(credits.activeSelf);
		Scenes.Menu.ToggleCredits();
		Assert.True(credits.activeSelf);
		// Three frames of 0.125 s add up to 0.375 s, by which the panel must have slid to y 0.
		Host.Frames(3, 0.125f);
		Assert.Equal(0, credits.GetComponent<RectTransform>().anchoredPosition3D.y);

		Scenes.Menu.ToggleCredits();
		// Closing slides the panel back to y -1200 and then deactivates it.
		Host.Frames(3, 0.125f);
		Assert.Equal(-1200, credits.GetComponent<RectTransform>().anchoredPosition3D.y);
		Assert.False(credits.activeSelf);
	}

	[Fact]
	public void StatsShowTotalsAndTheChosenSeason()
	{
		Launch();
		// By the asserted counts, level 6 counts toward the first season, levels 10 and 11 toward
		// the second, and the two deaths split between the second and fourth.
		Storage.AddToLevelBombsUsed(6);
		Storage.AddToLevelBombsUsed(10);
		Storage.SetLevelStars(10, 2);
		Storage.AddToLevelAttempt(11);
		Storage.AddToLevelDeath(9);
		Storage.AddToLevelDeath(15);
		MainMenuController.StatsSetup stats = Scenes.Menu.StatsSettings;
		Scenes.Menu.ToggleStats();
		Host.Frames(3, 0.125f);
		Assert.Equal(0, stats.StatsMenuElement.transform.localPosition.x);
		Assert.Equal(new[] { "2", "2", "1", "2" }, new[] { stats.TotalBombsUsed, stats.TotalStars, stats.TotalAttempts, stats.TotalDeaths }.Select(t => t.text));
		Assert.Equal(new[] { "1", "0", "0", "0" }, new[] { stats.SeasonBombsUsed, stats.SeasonStars, stats.SeasonAttempts, stats.SeasonDeaths }.Select(t => t.text));

		// Changing the dropdown value refreshes the season texts at once, with no frame stepped.
		stats.SeasonDropdown.value = 1;
		Assert.Equal(new[] { "1", "2", "1", "1" }, new[] { stats.SeasonBombsUsed, stats.SeasonStars, stats.SeasonAttempts, stats.SeasonDeaths }.Select(t => t.text));
		stats.SeasonDropdown.value = 3;
		Assert.Equal("1", stats.SeasonDeaths.text);

		Scenes.Menu.ToggleStats();
		Host.Frames(3, 0.125f);
		Assert.False(stats.StatsMenuElement.activeSelf);
	}

	[Fact]
	public void ExitGameEndsTheRun()
	{
		Launch();
		Scenes.Menu.ExitGame();
		Assert.True(Host.QuitRequested);
	}

	[Fact]
	public void WebsiteOpensTheStudioAddress()
	{
		Launch();
		// Log captures the action's output, which must contain the expected web address.
		Assert.Contains("http://www.studio.example", Log(Scenes.Menu.OpenWebsite));
	}

	[Fact]
	public void LanguagesWrapAroundAndTranslateTheMenu()
	{
		Launch();
		MainMenuController.LanguageSetup languages = Scenes.Menu.LanguageData;
		// Going back from the starting language wraps to Swedish, and two steps forward from there
		// reach German.
		Scenes.Menu.ChangeLanguageBackwards();
		// Ten frames give the menu time to translate the checked texts.
		Host.Frames(10);
		Assert.Equal("Svenska", languages.LanguageText.text);
		Assert.Equal(ELanguage.SWEDISH, Storage.GetCurrentLanguage());
		Assert.Equal("Fortsätta", languages.TextObjects[0].text);
		Assert.Equal("Nivå 1", languages.TextObjects[5].text);

		Scenes.Menu.ChangeLanguageForward();
		Scenes.Menu.ChangeLanguageForward();
		Host.Frames(10);
		Assert.Equal("Deutsch", languages.LanguageText.text);
		Assert.Equal("Spielen", languages.TextObjects[1].text);
	}

	[Fact]
	public void SceneTextsAreTranslatedOneAFrameOnStart()
	{
		Launch();
		Storage.SetCurrentLanguage(ELanguage.FRENCH);
		// The language is stored before scene 1 loads, so its start-up translation uses French.
		Load(1);
		Host.Frame();
		UnityEngine.UI.Text[] texts = Scenes.Translate.TextObjects;
		Assert.Equal("Printemps", texts[0].text);
		// After one frame only the first text is translated, so the second is still null.
		Assert.Null(texts[1].text);
		Host.Frames(2);
		Assert.Equal(new[] { "Printemps", "Niveau 1", "Niveau" }, texts.Select(t => t.text));
	}

	[Fact]
	public void LevelSelectShowsStarsAndLoadsItsLevel()
	{
		Launch();
		// The two levels give 3 + 1 = 4 stars; with three images per level, the first level lights
		// three, the second one, the third none.
		Storage.SetLevelStars(6, 3);
		Storage.SetLevelStars(7, 1);
		Load(1);
		Host.Frame();
		Assert.Equal("4", Scenes.Counter.StarCounterText.text);
		Assert.Equal(new[] { true, true, true, true, false, false, false, false, false }, Scenes.Stars.SelectMany(s => s.starImages).Select(i => i.enabled));

		// The second button loads scene 7.
		Scenes.Buttons[1].GoToLevel();
		Host.Frame();
		Assert.Equal(7, Scene);
	}
}
