/*
 * A singleton that holds the active string table and turns string ids into text from it.
 * SelectLanguage picks the table from the system language, and GetString looks ids up in the
 * current table.
 */
using System.Collections.Generic;
using UnityEngine;

public class DNStringManager  {
	public static Dictionary<string,string> curLangDict = Strings.eng;

	static DNStringManager gInstance = new DNStringManager();

	public  static DNStringManager GetInstance() {
		return gInstance;
	}

	/// <summary>
	/// Any system language without a case falls back to English.
	/// </summary>
	public void SelectLanguage() {
		switch (Application.systemLanguage) {
		case SystemLanguage.English:{
				curLangDict = Strings.eng;
				break;
			}
		case SystemLanguage.Russian: {
				curLangDict = Strings.rus;
				break;
			}
		case SystemLanguage.ChineseSimplified: {
				curLangDict = Strings.ch_simple;
				break;
			}
		case SystemLanguage.French: {
				curLangDict = Strings.fr;
				break;
			}
		case  SystemLanguage.German: {
				curLangDict = Strings.de;
				break;
			}
		case SystemLanguage.Italian: {
				curLangDict =Strings.it ;
				break;
			}
		case SystemLanguage.Japanese: {
				curLangDict =Strings.jp;
				break;
			}
		case SystemLanguage.Portuguese: {
				curLangDict =Strings.pt;
				break;
			}
		case SystemLanguage.Spanish: {
				curLangDict = Strings.es;
				break;
			}
		case SystemLanguage.ChineseTraditional:{
				curLangDict = Strings.ch_traditional;
				break;
			}
		default:{
				curLangDict = Strings.eng;
				break;
			}
		}

		// Checked after the switch, so a "pt_BR" locale id selects Portuguese even when the system
		// language is something else.
		if (PreciseLocale.GetLanguageID() == "pt_BR") {
			curLangDict =Strings.pt;
		}
	}

	public string GetString(string string_id) {
		// An empty id yields a single space rather than a lookup.
		if (string_id == string.Empty) {
			return " ";
		}
		if (!curLangDict.ContainsKey (string_id)) {
			// A missing id comes back in brackets, for example "title" becomes "[title]".
			return "[" + string_id +"]";
		}

		return curLangDict[string_id];
	}
}
