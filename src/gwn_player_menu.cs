/*
 * New-game setup. Activate fills list_clan with the names and colours of the clans listed in clan
 * and writes default player and clan names. On OK, Update stores the shown names in PlayerPrefs,
 * sets player_home from the selected row, calls CreateGlobalUnits and opens window 24.
 */
using UnityEngine;

public class gwn_player_menu : MonoBehaviour
{
    [SerializeField]
    private gui_button2 button_ok;

    [SerializeField]
    private gui_mobile_label lab_name;

    [SerializeField]
    private gui_mobile_label lab_clan_name;

    [SerializeField]
    private gui_label lab_0;

    [SerializeField]
    private gui_list list_clan;

    [SerializeField]
    private int[] clan;

    [SerializeField]
    private global_windows script_windows;

    [SerializeField]
    private sc_info script_info;

    [SerializeField]
    private sc_language language;

    void Start()
    {
    }
	
	void Update()
    {
        button_ok.text = language.gwn_other.language[language.language].text[18];
        lab_0.text = language.gwn_other.language[language.language].text[0];

        if (button_ok.down_pressed)
        {
            // list_index_0 indexes the local clan array, not script_info.clan, so row 0 maps to
            // clan[0]. Activate adds rows in clan order, which keeps the rows and this array in
            // step.
            script_info.player_home = clan[script_windows.list_index_0];

            PlayerPrefs.SetString("player_name", lab_name.text);
            PlayerPrefs.SetString("clan_name", lab_clan_name.text);

            script_info.CreateGlobalUnits();

            script_windows.ActivateWindow(true, 24, 0, true);
        }
    }

    public void Activate()
    {
        list_clan.Reset();

        for (int i = 0; i < clan.Length; i++)
        {
            string text = script_info.clan[clan[i]].name;

            list_clan.names.Add(text);
            list_clan.colors.Add(script_info.clan[clan[i]].color);
        }

        script_windows.SelectList(0, 0);

        // The defaults are written before being read back, so the labels always start with these
        // values and any earlier saved names are overwritten on each Activate.
        PlayerPrefs.SetString("player_name", "Player");
        PlayerPrefs.SetString("clan_name", "PlayerClan");
        lab_name.text = PlayerPrefs.GetString("player_name");
        lab_clan_name.text = PlayerPrefs.GetString("clan_name");
    }
}
