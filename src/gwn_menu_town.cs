/*
 * Drives a town menu window: every frame it relabels its seven buttons from the current language
 * table and acts on the first pressed button it finds, in a fixed else-if order. Most branches
 * hand off to global_windows.ActivateWindow after setting shared fields on global_windows, such as
 * global_unit, unit_price, help_index, apply_index and back_level. The oath branch only stages a
 * choice through apply_index. The clan change itself happens in the block at the end whenever
 * script_windows.apply is true; that block reads apply_index, updates the player's clan and resets
 * both fields.
 */
using UnityEngine;

public class gwn_menu_town : MonoBehaviour
{
    [SerializeField]
    private gui_button2 button_back;

    [SerializeField]
    private gui_button2 button_recruit;

    [SerializeField]
    private gui_button2 button_mercenary;

    [SerializeField]
    private gui_button2 button_market;

    [SerializeField]
    private gui_button2 button_fight;

    [SerializeField]
    private gui_button2 button_oath;

    [SerializeField]
    private gui_button2 button_wait;

    [SerializeField]
    private global_windows script_windows;

    [SerializeField]
    private sc_info script_info;

    [SerializeField]
    private sc_language language;

    [SerializeField]
    private sc_global_player script_player;

    [SerializeField]
    private sc_global_game script_game;

    void Start()
    {
    }

    void Update()
    {
        // Labels are rewritten each frame, so a change to language.language shows on the next
        // frame without reopening the window.
        button_back.text = language.menu_button.language[language.language].text[2];

        button_recruit.text = language.gwn_town.language[language.language].text[0];
        button_mercenary.text = language.gwn_town.language[language.language].text[1];
        button_market.text = language.gwn_town.language[language.language].text[2];
        button_oath.text = language.gwn_town.language[language.language].text[3];
        button_fight.text = language.gwn_town.language[language.language].text[4];
        button_wait.text = language.gwn_town.language[language.language].text[5];

        // The back branch closes the window and calls VisualSave. It then uses Unity's Invoke to
        // call script_info.Save 0.1 seconds later, so the save runs on a later frame than
        // VisualSave.
        if (button_back.down_pressed)
        {
            script_windows.ActivateWindow(false, 0, 0, true);

            script_game.VisualSave();
            script_info.Invoke("Save", 0.1f);
        }

        else if (button_recruit.down_pressed)
        {
            // The flag is cleared here so later frames don't rerun this branch for the same press.
            button_recruit.down_pressed = false;

            // Recruiting needs a first entry in unit_1 that carries an sc_global_build with a
            // non-empty recruit list. Otherwise window 12 opens with help_index 0. The Count test
            // comes first, so unit_1[0] is never indexed on an empty list.
            if (script_windows.unit_1.Count > 0 && script_windows.unit_1[0].GetComponent<sc_global_build>() &&
                script_windows.unit_1[0].GetComponent<sc_global_build>().recruit.unit.Count > 0)
            {
                script_windows.global_unit = script_windows.unit_1[0].GetComponent<sc_global_build>().recruit;
                script_windows.units_recruit = true;
                // Apart from the source list, the unit price is the only difference from the
                // mercenary branch: 5 here against 50 there.
                script_windows.unit_price = 5;

                script_windows.ActivateWindow(true, 2, 1, false);
            }
            else
            {
                script_windows.help_index = 0;
                script_windows.ActivateWindow(true, 12, 0, true);
            }
        }

        else if (button_mercenary.down_pressed)
        {
            button_mercenary.down_pressed = false;

            if (script_windows.unit_1.Count > 0 && script_windows.unit_1[0].GetComponent<sc_global_build>() &&
                script_windows.unit_1[0].GetComponent<sc_global_build>().mercenary.unit.Count > 0)
            {
                script_windows.global_unit = script_windows.unit_1[0].GetComponent<sc_global_build>().mercenary;
                script_windows.unit_price = 50;
                script_windows.units_recruit = true;

                script_windows.ActivateWindow(true, 2, 1, false);
            }
            else
            {
                script_windows.help_index = 0;
                script_windows.ActivateWindow(true, 12, 0, true);
            }
        }

        else if (button_fight.down_pressed)
        {
            button_fight.down_pressed = false;

            script_windows.ActivateWindow(true, 5, 0, true);
        }

        else if (button_oath.down_pressed)
        {
            button_oath.down_pressed = false;
            sc_global_unit gu = script_player.player.GetComponent<sc_global_unit>();

            // The player's clan is compared with global_unit_1's clan. A player in a different
            // nonzero clan gets help_index 3 in window 12. A clanless player (clan 0) facing a
            // different clan gets help_index 1 in window 9. A player in the same clan gets
            // help_index 2 in window 9. Example: player clan 0 and town clan 4 take the second
            // case; both 0 take the third.
            if (gu.global_unit.clan != 0 && gu.global_unit.clan != script_windows.global_unit_1.global_unit.clan)
            {
                script_windows.help_index = 3;
                script_windows.ActivateWindow(true, 12, 0, true);
            }
            else if (gu.global_unit.clan == 0 && gu.global_unit.clan != script_windows.global_unit_1.global_unit.clan)
            {
                script_windows.help_index = 1;
                script_windows.ActivateWindow(true, 9, 0, true);
            }
            else if (gu.global_unit.clan == script_windows.global_unit_1.global_unit.clan)
            {
                script_windows.help_index = 2;
                script_windows.ActivateWindow(true, 9, 0, true);
            }

            // apply_index 1 is set whichever case matched, so the next apply is routed to the oath
            // block below.
            script_windows.apply_index = 1;

            script_windows.back_level = 8;
        }

        else if (button_market.down_pressed)
        {
            button_market.down_pressed = false;

            script_windows.ActivateWindow(true, 16, 0, true);
        }

        else if (button_wait.down_pressed)
        {
            button_wait.down_pressed = false;

            // Wait hides global_unit_0 through its sc_global_move.Hide, passing global_unit_1's
            // transform, then closes the window.
            script_windows.global_unit_0.GetComponent<sc_global_move>().Hide(true, script_windows.global_unit_1.transform);

            script_windows.ActivateWindow(false, 0, 0, true);
        }

        // This block sits outside the button chain, so it can run in the same frame as a press. It
        // always resets apply and apply_index afterwards, even when apply_index isn't 1.
        if (script_windows.apply)
        {
            if (script_windows.apply_index == 1)
            {
                sc_global_unit gu = script_player.player.GetComponent<sc_global_unit>();

                // A clanless player joins the town's clan with king cleared to 0. A player already
                // in that clan gets king 1 and NewClan(0), then AddDeclareWar is called with the
                // town's clan and the player's clan as read after NewClan. A player in some other
                // clan matches neither branch, so only the reset below happens.
                if (gu.global_unit.clan == 0 && gu.global_unit.clan != script_windows.global_unit_1.global_unit.clan)
                {
                    gu.global_unit.king = 0;
                    gu.NewClan(script_windows.global_unit_1.global_unit.clan);
                }
                else if (gu.global_unit.clan == script_windows.global_unit_1.global_unit.clan)
                {
                    gu.global_unit.king = 1;
                    gu.NewClan(0);

                    script_game.AddDeclareWar(script_windows.global_unit_1.global_unit.clan, gu.global_unit.clan);
                }
            }

            script_windows.apply = false;
            script_windows.apply_index = 0;
        }
    }
}
