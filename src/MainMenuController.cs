using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections.Generic;
using System.Collections;
using Assets.Data;
using DG.Tweening;

/// <summary>
/// Main menu: continue, level select, credits pop-up, stats reset and cycling through the eight
/// languages.
/// </summary>
public class MainMenuController : MonoBehaviour {
    #region Variables
    // Holds all settings of the stats pop up screen.
    [System.Serializable]
    public class StatsSetup
    {
        public GameObject StatsMenuElement;
        public float OnScreenXPos;
        public Text TotalBombsUsed;
        public Text TotalStars;
        public Text TotalAttempts;
        public Text TotalDeaths;
        public Text SeasonBombsUsed;
        public Text SeasonStars;
        public Text SeasonAttempts;
        public Text SeasonDeaths;
        public Dropdown SeasonDropdown;
    };
    public StatsSetup StatsSettings;
    Vector3 StatsStartPosition;
    bool IsStatsShown;

    // Holds all settngs of the credits pop up screen.
    [System.Serializable]
    public class CreditsSetup
    {
        public GameObject CreditsMenuElement;
        public float OnScreenYPos;
    };
    public CreditsSetup CreditsSettings;
    Vector3 CreditsStartPosition;
    bool IsCreditsShown;

    // Holds all setings for the lanugages buttons.
    [System.Serializable]
    public class LanguageSetup
    {
        public Text LanguageText;
        public Text[] TextObjects;
        [HideInInspector] public int CurrentIndex;
        [HideInInspector] public ELanguage CurrentLanguage;
        /// <summary>
        /// LanguageString and LanguageEnum share keys 0-7 and must stay aligned, since CurrentIndex
        /// indexes both and wraps over LanguageEnum.Count.
        /// </summary>
        [HideInInspector] public Dictionary<int, string> LanguageString = new Dictionary<int, string>()
        {
            {0, "English" },
            {1, "Deutsch" },
            {2, "Française" },
            {3, "Español" },
            {4, "日本語" },
            {5, "Dansk" },
            {6, "Norsk" },
            {7, "Svenska" }
        }; 

        [HideInInspector] public Dictionary<int, ELanguage> LanguageEnum = new Dictionary<int, ELanguage>()
        {
            {0, ELanguage.ENGLISH },
            {1, ELanguage.GERMAN },
            {2, ELanguage.FRENCH },
            {3, ELanguage.SPANISH },
            {4, ELanguage.JAPANESE },
            {5, ELanguage.DANISH },
            {6, ELanguage.NORWEGIAN },
            {7, ELanguage.SWEDISH }
        };
    };

    public LanguageSetup LanguageData;
    #endregion

    #region User Interface
    /// <summary>
    /// Stores the Credits pop up start position and hides it.
    /// </summary>
    public void Awake()
    {
        // The authored position is taken before hiding and serves as the off-screen end for both
        // directions of the credits slide.
        CreditsStartPosition = CreditsSettings.CreditsMenuElement.GetComponent<RectTransform>().anchoredPosition3D;
        CreditsSettings.CreditsMenuElement.SetActive(false);
        StatsStartPosition = StatsSettings.StatsMenuElement.GetComponent<RectTransform>().anchoredPosition3D;
        StatsSettings.StatsMenuElement.SetActive(false);
    }

    /// <summary>
    /// Used to initilize Language settings.
    /// </summary>
    public void Start()
    {
        // Initiate DOTween
        DOTween.Init(false, true, LogBehaviour.ErrorsOnly);

        LanguageData.CurrentLanguage = Assets.Data.StorageController.Instance.GetCurrentLanguage();
        // If the stored language has no entry, CurrentIndex keeps its current value, 0 by default,
        // so the button label can differ from CurrentLanguage.
        foreach(KeyValuePair<int, ELanguage> idx in LanguageData.LanguageEnum)
        {
            if(idx.Value == LanguageData.CurrentLanguage)
            {
                LanguageData.CurrentIndex = idx.Key;
            }
        }
        StartCoroutine(SwitchLanguageStrings());
    }

