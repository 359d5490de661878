/*
 * Shows up to three star images for BuildIndex: on Start it reads the level's star count from
 * StorageController and enables that many images, first to last, hiding the rest.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Data
{
	public class ButtonStarController : MonoBehaviour
	{
		public int BuildIndex;

		public Image[] starImages = new Image[3];

		private void Start()
		{
			// A count other than -1 to 3 matches no case and leaves the images as the scene set
			// them.
			switch (StorageController.Instance.GetLevelStars(BuildIndex))
			{
				case 3:
					starImages[0].enabled = true;
					starImages[1].enabled = true;
					starImages[2].enabled = true;
					break;
				case 2:
					starImages[0].enabled = true;
					starImages[1].enabled = true;
					starImages[2].enabled = false;
					break;
				case 1:
					starImages[0].enabled = true;
					starImages[1].enabled = false;
					starImages[2].enabled = false;
					break;
				case 0:
				case -1:
					foreach (Image image in starImages)
					{
						image.enabled = false;
					}
					break;
			}
		}
	}
}
