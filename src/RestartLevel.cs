/*
 * Button handler that restarts the current level, counting an attempt first.
 */
using UnityEngine;

public class RestartLevel : MonoBehaviour {

    public void OnClick()
    {
        GameStateController.RestartGame();
    }
}
