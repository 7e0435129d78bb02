using UnityEngine;

/// <summary>
/// Texts of the game on the "Language" object: every table holds one ClassLanguageText per
/// language, read as table.language[language].text[i].
/// </summary>
public class sc_language : MonoBehaviour 
{
	public int language;
	public ClassLanguage global_menu;
	public ClassLanguage menu_button;
	public ClassLanguage menu_options;
	public ClassLanguage window_level;
	public ClassLanguage other;
	public ClassLanguage object_info;
	public ClassLanguage object_name;
	public ClassLanguage gwn_other;
	public ClassLanguage gwn_army;
	public ClassLanguage gwn_help;
	public ClassLanguage help_simple;
	public ClassLanguage gwn_king;
	public ClassLanguage gwn_profit;
	public ClassLanguage gwn_town;
	public ClassLanguage gwn_town_loss;
	public ClassLanguage gwn_town_loss_button;
	public ClassLanguage gwn_war;
	public ClassLanguage[] gwn_open_windows;
	public ClassLanguage[] shop_objects;
}

[System.Serializable]
public class ClassLanguage {
	public ClassLanguageText[] language;
}

[System.Serializable]
public class ClassLanguageText {
	public string[] text;
}
