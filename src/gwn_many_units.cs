/*
 * Lists the armies of the player's clan. Activate fills the shared unit_1 list and gives it to
 * list_info, and Update turns a pick into a one-entry unit_1 before opening window 4.
 */
using UnityEngine;

/// <summary>
/// The armies of the player's clan; picking one opens its info window (4).
/// </summary>
public class gwn_many_units : MonoBehaviour {
    [SerializeField]
    gui_button2 button_back;
    [SerializeField]
    gui_units_info list_info;
    [SerializeField]
    global_windows script_windows;
    [SerializeField]
    sc_global_game script_game;
    [SerializeField]
    sc_language language;

    void Update () {
        button_back.text = language.menu_button.language[language.language].text[2];
        if (button_back.down_pressed) {
            script_windows.ActivateWindow(false, 0);
        }
        if (script_windows.select_list_0) {
            script_windows.select_list_0 = false;
            // The pick is read before Clear, since list_info draws this same list.
            sc_global_unit unit = script_windows.unit_1[script_windows.list_index_0];
            script_windows.unit_1.Clear();
            script_windows.unit_1.Add(unit);
            script_windows.ActivateWindow(true, 4);
        }
    }

    public void Activate () {
        int clan = script_game.unit[0].GetComponent<sc_global_unit>().global_unit.clan;
        script_windows.unit_1.Clear();
        for (int i = 0; i < script_game.unit.Length; i++) {
            if (script_game.unit[i]) {
                sc_global_unit unit = script_game.unit[i].GetComponent<sc_global_unit>();
                // Type 0 entries are armies, so towns and armies of other clans are skipped.
                if (unit.global_unit.type == 0 && unit.global_unit.clan == clan) {
                    script_windows.unit_1.Add(unit);
                }
            }
        }
        list_info.Reset();
        // The list is shared by reference, so the changes Update makes to unit_1 also change the
        // rows drawn.
        list_info.global_unit = script_windows.unit_1;
        // Drops any pick left from an earlier opening.
        script_windows.select_list_0 = false;
    }
}
