/*
 * Pre-battle window for the two sides held in global_windows. From here the player can inspect an
 * enemy unit, start a fight, or auto-resolve it. Both fight buttons call script_game.Booty first;
 * the manual fight then opens window 13, while auto-fight shows an ad and opens window 6.
 */
using UnityEngine;

public class gwn_fight : MonoBehaviour {
    [SerializeField]
    gui_button2 button_back;
    [SerializeField]
    gui_button2 button_units;
    [SerializeField]
    gui_button2 button_fight;
    [SerializeField]
    gui_button2 button_auto_fight;
    [SerializeField]
    gui_units_info list_info_0;
    [SerializeField]
    gui_units_info list_info_1;
    [SerializeField]
    global_windows script_windows;
    [SerializeField]
    sc_global_game script_game;
    [SerializeField]
    sc_global_player script_player;
    [SerializeField]
    sc_language language;
    [SerializeField]
    private AdMobShow adMobShow;
    // Use this for initialization
    void Start () {
	    
	}
	
	// Update is called once per frame
	void Update () {
        button_back.text = language.menu_button.language[language.language].text[2];
        button_units.text = language.global_menu.language[language.language].text[2];
        button_fight.text = language.gwn_other.language[language.language].text[7];
        button_auto_fight.text = language.gwn_other.language[language.language].text[8];
	    if (button_back.down_pressed)
        {
            script_windows.Back();
        }
        if (button_units.down_pressed)
        {
            // The enemy shown is the one at list_index_0 of side 1, and Activate resets that index
            // to 0.
            script_windows.global_unit = script_windows.unit_1[script_windows.list_index_0].global_unit;
            script_windows.ActivateWindow(true, 2,1, false);
            button_units.down_pressed = false;
            // Records window 5 as the place to return to, after window 2 has been opened.
            script_windows.back_level = 5;
        }
        if (button_fight.down_pressed)
        {
            script_game.Booty();
            script_windows.ActivateWindow(true, 13);
            button_fight.down_pressed = false;
        }
        if (button_auto_fight.down_pressed)
        {
            button_auto_fight.down_pressed = false;
            adMobShow.Show();
            script_game.Booty();
            script_windows.ActivateWindow(true, 6);
        }
	}
    /// <summary>
    /// Binds both unit lists to the info views and selects the first entry of list 0.
    /// </summary>
    public void Activate()
    {
        list_info_0.Reset();
        list_info_1.Reset();
        list_info_0.global_unit = script_windows.unit_0;
        list_info_1.global_unit = script_windows.unit_1;
        script_windows.SelectList(0, 0);
    }
}
