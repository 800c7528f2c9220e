/*
 * Serializable language entry as read from a language source file.
 */
using System;

[Serializable]
public class LanguageTypeData
{
	public string ID;
	public string Language;
	public string Text;
}
