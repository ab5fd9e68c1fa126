/*
 * Holds one text in several languages and picks the entry that matches a language.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

//多语言，和多语言文本
[Serializable]
public class Cyvotor_MultiLanguage
{
	public Cyvotor_Language[] languages;

	public string key;
	
	//获得对应语言的文本
	public string GetLanguage()
	{
		return GetLanguage(Application.systemLanguage);
	}

	/// <summary>
	/// Returns the text of the first entry that matches. Chinese and ChineseSimplified count as the
	/// same language. If nothing matches, it falls back to the first entry's text. It returns an
	/// empty string when the array is null or empty.
	/// </summary>
	public string GetLanguage(SystemLanguage systemLanguage)
	{
		bool foundLanguage = false;
		if(languages==null)
		{
			return string.Empty;
		}
		if(languages.Length<=0)
		{
			return string.Empty;
		}
		
		foreach(Cyvotor_Language l in languages)
		{
			if(SameLanguages(l.systemLanguage,systemLanguage))
			{
				foundLanguage=true;
				return l.languageText;
			}
		}
		
		if(!foundLanguage)
		{
			if(languages.Length>0)
			{
				return languages[0].languageText;
			}
		}
		
		return string.Empty;
	}

	/// <summary>
	/// The match is symmetric, so either argument order of the two Chinese values returns true.
	/// </summary>
	public static bool SameLanguages(SystemLanguage language01,SystemLanguage language02)
	{
		if(language01==SystemLanguage.Chinese
			&&language02==SystemLanguage.ChineseSimplified)
		{
			return true;
		}
		
		if(language01==SystemLanguage.ChineseSimplified
		   &&language02==SystemLanguage.Chinese)
		{
			return true;
		}
		
		if(language01==language02)
		{
			return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// Same rule as the enum overload, but compares enum names as strings, which is case-sensitive.
	/// </summary>
	public static bool SameLanguages(string language01,string language02)
	{
		if(language01==SystemLanguage.Chinese.ToString())
		{
			if(language02==SystemLanguage.ChineseSimplified.ToString())
			{
				return true;
			}
		}
		
		if(language01==SystemLanguage.ChineseSimplified.ToString())
		{
			if(language02==SystemLanguage.Chinese.ToString())
			{
				return true;
			}
		}
		
		if(language01==language02)
		{
			return true;
		}

		return false;
	}

	public override string ToString()
	{
		// Resolves against the device language each time it is called.
		return GetLanguage();
	}
}
