/*
 * Generic submenu: each frame it labels its buttons from the gwn_open_windows text set chosen by
 * index, opens window[i] when button i is pressed, and calls script_windows.Back() on back.
 */
using UnityEngine;

public class gwn_open_window : MonoBehaviour
{
    [SerializeField]
    private gui_button2 button_back;

    [SerializeField]
    private gui_button2[] button;

    [SerializeField]
    private int[] window;
    
    [SerializeField]
    private int index;

    [SerializeField]
    private global_windows script_windows;

    [SerializeField]
    private sc_language language;

    [SerializeField]
    private sc_info script_info;

    void Start()
    {
    }

    void Update()
    {
        button_back.text = language.menu_button.language[language.language].text[2];

        if (button_back.down_pressed)
            script_windows.Back();

        for (int i = 0; i < button.Length; i++)
        {
            button[i].text = language.gwn_open_windows[index].language[language.language].text[i];

            // Because of the i < window.Length test, button may be longer than window; the extra
            // buttons are labelled but their presses do nothing.
            if (button[i].down_pressed && i < window.Length)
            {
                script_windows.ActivateWindow(true, window[i], 0, true);
                button[i].down_pressed = false;
            }
        }
    }
}
