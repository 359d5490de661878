/*
 * Controls the player ball and the sonic bomb it fires at the mouse. When play starts, the
 * level-play event spawns the ball and resets the static bomb counter. The level-end event blocks
 * input. While the level plays and is unpaused, each Fire1 press counts a bomb, records it for the
 * level, plays a random sound, spawns the effect, and pushes rigidbodies in range away from the
 * click point.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayerController : MonoBehaviour {
    // Sonic
    public float SonicBombRange;
    public float SonicBombForce;

    public bool DrawDebugLines = false;

    public GameObject SonicExplosion;
    public AudioClip[] SonicExplosionSounds;

    // Player
    public AudioClip BallSpawnSound;
    public AudioClip BallDeathSound;

    public Animator anim;

    bool IsLevelPlaying;

    /// <summary>
    /// Static so FlagScript can read it through GetBombsUsed; it is reset to 0 on each level-play
    /// event.
    /// </summary>
    private static int BombsUsed = 0;

    private AudioSource aSource;

    private FaceController facecontroller;
    private GameObject FaceChild;

    #region unity
    public void Awake()
    {
        aSource = gameObject.GetComponent<AudioSource>();
        // Creates an empty child at local z -1 to hold the FaceController added on spawn.
        FaceChild = new GameObject();
        FaceChild.transform.parent = gameObject.transform;
        FaceChild.transform.localPosition = new Vector3(0, 0, -1);
        FaceChild.transform.localScale = new Vector3(1, 1, 1);
        FaceChild.name = "FaceController";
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
        IsLevelPlaying = false;
    }

    private void WhenLevelPlays()
    {
        IsLevelPlaying = true;
        // Play clears the static pause flag and End sets it.
        GameStateController.IsPaused = false;
        BombsUsed = 0;
        SpawnPlayer();
    }

    private void WhenLevelEnds()
    {
        IsLevelPlaying = false;
        GameStateController.IsPaused = true;
    }

    private void Update()
    {

        if (IsLevelPlaying && DrawDebugLines)
        {
            Transform PlayerTrans = gameObject.transform;
            DebugExtension.DebugCircle(PlayerTrans.position, Vector3.forward, Color.red, 0.5f, 5f, false);
        }

        // Both checks are needed: IsPaused is static and shared, while IsLevelPlaying belongs to
        // this instance.
        if (!GameStateController.IsPaused && IsLevelPlaying && Input.GetButtonDown("Fire1"))
        {
            SpawnSonicExplosion();
        }
    }

    #endregion GameState Logic

    #endregion unity

    public void Restart()
    {
        GameStateController.RestartGame();
    }

    public void SpawnPlayer()
    {
        anim.Play("BallInflateAnimation");
        aSource.clip = BallSpawnSound;
        aSource.Play();
        // A new FaceController is added on each spawn and creates its own SpriteRenderer in its
        // Start.
        facecontroller = FaceChild.AddComponent<FaceController>();
    }

    public void KillPlayer()
    {
        // Disable the collider so the player cannot be damaged
        // during the power down animation when the player already died.
        GetComponent<CircleCollider2D>().enabled = false;
        // Destroying the child also removes its FaceController, so the face stops changing.
        Destroy(FaceChild);

        anim.Play("BallExplosion");
        aSource.clip = BallDeathSound;
        aSource.Play();
    }

    public static int GetBombsUsed()
    {
        return BombsUsed;
    }

    private void SpawnSonicExplosion()
    {
        BombsUsed++;
        // Counted twice: the static per-attempt counter above and the stored per-level total.
        Assets.Data.StorageController.Instance.AddToLevelBombsUsed(SceneManager.GetActiveScene().buildIndex);

        // Converts the mouse position to world space; assigning to a Vector2 drops z.
        Vector2 pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);

        if (DrawDebugLines)
        {
            DebugExtension.DebugCircle(pos, Vector3.forward, Color.green, SonicBombRange, 5f, false);
        }

        if (SonicExplosionSounds.Length > 0)
        {
            // The integer Random.Range excludes its maximum, so indices 0 to Length-1 can be
            // picked.
            int RandomSoundIndex = Random.Range(0, SonicExplosionSounds.Length);
            AudioClip sound = SonicExplosionSounds[RandomSoundIndex];
            aSource.clip = sound;
            aSource.Play();
        }

        // A zero direction gathers every collider touching the circle of radius SonicBombRange.
        RaycastHit2D[] hits = Physics2D.CircleCastAll(pos, SonicBombRange, Vector2.zero, 10f);
        Vector3 explSpawnPos = new Vector3(pos.x, pos.y, 0);
        Instantiate(SonicExplosion, explSpawnPos, Quaternion.identity);

        foreach (RaycastHit2D hit in hits)
        {
            if (hit.collider != null)
            {
                if (hit.collider.tag != "Ignore Explosion" && hit.collider.tag != "Sun")
                {
                    if (hit.rigidbody != null)
                    {
                        Vector2 dir = new Vector2(hit.transform.position.x, hit.transform.position.y) - pos;
                        float magnitude = dir.magnitude;
                        // e.g. dir (0,-2) gives normal (0,-1): an impulse of SonicBombForce
                        // straight down, the same size at any distance.
                        Vector2 normal = dir / magnitude;
                        hit.rigidbody.AddForceAtPosition(normal * SonicBombForce, hit.point, ForceMode2D.Impulse);
                    }
                }
            }
        }
    }
}
