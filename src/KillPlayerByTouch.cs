/*
 * Kills the player on entering this trigger while the level is playing, recording and saving a
 * death for the current level first. Level events switch the playing flag.
 */
using UnityEngine;
using Assets.Data;
using UnityEngine.SceneManagement;

public class KillPlayerByTouch : MonoBehaviour
{
    /// <summary>
    /// Stays false until the level-play event arrives, so touches before then do nothing.
    /// </summary>
    bool IsLevelPlaying;

    #region GameState Logic

    /// <summary>
    /// Called to assign to this class attaching and detaching
    /// </summary>

    private void OnEnable()
    {
        GameStateController.AttachOnLevelStart(WhenLevelLoads);
        GameStateController.AttachOnLevelPlay(WhenLevelPlays);
        GameStateController.AttachOnLevelEnds(WhenLevelEnds);
    }

    /// <summary>
    /// Called to remove assignments from this class.
    /// </summary>
    private void OnDisable()
    {
        GameStateController.DetachOnLevelStart(WhenLevelLoads);
        GameStateController.DetachOnLevelPlay(WhenLevelPlays);
        GameStateController.DetachOnLevelEnds(WhenLevelEnds);
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Player" && IsLevelPlaying)
        {
            int currentLevel = SceneManager.GetActiveScene().buildIndex;
            StorageController.Instance.AddToLevelDeath(currentLevel);
            StorageController.Save();

            // The Player-tagged object must carry a PlayerController.
            other.gameObject.GetComponent<PlayerController>().KillPlayer();
        }
    }

    private void WhenLevelLoads()
    {
        IsLevelPlaying = false;
    }

    private void WhenLevelPlays()
    {
        IsLevelPlaying = true;
    }

    private void WhenLevelEnds()
    {
        // After the level ends, touching this no longer kills the player.
        IsLevelPlaying = false;
    }

    #endregion
}
