/*
 * Acts as the goal flag. When the player enters its trigger, it stores the bomb count as the
 * level's best par, sets the next level as the Continue target, saves, and ends the level through
 * GameStateController. The level-end event then rates the bomb count, plays the matching victory
 * sound, stores stars and opens the victory screen.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Assets.Data;

[DisallowMultipleComponent]
public class FlagScript : MonoBehaviour {
    public AudioClip[] VictorySounds;
    public Animator anim;
    public GameObject VictoryScreen;

    private AudioSource aSource;

    public void Start()
    {
        // Reuses an attached AudioSource, otherwise adds one, so aSource is set before any event
        // handler uses it.
        if(GetComponent<AudioSource>() != null)
        {
            aSource = GetComponent<AudioSource>();
        } else
        {
            aSource = gameObject.AddComponent<AudioSource>();
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        // If collided object is a player, save PAR and end game.
        if(other.tag == "Player")
        {
            int currentLevel = SceneManager.GetActiveScene().buildIndex;
            // The count comes from PlayerController's static counter, which is reset on each
            // level-play event.
            StorageController.Instance.SetLevelBestPar(currentLevel, PlayerController.GetBombsUsed());
            // Scene build indices act as level numbers; the next index becomes the Continue
            // target.
            StorageController.Instance.SetContinueLevelIndex(currentLevel + 1);
            StorageController.Save();
            // Ends the level only from the Play state. The level-end event then runs WhenLevelEnds
            // below.
            GameStateController.EndGame();
        }
    }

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

    private void WhenLevelLoads()
    {
    }

    private void WhenLevelPlays()
    {
        // Starts the flag animation only once play begins.
        anim.Play("FlagAnimation");
    }

    private void WhenLevelEnds()
    {
        int BombsUsed = PlayerController.GetBombsUsed();

        int currentLevel = SceneManager.GetActiveScene().buildIndex;

        StorageController.Instance.SetLevelBestPar(currentLevel, BombsUsed);
        int VictoryIndex = StorageController.Instance.GetParRating(currentLevel, BombsUsed);

        // A negative rating skips both the sound and the stars. VictorySounds needs an entry for
        // each non-negative rating returned.
        if(VictoryIndex > -1)
        {
            // Play the sound accompening the "Rating" we got.
            aSource.clip = VictorySounds[VictoryIndex];
            aSource.Play();
            
            // Rating 0 gives 3 stars, 1 gives 2, and 2 gives 1. A higher rating plays its sound
            // but stores no stars.
            switch (VictoryIndex) {
                case 0:
                    StorageController.Instance.SetLevelStars(currentLevel, 3);
                    break;
                case 1:
                    StorageController.Instance.SetLevelStars(currentLevel, 2);
                    break;
                case 2:
                    StorageController.Instance.SetLevelStars(currentLevel, 1);
                    break;
            }
            StorageController.Save();
        }

        // Show the victory screen =)
        VictoryScreen.GetComponent<VictoryMenuController>().GetVictoryScreen();
    }

    #endregion
}
