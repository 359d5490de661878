/*
 * Runs a level state machine held in a static LevelStateData. LevelStart moves to play on Fire1,
 * LevelPlay moves to end on EndGame, and LevelEnd ignores EndGame. Each move fires a UnityEvent
 * that components join through the Attach and Detach methods. Each frame it also handles Restart,
 * which counts an attempt and reloads the scene, and Escape, which maps the build index to a menu
 * scene.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

public class GameStateController : MonoBehaviour {
    /// <summary>
    /// Static, so the flag keeps its value across scene loads. PlayerController clears it on level
    /// play and sets it on level end.
    /// </summary>
    public static bool IsPaused = false;
    /// <summary>
    /// Static, so the current state and the listener lists persist across scene loads instead of
    /// being rebuilt per scene.
    /// </summary>
    static LevelStateData states = new LevelStateData(new LevelStart(), new LevelPlay(), new LevelEnd());

    void Start () {
        // Each time this component starts, e.g. after a restart reload, the machine is forced into
        // Play and the play event fires for current listeners.
        states.Current = states.Play;
        states.OnLevelPlay.Invoke();
    }
	
	void Update () {
        // Restart the game
        if (Input.GetButtonUp("Restart"))
        {
            RestartGame();
        }

        // Go to level select
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            int currentLevelBuildIndex = SceneManager.GetActiveScene().buildIndex;

            int LevelSelectIndex = -1;
            // Build indices 6 to 17 form four groups of three. For example, index 10 is in 9 to 11
            // and loads scene 3. Any other index loads scene 0.
            if(currentLevelBuildIndex >= 6 && currentLevelBuildIndex <= 8)
            {
                LevelSelectIndex = 2;
            } 

            else if (currentLevelBuildIndex >= 9 && currentLevelBuildIndex <= 11)
            {
                LevelSelectIndex = 3;
            }

            else if (currentLevelBuildIndex >= 12 && currentLevelBuildIndex <= 14)
            {
                LevelSelectIndex = 4;
            }

            else if (currentLevelBuildIndex >= 15 && currentLevelBuildIndex <= 17)
            {
                LevelSelectIndex = 5;
            }

            // Otherwise go back to the Main Menu.
            if(LevelSelectIndex != -1)
            {
                SceneManager.LoadScene(LevelSelectIndex);
            } 
            else
            {
                SceneManager.LoadScene(0);
            }
        }

        // The current state's per-frame logic runs after the input checks.
        states.Current.Update(states);
    }

    #region Public
    public static void RestartGame()
    {
        int currentLevelBuildIndex = SceneManager.GetActiveScene().buildIndex;
        // The attempt is recorded and saved before the scene reloads.
        Assets.Data.StorageController.Instance.AddToLevelAttempt(currentLevelBuildIndex);
        Assets.Data.StorageController.Save();
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }

    public static void EndGame()
    {
        // Only LevelPlay reacts, so the end event fires once per stay in play; a second call finds
        // the End state and does nothing.
        states.Current.EndGame(states);
    }

    /// <summary>
    /// Attaches a listener to the level start event.
    /// </summary>
    public static void AttachOnLevelStart(UnityAction action)
    {
        states.OnLevelStart.AddListener(action);
    }

    public static void DetachOnLevelStart(UnityAction action)
    {
        states.OnLevelStart.RemoveListener(action);
    }

    public static void AttachOnLevelPlay(UnityAction action)
    {
        states.OnLevelPlay.AddListener(action);
    }

    public static void DetachOnLevelPlay(UnityAction action)
    {
        states.OnLevelPlay.RemoveListener(action);
    }

    public static void AttachOnLevelEnds(UnityAction action)
    {
        states.OnLevelEnd.AddListener(action);
    }

    public static void DetachOnLevelEnds(UnityAction action)
    {
        states.OnLevelEnd.RemoveListener(action);
    }
    #endregion

    #region Protected
    /// <summary>
    /// Holds the three state objects, the current state and the events fired on transitions.
    /// </summary>
    protected class LevelStateData
    {
        public LevelStateData(LevelStart start, LevelPlay play, LevelEnd end)
        {
            Start = start;
            Play = play;
            End = end;

            // The machine begins in Play, not Start.
            Current = Play;
        }

        public UnityEvent OnLevelStart = new UnityEvent();
        public UnityEvent OnLevelPlay = new UnityEvent();
        public UnityEvent OnLevelEnd = new UnityEvent();

        public LevelState Start { get; private set; }
        public LevelState Play { get; private set; }
        public LevelState End { get; private set; }

        public LevelState Current { get; set; }
    }

    protected abstract class LevelState
    {
        public abstract void Update(LevelStateData data);
        public abstract void EndGame(LevelStateData data);
    }

    protected class LevelStart : LevelState
    {
        public override void Update(LevelStateData data)
        {
            if (Input.GetButtonDown("Fire1"))
            {
                data.Current = data.Play;
                data.OnLevelPlay.Invoke();
            }
        }

        public override void EndGame(LevelStateData data) { }
    }

    protected class LevelPlay : LevelState
    {
        /// <summary>
        /// Play does nothing per frame; it leaves only through EndGame.
        /// </summary>
        public override void Update(LevelStateData data) { }

        public override void EndGame(LevelStateData data)
        {
            data.Current = data.End;
            data.OnLevelEnd.Invoke();
        }
    }

    protected class LevelEnd : LevelState
    {
        public override void Update(LevelStateData data)
        {
            if (Input.GetButtonDown("Fire1"))
            {
                
            }
        }

        public override void EndGame(LevelStateData data) { }
    }
    #endregion
}