    /// <summary>
    /// Loads the level to continue from, or the first level.
    /// </summary>
    public void Continue()
    {
        int continueLevel = Assets.Data.StorageController.Instance.GetContinueLevelIndex();
        // Valid continue points are build indices 6-65; any other stored value starts from scene
        // 6.
        if(continueLevel >= 6 && continueLevel < 66)
        {
            SceneManager.LoadScene(continueLevel);
        } else
        {
            SceneManager.LoadScene(6);
        }
    }

    /// <summary>
    /// Resets all the data in the storge container class
    /// </summary>
    public void ResetStats()
    {
        Assets.Data.StorageController.Instance.ResetStats();
        Assets.Data.StorageController.Save();
    }

    /// <summary>
    /// Goes to the level select screen.
    /// </summary>
    public void GoToPlay()
    {
        SceneManager.LoadScene(1);
    }

    /// <summary>
    /// Toggles the Credits pop up to either 'on screen' or 'off screen' locations.
    /// </summary>
    public void ToggleCredits()
    {
        float x = CreditsStartPosition.x;
        float y = CreditsStartPosition.y;
        Vector3 Off_Screen_Start_Pos = new Vector3(x, y, 0);

        Vector3 On_Screen_End_Pos = new Vector3(x, CreditsSettings.OnScreenYPos, 0);

        if (!IsCreditsShown)
        {
            IsCreditsShown = true;
            CreditsSettings.CreditsMenuElement.SetActive(true);
            StartCoroutine(MoveMenuElement(Off_Screen_Start_Pos, On_Screen_End_Pos, CreditsSettings.CreditsMenuElement, 0.25f));
        } else
        {
            IsCreditsShown = false;
            // The element is deactivated only after it has slid back off screen.
            StartCoroutine(MoveMenuElement(On_Screen_End_Pos, Off_Screen_Start_Pos, CreditsSettings.CreditsMenuElement, 0.25f, true));
        }
    }

    /// <summary>
    /// Toggles the Stats pop up, filled with the stored totals and the chosen season, along X to either 'on screen' or 'off screen' locations.
    /// </summary>
    public void ToggleStats()
    {
        Vector3 On_Screen_End_Pos = new Vector3(StatsSettings.OnScreenXPos, StatsStartPosition.y, 0);

        if (!IsStatsShown)
        {
            IsStatsShown = true;
            StatsSettings.TotalBombsUsed.text = string.Empty + StorageController.Instance.GetTotalBombsUsed();
            StatsSettings.TotalStars.text = string.Empty + StorageController.Instance.GetTotalStars();
            StatsSettings.TotalAttempts.text = string.Empty + StorageController.Instance.GetTotalAttempts();
            StatsSettings.TotalDeaths.text = string.Empty + StorageController.Instance.GetTotalDeaths();
            UpdateSeasonStats();
            StatsSettings.StatsMenuElement.SetActive(true);
            StartCoroutine(MoveMenuElement(StatsStartPosition, On_Screen_End_Pos, StatsSettings.StatsMenuElement, 0.25f));
        } else
        {
            IsStatsShown = false;
            StartCoroutine(MoveMenuElement(On_Screen_End_Pos, StatsStartPosition, StatsSettings.StatsMenuElement, 0.25f, true));
        }
    }

    /// <summary>
    /// Called by the season dropdown on a change: shows the chosen season's bombs, stars, attempts and deaths.
    /// </summary>
    public void UpdateSeasonStats()
    {
        int[] season = StorageController.Instance.GetSeasonStats(StatsSettings.SeasonDropdown.value);
        StatsSettings.SeasonBombsUsed.text = string.Empty + season[0];
        StatsSettings.SeasonStars.text = string.Empty + season[1];
        StatsSettings.SeasonAttempts.text = string.Empty + season[2];
        StatsSettings.SeasonDeaths.text = string.Empty + season[3];
    }

    /// <summary>
    /// Exits the product.
    /// </summary>
    public void ExitGame()
    {
        Application.Quit();
    }
    #endregion

