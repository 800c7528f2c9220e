/*
 * Shared holder for the loaded language table and the current language code; Initialization
 * delegates loading to LanguageInit, and data exposes the lookup manager.
 */
using System.Collections.Generic;
using UnityEngine;

public class LanguageHandler : MonoBehaviour
{
	public LanguageInit languageInit;
	public LanguageDataManager languageDataManager;
	
	public Dictionary<string, LanguageData> languageData;
	public string Language;
	
	public static LanguageHandler get
	{
		get
		{
			return Singleton<LanguageHandler>.Instance;
		}
	}
					
	public void Initialization()
	{
		languageInit.Do_Load();
	}
	
	public LanguageDataManager data
	{
		get
		{
			return languageDataManager;
		}
	}
}
