/*
 * Shows the entries of script_game.profit as a list. Activate plays the attached AudioSource and
 * builds one row per entry. In Update, the back button closes the window, calls VisualSave and
 * schedules script_info.Save 0.1 seconds later.
 */
using UnityEngine;

public class gwn_profit : MonoBehaviour
{
    [SerializeField]
    private gui_button2 button_back;

    [SerializeField]
    private gui_list2 list;

    [SerializeField]
    private global_windows script_windows;

    [SerializeField]
    private sc_global_game script_game;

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
        {
            button_back.down_pressed = false;

            script_windows.ActivateWindow(false, 0, 0, true);

            script_game.VisualSave();
            script_info.Invoke("Save", 0.1f);
        }
    }

    public void Activate()
    {
        audio.Play();
        list.Reset();

        for (int i = 0; i < script_game.profit.Count; i++)
        {
            ClassProfit profit = script_game.profit[i];

            string text = string.Empty;

            // Positive amounts get a leading plus and yellow. Zero and negative amounts are red,
            // and negatives keep the minus sign from ToString. Example: 12 shows "+12", -3 shows
            // "-3", and 0 shows "0" in red.
            if (profit.money > 0)
            {
                text = "+" + profit.money.ToString();
                list.colors.Add(Color.yellow);
            }
            else
            {
                text = profit.money.ToString();
                list.colors.Add(Color.red);
            }

            // profit.type indexes both icons_profit and the gwn_profit texts, so every type in use
            // needs an entry in each.
            list.texture_icon.Add(script_windows.icons_profit[profit.type]);
            list.text_0.Add(language.gwn_profit.language[language.language].text[profit.type]);
            list.text_1.Add(text);
        }
    }
}
