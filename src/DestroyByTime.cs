/*
 * Destroys its own GameObject Delay seconds after the component starts.
 */
using UnityEngine;

public class DestroyByTime : MonoBehaviour {
    public float Delay;

    void Start () {
        Destroy(gameObject, Delay);
    }
}
