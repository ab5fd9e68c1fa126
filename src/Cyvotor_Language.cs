/*
 * One language paired with its text; a new entry defaults to English with empty text.
 */
using UnityEngine;
using System;

//语言
[Serializable]
public class Cyvotor_Language
{
	public SystemLanguage systemLanguage;
	public string languageText;

	public Cyvotor_Language()
	{
		systemLanguage = SystemLanguage.English;

		languageText = string.Empty;
	}
}
