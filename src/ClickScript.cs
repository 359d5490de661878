/*
 * Loads the scene at build index LevelIndex whenever GoToLevel is called.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ClickScript : MonoBehaviour {

	public int LevelIndex;

	public void GoToLevel()
	{
		SceneManager.LoadScene(LevelIndex);
	}
}
