/*
 * Chooses the face sprite shown on the player ball. Every waitTime seconds it samples the tagged
 * colliders within 1.75 units. The first recognised tag sets its matching expression and stretches
 * the interval to 0.35 s. With nothing nearby, it returns to the happy face and 0.2 s. Level
 * events from GameStateController turn sampling on and off, and the level-end event shows
 * sunglasses.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using Assets.Data;

public class FaceController : MonoBehaviour {
    private SpriteRenderer spriteRender;
    /// <summary>
    /// Sprite table taken from FaceSprites.Faces. Each FaceEnum used below needs an entry, or the
    /// dictionary indexer throws.
    /// </summary>
    private Dictionary<FaceEnum, Sprite> faces;
    /// <summary>
    /// Seconds gathered since the last sample.
    /// </summary>
    public float timer;
    private bool IsLevelPlaying;
    float waitTime = 0.2f;

    void Start () {
        faces = FaceSprites.Faces;
        // Adds its own renderer at runtime; PlayerController adds this component to a bare child
        // object it creates.
        spriteRender = gameObject.AddComponent<SpriteRenderer> ();
        spriteRender.sprite = faces [FaceEnum.HAPPY];

        // Starts in the playing state without waiting for the level-play event.
        IsLevelPlaying = true;
    }

    public void Update()
    {
        if (IsLevelPlaying) {
            timer += Time.deltaTime;

            // e.g. with waitTime 0.2 and frames of about 0.0167 s at 60 fps, a sample runs about
            // every 13 frames.
            if (timer > waitTime)
            {
                RaycastHit2D[] hits = Physics2D.CircleCastAll(gameObject.transform.position, 1.75f, Vector2.zero, 10f);

                bool default_face = true;

                // Remove player so it doesn't hit itself.
                hits = RemovePlayer(hits);
                // If the player's own collider was the only hit, the array is now empty and the
                // else branch runs.
                if (hits.Length > 0)

                {
                    for (int i = 0; i < hits.Length; i++)
                    {
                        // Setting i to hits.Length ends the loop at the first listed tag, so
                        // earlier hits win. Unlisted tags leave default_face true and the loop
                        // goes on.
                        switch (hits[i].collider.tag)
                        {
                            case "Sun":
                            case "Spike":
                                spriteRender.sprite = faces[FaceEnum.STRAINED];
                                default_face = false;
                                i = hits.Length;
                                waitTime = 0.35f;
                                break;

                            case "Deadzone":
                                spriteRender.sprite = faces[FaceEnum.TERRIFIED];
                                default_face = false;
                                i = hits.Length;
                                waitTime = 0.35f;
                                break;

                            case "Cloud":
                                spriteRender.sprite = faces[FaceEnum.AMAZED];
                                default_face = false;
                                i = hits.Length;
                                waitTime = 0.35f;
                                break;

                            case "Sand":
                                spriteRender.sprite = faces[FaceEnum.UNFACED];
                                default_face = false;
                                i = hits.Length;
                                waitTime = 0.35f;
                                break;

                            case "Branch":
                                spriteRender.sprite = faces[FaceEnum.SURPRISED];
                                default_face = false;
                                i = hits.Length;
                                waitTime = 0.35f;
                                break;
                        }
                    }
                } else {
                    default_face = true;
                    waitTime = 0.2f;
                }

                // Also reached when hits exist but none has a listed tag. In that case waitTime
                // keeps its last value, 0.35 if a reaction happened before.
                if (default_face)
                {
                    spriteRender.sprite = faces[FaceEnum.HAPPY];
                }

                // Resetting to zero, rather than subtracting waitTime, drops any overshoot.
                timer = 0;
            }
        }
    }

    RaycastHit2D[] RemovePlayer(RaycastHit2D[] array)
    {
        // -1 means that no Player-tagged collider was found.
        int index = -1;
        for (int i = 0; i < array.Length; i++)
        {
            if (array[i].collider.tag == "Player")
            {
                index = i;
                break;
            }
        }

        if (index == -1)
        {
            return array;
        }

        // Converting to a List allows removing that one element; only the first Player hit is
        // dropped.
        List<RaycastHit2D> list = array.ToList();
        list.RemoveAt(index);
        array = list.ToArray();
        return array;
    }
    #region GameState Logic

    /// <summary>
    /// Called to assign to this class attaching and detaching
    /// </summary>
    private void OnEnable()
    {
        // The events live in a static field in GameStateController that survives scene loads, so
        // OnDisable must detach every handler attached here.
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
        IsLevelPlaying = true;
    }

    private void WhenLevelEnds()
    {
        IsLevelPlaying = false;
        // Sampling has stopped because IsLevelPlaying is false, so the sunglasses stay on screen.
        spriteRender.sprite = faces[FaceEnum.SUNGLASSES];
    }
    #endregion
}
