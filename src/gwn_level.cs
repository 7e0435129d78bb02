using UnityEngine;

/// <summary>
/// The player's level and experience; opening it clears the pending level-up (sc_info.add_level).
/// </summary>
public class gwn_level : MonoBehaviour {
    [SerializeField]
    gui_button2 button_back;
    [SerializeField]
    gui_bar bar_level;
    [SerializeField]
    global_windows script_windows;
    [SerializeField]
    sc_info script_info;
    [SerializeField]
    sc_language language;

    int level;

    void Update () {
        button_back.text = language.menu_button.language[language.language].text[2];
        bar_level.text = level + "-" + language.window_level.language[language.language].text[0] + "  " + script_info.experience + "/" + script_info.experience_max;
        bar_level.count_0 = script_info.experience_max;
        bar_level.count_1 = script_info.experience;
        if (button_back.down_pressed) {
            script_windows.ActivateWindow(false, 0);
        }
    }

    public void Activate () {
        script_info.add_level = false;
        // Each level-up raises experience_max by 20% from 100 (sc_player.AddExperience), so the
        // level is counted back from it.
        level = 1;
        for (int max = 100; max < script_info.experience_max; max = (int)(max * 1.2f)) {
            level++;
        }
    }
}
