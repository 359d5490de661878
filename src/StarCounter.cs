/*
 * Shows the stored total star count in a UI text when the scene starts.
 */
using UnityEngine;
using UnityEngine.UI;

public class StarCounter : MonoBehaviour {
    public Text StarCounterText;

    void Start () {
        StarCounterText.text = string.Empty;
        StarCounterText.text += Assets.Data.StorageController.Instance.GetTotalStars();
	}
}
