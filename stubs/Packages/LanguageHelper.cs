// Stand-in for the LanguageHelper utility: the two-letter ISO 639-1 code of the system language.
using System.Collections.Generic;
using UnityEngine;

public static class LanguageHelper
{
	// By SystemLanguage name, so the map does not depend on which enum members the engine stand-in has.
	static readonly Dictionary<string, string> codes = new Dictionary<string, string>
	{
		{ "English", "EN" }, { "French", "FR" }, { "German", "DE" }, { "Spanish", "ES" },
		{ "Italian", "IT" }, { "Portuguese", "PT" }, { "Russian", "RU" }, { "Chinese", "ZH" },
		{ "Japanese", "JA" }, { "Korean", "KO" }, { "Turkish", "TR" }, { "Polish", "PL" }
	};

	// "EN" when unknown.
	public static string Get2LetterISOCodeFromSystemLanguage()
	{
		string code;
		return codes.TryGetValue(Application.systemLanguage.ToString(), out code) ? code : "EN";
	}
}
