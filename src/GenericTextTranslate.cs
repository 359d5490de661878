/*
 * Fills each listed Text with its translation for the stored language, looking up the TextTagId ID
 * in that language's dictionary and updating one Text per frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GenericTextTranslate : MonoBehaviour
{
	public Text[] TextObjects;

	public void Start()
	{
		StartCoroutine(SwitchLanguageStrings());
	}

	private IEnumerator SwitchLanguageStrings()
	{
		Dictionary<int, string> translatedata = Assets.Data.TranslationStorage
			.GetLanguageDictionary(Assets.Data.StorageController.Instance.GetCurrentLanguage());

		foreach (Text text in TextObjects)
		{
			Assets.Data.TextTagId tag = text.GetComponent<Assets.Data.TextTagId>();

			if (tag != null)
			{
				int TextID = tag.ID;

				// Entry 11 gets the tag's Level appended when Level is 0 or more; e.g. Level 3
				// gives the entry, a space and 3.
				if(TextID == 11)
				{
					if(tag.Level > -1)
					{
						text.text = translatedata[TextID] + " " + tag.Level;
					}
					else
					{
						text.text = translatedata[TextID];
					}
				}
				else
				{
					text.text = translatedata[TextID];
				}
			}

			yield return null;
		}
	}
}