    #region Language
    /// <summary>
    /// Called ONLY when the left or right arrow is clicked. Increments/Decrements the current language.
    /// </summary>
    public void ChangeLanguageForward()
    {
        // Wraps around: index 7 goes to 0, and backwards 0 goes to 7.
        if(LanguageData.CurrentIndex == (LanguageData.LanguageEnum.Count -1))
        {
            LanguageData.CurrentIndex = 0;
        } else
        {
            LanguageData.CurrentIndex += 1;
        }
        ChangeLanguage();
    }

    public void ChangeLanguageBackwards()
    {
        if (LanguageData.CurrentIndex == 0)
        {
            LanguageData.CurrentIndex = (LanguageData.LanguageEnum.Count - 1);
        }
        else
        {
            LanguageData.CurrentIndex -= 1;
        }
        ChangeLanguage();
    }

    /// <summary>
    /// Changes the current language based on the index then calls update to all language strings.
    /// </summary>
    private void ChangeLanguage()
    {
        LanguageData.CurrentLanguage = LanguageData.LanguageEnum[LanguageData.CurrentIndex];
        // Saved at once, so the choice persists even if the menu is left straight away.
        StorageController.Instance.SetCurrentLanguage(LanguageData.CurrentLanguage);
        StorageController.Save();
        StartCoroutine(SwitchLanguageStrings());
    }

    /// <summary>
    /// Opens the studio website.
    /// </summary>
    public void OpenWebsite()
    {
        Application.OpenURL("http://www.studio.example");
    }
    #endregion 

    #region Coroutines
    /// <summary>
    /// Switches the Language String for the Lanugage Button and All of the Main Menu Text Fields.
    /// </summary>
    IEnumerator SwitchLanguageStrings()
    {
        // The button label is set at once; the text fields are updated one per frame after it.
        LanguageData.LanguageText.text = LanguageData.LanguageString[LanguageData.CurrentIndex];
        Dictionary<int, string> translatedata = TranslationStorage.GetLanguageDictionary(LanguageData.CurrentLanguage);

        foreach (Text text in LanguageData.TextObjects)
        {
            StartCoroutine(SwitchLanguageStringOnElement(text, translatedata));
            yield return null;
        }
    }

    /// <summary>
    /// Switches the language on a single element..
    /// </summary>
    /// <param name="element">What element are we changing?</param>
    /// <param name="translationData">What translation dictionary are we looking up?</param>
    IEnumerator SwitchLanguageStringOnElement(Text element, Dictionary<int, string> translationData)
    {
        TextTagId textTagId = element.GetComponent<TextTagId>();
        if (textTagId != null)
        {
            int ID = textTagId.ID;
            // ID 11 gets the tag's Level appended after a space. Every ID used must exist in the
            // dictionary, or the lookup throws KeyNotFoundException.
            if (ID == 11)
            {
                element.text = translationData[ID] + " " + textTagId.Level;
            }
            else
            {
                element.text = translationData[ID];
            }
        }
        yield return null;
    }

    /// <summary>
    /// Moves a given Menu Element from Start to End over given time. 
    /// </summary>
    /// <param name="start">Start position</param>
    /// <param name="end">End position</param>
    /// <param name="ObjectToMove">The GameObject to move</param>
    /// <param name="time">The time over which the GameObject will be moved.</param>
    IEnumerator MoveMenuElement(Vector3 start, Vector3 end, GameObject ObjectToMove, float time, bool deActivateElement = false)
    {
        float elapsedTime = 0;
        // Uses <= so the loop passes time; progress can exceed 1, but Vector3.Lerp clamps it, so
        // the element ends exactly at end.
        while (elapsedTime <= time) {
            elapsedTime += Time.deltaTime;
            float progress = elapsedTime / time;
            ObjectToMove.GetComponent<RectTransform>().anchoredPosition3D = Vector3.Lerp(start, end, progress);
            yield return null;
        }
        if (deActivateElement)
        {
            ObjectToMove.SetActive(false);
        }
    }
    #endregion
}
