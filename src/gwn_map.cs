using UnityEngine;

/// <summary>
/// The map's towns and armies in one list; picking one opens its info window (4), from which the
/// player can travel there.
/// </summary>
public class gwn_map : MonoBehaviour {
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
        // The info window reads unit_1 and travels to unit_1[0], so the pick is left alone in it.
        if (script_windows.select_list_0) {
            script_windows.select_list_0 = false;
            sc_global_unit unit = script_windows.unit_1[script_windows.list_index_0];
            script_windows.unit_1.Clear();
            script_windows.unit_1.Add(unit);
            script_windows.ActivateWindow(true, 4);
        }
    }

    /// <summary>
    /// unit_1 becomes every unit on the map but the player's army.
    /// </summary>
    public void Activate () {
        script_windows.unit_1.Clear();
        for (int i = 1; i < script_game.unit.Length; i++) {
            if (script_game.unit[i]) {
                script_windows.unit_1.Add(script_game.unit[i].GetComponent<sc_global_unit>());
            }
        }
        list_info.Reset();
        list_info.global_unit = script_windows.unit_1;
        script_windows.select_list_0 = false;
    }
}
