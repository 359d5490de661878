/*
 * Drives an in-level stats panel that slides across the screen. Awake records the scene's build
 * index and snaps the panel to mid-height. The SlideMenuTest button then flips
 * GameStateController.IsPaused and toggles the panel, which refreshes its six texts from
 * StorageController before sliding in. Restart and Quit hand off to GameStateController or to a
 * scene load.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Assets.Data
{
	public class SlideInMenuController : MonoBehaviour
	{
		//Refrences to UI Components
		public Text ParValueText;
		public Text BestValueText;
		public Text BombsUsedText;
		public Text StarsEarnedText;
		public Text RestartsPerformedText;
		public Text DeathsText;
		public Text LevelValueText;

		public int DisplayLevel;

		private Vector3 StartPos;
		private int levelIndex;
		private bool IsMenuVisible;

		public void Awake()
		{
			// Read once here; UpdateValues and Quit both depend on this index.
			levelIndex = SceneManager.GetActiveScene().buildIndex;

			// Duration 0 places the panel at Screen.height / 2 at once, with integer division,
			// e.g. 1080 gives 540; snapping rounds to whole units.
			GetComponent<RectTransform>().transform.DOMoveY(Screen.height / 2, 0, true);

			StartPos = GetComponent<RectTransform>().transform.position; //get the offscreen position ref
		}

		public void Start()
		{
			DG.Tweening.DOTween.Init(false, true, DG.Tweening.LogBehaviour.ErrorsOnly);
			LevelValueText.text = (DisplayLevel) + "";
		}

		public void Update()
		{
			if (Input.GetButtonDown("SlideMenuTest"))
			{
				// Each press flips the pause flag and the panel together.
				if (GameStateController.IsPaused == false)
				{
					GameStateController.IsPaused = true;
				}
				else
				{
					GameStateController.IsPaused = false;
				}

				MoveMenu();
			}
		}

		//Updates in game values using the Storage Controller
		public void UpdateValues()
		{
			int Target = StorageController.Instance.GetTargetLevelPar(levelIndex);
			int Best = StorageController.Instance.GetBestLevelPar(levelIndex);
			int BombsUsed = StorageController.Instance.GetLevelBombsUsed(levelIndex);
			int Stars = StorageController.Instance.GetLevelStars(levelIndex);
			int Attempts = StorageController.Instance.GetLevelAttempts(levelIndex);
			int Deaths = StorageController.Instance.GetLevelDeaths(levelIndex);

			ParValueText.text = Target + "";
			BestValueText.text = Best + "";
			BombsUsedText.text = BombsUsed + "";
			StarsEarnedText.text = Stars + "";
			RestartsPerformedText.text = Attempts + "";
			DeathsText.text = Deaths + "";
		}

		/// <summary>
		/// Slides over 0.35 s between x = Screen.width / 2 and x = -(Screen.width / 2), e.g. width
		/// 1920 gives 960 and -960; values are refreshed only when sliding in.
		/// </summary>
		public void MoveMenu()
		{
			if (IsMenuVisible)
			{
				IsMenuVisible = false;

				GetComponent<RectTransform>().transform.DOMoveX(-(Screen.width / 2), 0.35f, true);
			}
			else
			{
				UpdateValues();
				IsMenuVisible = true;

				GetComponent<RectTransform>().transform.DOMoveX(Screen.width / 2, 0.35f, true);
			}
		}

		public void Restart()
		{
			GameStateController.RestartGame();
		}

		public void Quit()
		{
			// Each season's three build indexes return to its level list, scenes 2 to 5; other indexes do nothing.
			if (levelIndex >= 6 && levelIndex <= 8)
			{
				SceneManager.LoadScene(2);
			}
			else if (levelIndex >= 9 && levelIndex <= 11)
			{
				SceneManager.LoadScene(3);
			}
			else if (levelIndex >= 12 && levelIndex <= 14)
			{
				SceneManager.LoadScene(4);
			}
			else if (levelIndex >= 15 && levelIndex <= 17)
			{
				SceneManager.LoadScene(5);
			}
		}
	}
}
