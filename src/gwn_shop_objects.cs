/*
 * Category menu for the shop. Each button i is labelled from the shop_objects text set chosen by
 * index. Pressing it sets global_windows.sh_objects from objects[i] through Functions.ReturnList,
 * which is the list gwn_shop.Activate loads into its inventory view, and then opens window 18.
 */
using UnityEngine;

public class gwn_shop_objects : MonoBehaviour
{
    [SerializeField]
    private gui_button2 button_back;

    [SerializeField]
    private gui_button2[] button;

    [SerializeField]
    private ClassListInt[] objects;

    [SerializeField]
    private int index;

    [SerializeField]
    private global_windows script_windows;

    [SerializeField]
    private sc_info script_info;

    [SerializeField]
    private sc_language language;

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
            button[i].text = language.shop_objects[index].language[language.language].text[i];

            // objects needs at least as many entries as button, since objects[i] is read for a
            // pressed button i.
            if (button[i].down_pressed)
            {
                script_windows.sh_objects = Functions.ReturnList(objects[i].value);
                script_windows.ActivateWindow(true, 18, 1, false);
                button[i].down_pressed = false;
            }
        }
    }
}
