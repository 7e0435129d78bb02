/*
 * Shows help text help_index from the gwn_help language table. Back and OK both close all windows
 * and reopen back_level when it is 0 or more, then reset it to -1. OK also sets
 * global_windows.apply.
 */
using UnityEngine;

public class gwn_help : MonoBehaviour {
    [SerializeField]
    gui_button2 button_back, button_ok;
    [SerializeField]
    gui_label label;
    [SerializeField]
    global_windows script_windows;
    [SerializeField]
    sc_info script_info;
    [SerializeField]
    sc_language language;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        button_back.text = language.menu_button.language[language.language].text[2];
        // button_ok may be unassigned; the null checks let this window work with just the back
        // button.
        if (button_ok)
        {
            button_ok.text = language.menu_button.language[language.language].text[0];
        }
        // help_index must be a valid entry in the gwn_help text table for the current language.
        label.text = language.gwn_help.language[language.language].text[script_windows.help_index];
        if (button_back && button_back.down_pressed)
        {
            button_back.down_pressed = false;
            script_windows.ActivateWindow(false, 0,0);
            if (script_windows.back_level >= 0)
            {
                script_windows.ActivateWindow(true, script_windows.back_level);
                script_windows.back_level = -1;
            }
        }
        if (button_ok && button_ok.down_pressed)
        {
            button_ok.down_pressed = false;
            // apply is set before the windows close, so it is already true when back_level's
            // window is reopened.
            script_windows.apply = true;
            script_windows.ActivateWindow(false, 0);
            if (script_windows.back_level >= 0)
            {
                script_windows.ActivateWindow(true, script_windows.back_level);
                script_windows.back_level = -1;
            }
        }
	}
}
