/*
 * Shows the player's inventory grid. Activate points the grid at sc_info.inventory and selects
 * slot 0. Update refreshes the back text and the picked item's name each frame, and closes the
 * window on back.
 */
using UnityEngine;

/// <summary>
/// The player's inventory (sc_info.inventory) in a grid, with the name of the picked item.
/// </summary>
public class gwn_inventory : MonoBehaviour {
    [SerializeField]
    gui_button2 button_back;
    [SerializeField]
    gui_inventory inventory;
    [SerializeField]
    gui_label label;
    [SerializeField]
    global_windows script_windows;
    [SerializeField]
    sc_info script_info;
    [SerializeField]
    sc_language language;

    void Update () {
        button_back.text = language.menu_button.language[language.language].text[2];
        label.text = language.object_name.language[language.language].text[script_info.objects[script_windows.object_index].name_index];
        // Object 0 is the empty slot, so a general text replaces its name.
        if (script_windows.object_index == 0) {
            label.text = language.other.language[language.language].text[9];
        }
        if (button_back.down_pressed) {
            script_windows.ActivateWindow(false, 0);
        }
    }

    public void Activate () {
        inventory.Reset();
        // The row count is the capacity over the column count, so 20 slots at 4 columns give 5
        // rows.
        inventory.scale.y = script_info.max_inventory / inventory.scale.x;
        inventory.objects = script_info.inventory;
        script_windows.SelectObject(0, inventory.objects, 0);
    }
}
