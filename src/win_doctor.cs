using UnityEngine;

/// <summary>
/// Doctor's window (17): the rest button lets sc_doctor show the body and heal the player; back
/// closes the window.
/// </summary>
public class win_doctor : MonoBehaviour {

    [SerializeField]
    private gui_button2 button_back, button_rest;
    [SerializeField]
    private sc_doctor script_doctor;
    [SerializeField]
    private windows script_windows;
    [SerializeField]
    private sc_language language;

    void Update () {
        button_back.text = language.menu_button.language[language.language].text[2];
        button_rest.text = language.other.language[language.language].text[10];
        if (button_rest.down_pressed) {
            button_rest.down_pressed = false;
            script_doctor.ActivateBody();
        }
        if (button_back.down_pressed) {
            button_back.down_pressed = false;
            script_windows.ActivateWindow(false, 17, 0, false, true);
        }
    }
}
