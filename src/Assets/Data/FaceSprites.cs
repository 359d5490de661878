/*
 * Maps each listed FaceEnum value to a Sprite loaded by name from a Resources folder; the static
 * constructor fills the shared dictionary once, before Faces is first used.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Data
{
	public static class FaceSprites
	{
		public static Dictionary<FaceEnum, Sprite> Faces;

		static FaceSprites()
		{
			Faces = new Dictionary<FaceEnum, Sprite>()
			{
				{ FaceEnum.HAPPY, Resources.Load<Sprite>("Happy") },
				{ FaceEnum.SURPRISED, Resources.Load<Sprite>("Surprised") },
				{ FaceEnum.STRAINED, Resources.Load<Sprite>("Strained") },
				{ FaceEnum.UNFACED, Resources.Load<Sprite>("Unfaced") },
				{ FaceEnum.AMAZED, Resources.Load<Sprite>("Amazed") },
				{ FaceEnum.SUNGLASSES, Resources.Load<Sprite>("Sunglasses") },
				{ FaceEnum.TERRIFIED, Resources.Load<Sprite>("Terrified") }
			};
		}
	}
}
