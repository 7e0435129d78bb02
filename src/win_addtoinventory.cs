using UnityEngine;

/// <summary>
/// Window of the hunt's spoils: the items go into the inventory while it has room, the window
/// lists the ones that went in, and OK closes it.
/// </summary>
public class win_addtoinventory : MonoBehaviour {

    [SerializeField]
    private gui_label label;
    [SerializeField]
    private gui_button2 button_ok;
    [SerializeField]
    private sc_info script_info;
    [SerializeField]
    private sc_language language;

    void Update () {
        button_ok.text = language.menu_button.language[language.language].text[0];
        if (button_ok.down_pressed) {
            button_ok.down_pressed = false;
            gameObject.SetActive(false);
        }
    }

    public void AddToInventory (int[] _objects) {
        string text = "";
        for (int i = 0; i < _objects.Length; i++) {
            if (script_info.inventory.Count < script_info.max_inventory) {
                script_info.AddInventory(_objects[i]);
                text += language.object_name.language[language.language].text[script_info.objects[_objects[i]].name_index] + " ";
            }
        }
        // A full inventory takes nothing, and then there is nothing to show.
        if (text != "") {
            label.text = text;
            gameObject.SetActive(true);
        }
    }
}
