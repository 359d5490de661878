/*
 * Runs the victory panel of a level scene, using DOTween for movement and Unity's SceneManager for
 * navigation. Start places the panel at mid-height and shows the level's goal value.
 * GetVictoryScreen fills in bombs used and the best value, then slides the panel to the horizontal
 * centre. Levels are identified by build index, with 6 to 17 grouped three per season.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class VictoryMenuController : MonoBehaviour
{
    public Text BombsUsedValueText;
    public Text BestValueText;
    public Text GoalValueText;

    public void Start()
    {
        DOTween.Init(false, true, LogBehaviour.ErrorsOnly);
        // A zero-second tween sets y at once, and snapping keeps it on whole pixels; x is left
        // where it is until GetVictoryScreen moves it.
        gameObject.GetComponent<RectTransform>().transform.DOMoveY(Screen.height / 2 , 0f, true);
        int scene = SceneManager.GetActiveScene().buildIndex;
        int goalCount = Assets.Data.StorageController.Instance.GetTargetLevelPar(scene); 
        // Concatenating with string.Empty turns the integer into its decimal text.
        GoalValueText.text = string.Empty + goalCount;
    }

    public void GetVictoryScreen()
    {
        int scene = SceneManager.GetActiveScene().buildIndex;
        int bombsCount = PlayerController.GetBombsUsed();
        int bestCount = Assets.Data.StorageController.Instance.GetBestLevelPar(scene);
        BombsUsedValueText.text = string.Empty + bombsCount;
        BestValueText.text = string.Empty + bestCount;
        gameObject.GetComponent<RectTransform>().transform.DOMoveX(Screen.width / 2, 0.35f, true);
    }

    public void NextLevel()
    {
        int scene = SceneManager.GetActiveScene().buildIndex;

        // Example: finishing index 8 loads scene 2, while finishing index 10 loads index 11.
        switch (scene)
        {
            // Last level of Spring
            case 8:
                SceneManager.LoadScene(2);
                break;

            // Last level of Summer
            case 11:
                SceneManager.LoadScene(3);
                break;

            // Last level of Fall
            case 14:
                SceneManager.LoadScene(4);
                break;

            // Last level of Winter
            case 17:
                SceneManager.LoadScene(5);
                break;

            default:
                ++scene;
                SceneManager.LoadScene(scene);
                break;
        }
    }

    public void Quit()
    {
        // Indices outside 6 to 17 match no branch, so Quit loads nothing for them.
        int scene = SceneManager.GetActiveScene().buildIndex;

        // Spring
        if (scene >= 6 && scene <= 8)
            SceneManager.LoadScene(2);
        // Summer
        else if(scene >= 9 && scene <= 11)
            SceneManager.LoadScene(3);
        // Fall
        else if (scene >= 12 && scene <= 14)
            SceneManager.LoadScene(4);
        // Winter
        else if (scene >= 15 && scene <= 17)
            SceneManager.LoadScene(5);
    }

    public void Restart()
    {
        GameStateController.RestartGame();
    }
}
