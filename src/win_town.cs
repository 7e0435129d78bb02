using UnityEngine;

/// <summary>
/// Window of a town scene with no content of its own (the home's rest and talk, the armorer's,
/// the trader's): back closes it.
/// </summary>
public class win_town : MonoBehaviour {

    [SerializeField]
    private int window;
    [SerializeField]
    private gui_button2 button_back;
    [SerializeField]
    private windows script_windows;
    [SerializeField]
    private sc_language language;

    void Update () {
        button_back.text = language.menu_button.language[language.language].text[2];
        if (button_back.down_pressed) {
            button_back.down_pressed = false;
            script_windows.ActivateWindow(false, window, 0, false, true);
        }
    }
}
