/*
 * Lazily creates one shared instance that picks "Ru" for a Russian system language and "En" for
 * any other. It then loads the TextAsset whose name is the given resource name with that code
 * appended, so "Texts" becomes "TextsRu".
 */
using UnityEngine;

public class LocalizationManager {

	private static LocalizationManager instance;

	public static LocalizationManager Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new LocalizationManager();
			}

			return instance;
		}
	}

	public string LanguageCode { get; private set; }

	private LocalizationManager ()
	{
		if (Application.systemLanguage == SystemLanguage.Russian)
		{
			LanguageCode = "Ru";
		}
		else
		{
			LanguageCode = "En";
		}
	}

	private string LocalizeResourceName(string resourceName)
	{
		return resourceName + LanguageCode;
	}

	public TextAsset LoadResource(string resourceName)
	{
        return Resources.Load(LocalizeResourceName(resourceName), typeof(TextAsset)) as TextAsset;
    }
}
