// Stand-in for the LanguageHelper utility: the two-letter ISO 639-1 code of the system language.
using System.Collections.Generic;
using UnityEngine;

public static class LanguageHelper
{
	// By SystemLanguage name, so the map does not depend on which enum members the engine stand-in has.
	static readonly Dictionary<string, string> codes = new Dictionary<string, string>
	{
		{ "Afrikaans", "AF" }, { "Arabic", "AR" }, { "Basque", "EU" }, { "Belarusian", "BE" },
		{ "Bulgarian", "BG" }, { "Catalan", "CA" }, { "Chinese", "ZH" }, { "ChineseSimplified", "ZH" },
		{ "ChineseTraditional", "ZH" }, { "Czech", "CS" }, { "Danish", "DA" }, { "Dutch", "NL" },
		{ "English", "EN" }, { "Estonian", "ET" }, { "Faroese", "FO" }, { "Finnish", "FI" },
		{ "French", "FR" }, { "German", "DE" }, { "Greek", "EL" }, { "Hebrew", "HE" },
		{ "Hungarian", "HU" }, { "Hugarian", "HU" }, { "Icelandic", "IS" }, { "Indonesian", "ID" },
		{ "Italian", "IT" }, { "Japanese", "JA" }, { "Korean", "KO" }, { "Latvian", "LV" },
		{ "Lithuanian", "LT" }, { "Norwegian", "NO" }, { "Polish", "PL" }, { "Portuguese", "PT" },
		{ "Romanian", "RO" }, { "Russian", "RU" }, { "SerboCroatian", "SH" }, { "Slovak", "SK" },
		{ "Slovenian", "SL" }, { "Spanish", "ES" }, { "Swedish", "SV" }, { "Thai", "TH" },
		{ "Turkish", "TR" }, { "Ukrainian", "UK" }, { "Vietnamese", "VI" }, { "Hindi", "HI" }
	};

	/// <summary>From Application.systemLanguage, uppercase ("EN", "DE"...); "EN" when unknown.</summary>
	public static string Get2LetterISOCodeFromSystemLanguage()
	{
		string code;
		return codes.TryGetValue(Application.systemLanguage.ToString(), out code) ? code : "EN";
	}
}
