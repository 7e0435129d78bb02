/*
 * Auto-resolves a battle between the two sides stored in global_windows. Activate resets the
 * lists, binds both sides and clears the running loss tally. Each press of the fight button
 * declares war once per opening and runs one GlobalFight round. The returned losses are added to
 * the tally, grouped by clan and unit type, and then EndFight runs and every fight object of both
 * sides is ended. OpenWindow then decides whether either side is wiped out.
 */
using UnityEngine;
using System;

public class gwn_auto_fight : MonoBehaviour {
    [SerializeField]
    gui_button2 button_back,button_fight;
    [SerializeField]
    gui_label lab_loss_0,lab_loss_1;
    [SerializeField]
    gui_units_info list_info_0,list_info_1;
    [SerializeField]
    gui_list list_0,list_1;
    [SerializeField]
    global_windows script_windows;
    [SerializeField]
    sc_global_game script_game;
    [SerializeField]
    sc_global_player script_player;
    [SerializeField]
    sc_info script_info;
    [SerializeField]
    sc_language language;

    /// <summary>
    /// Reset by Activate, so war is declared at most once each time the window opens.
    /// </summary>
    bool declare_war = false;
    /// <summary>
    /// Losses summed over every fight round since Activate cleared it; the loss lists show this
    /// total, not just the last round.
    /// </summary>
    public ClassAutoFightUnit loss_unit;
    // Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        button_back.text = language.menu_button.language[language.language].text[2];
        button_fight.text = language.gwn_other.language[language.language].text[7];
        if (button_back.down_pressed)
        {
            // Leaving ends the fight with its last flag set to true, goes back in history, and
            // opens window 24 when script_info.add_level is set.
            script_game.EndFight(script_windows.unit_0, script_windows.unit_1,script_windows.unit_all_0, script_windows.unit_all_1,null,true);
            script_windows.Back();
            if (script_info.add_level)
            {
                script_windows.ActivateWindow(true, 24);
            }
        }
        if (button_fight.down_pressed)
        {
            if (!declare_war)
            {
                // Uses the first unit of side 0 as the declarer, so side 0 must not be empty here.
                script_game.DeclareWar(script_windows.unit_0[0], script_windows.unit_1);
                declare_war = true;
            }
            // Losses are tallied before EndFight runs; fight objects are then ended before
            // OpenWindow checks which side is left.
            CalculateLoss(script_game.GlobalFight(script_windows.unit_0, script_windows.unit_1));
            script_game.EndFight(script_windows.unit_0, script_windows.unit_1, script_windows.unit_all_0, script_windows.unit_all_1,null, false);
            ResetFights();
            OpenWindow();
        }
	}
    public void Activate()
    {
        declare_war = false;
        list_info_0.Reset();
        list_info_1.Reset();
        list_0.Reset();
        list_1.Reset();
        list_info_0.global_unit = script_windows.unit_0;
        list_info_1.global_unit = script_windows.unit_1;
        loss_unit.unit_0.Clear();
        loss_unit.unit_1.Clear();
        lab_loss_0.text = language.gwn_other.language[language.language].text[9];
        lab_loss_1.text = language.gwn_other.language[language.language].text[10];
    }
    /// <summary>
    /// Merges each lost unit into loss_unit by clan and type. For example, losses of clan 1 type 2
    /// twice and clan 3 type 0 once, added to an empty tally, give "1/2 count 2" and "3/0 count 1".
    /// The lists are then rebuilt as "name(count)" and each side's total is shown in its label.
    /// </summary>
    void CalculateLoss(ClassAutoFightUnit _unit)
    {
        // Counts inner-loop steps over both sides together; past 100000 it logs and returns before
        // the labels are rebuilt.
        int safety = 0;
        list_0.Reset();
        list_1.Reset();
        if (_unit.unit_0.Count > 0)
        {
            for (int a = 0; a < _unit.unit_0.Count; a++)
            {
                ClassGlobalTypeUnit unit = _unit.unit_0[a];
                bool founding = false;
                for (int b = 0; b < loss_unit.unit_0.Count; b++)
                {
                    safety++;
                    if (safety > 100000)
                    {
                        Debug.Log("Error0");
                        return;
                    }
                    ClassGlobalTypeUnit unit_m = loss_unit.unit_0[b];
                    if (unit.clan == unit_m.clan && unit.type == unit_m.type)
                    {
                        unit_m.count++;
                        founding = true;
                        break;
                    }
                }
                if (!founding)
                {
                    ClassGlobalTypeUnit new_unit = new ClassGlobalTypeUnit();
                    new_unit.clan = unit.clan;
                    new_unit.type = unit.type;
                    new_unit.count = 1;
                    loss_unit.unit_0.Add(new_unit);
                }
            }
        }
        if (_unit.unit_1.Count > 0)
        {
            for (int a = 0; a < _unit.unit_1.Count; a++)
            {
                ClassGlobalTypeUnit unit = _unit.unit_1[a];
                bool founding = false;
                for (int b = 0; b < loss_unit.unit_1.Count; b++)
                {
                    safety++;
                    if (safety > 100000)
                    {
                        Debug.Log("Error1");
                        return;
                    }
                    ClassGlobalTypeUnit unit_m = loss_unit.unit_1[b];
                    if (unit.clan == unit_m.clan && unit.type == unit_m.type)
                    {
                        unit_m.count++;
                        founding = true;
                        b = 1000;
                    }
                }
                if (!founding)
                {
                    ClassGlobalTypeUnit new_unit = new ClassGlobalTypeUnit();
                    new_unit.clan = unit.clan;
                    new_unit.type = unit.type;
                    new_unit.count = 1;
                    loss_unit.unit_1.Add(new_unit);
                }
            }
        }
        // For example, tally counts of 2 and 1 add to a total of 3, shown as the loss label text
        // followed by " (3)".
        int colvo_0 = 0;
        for (int a = 0; a < loss_unit.unit_0.Count; a++)
        {
            ClassGlobalTypeUnit unit = loss_unit.unit_0[a];
            string gh = script_info.clan[unit.clan].units[unit.type].name + "(" + unit.count + ")";
            list_0.names.Add(gh);
            colvo_0 += unit.count;
        }
        lab_loss_0.text = language.gwn_other.language[language.language].text[9] + " (" + colvo_0 + ")";
        int colvo_1 = 0;
        for (int a = 0; a < loss_unit.unit_1.Count; a++)
        {
            ClassGlobalTypeUnit unit = loss_unit.unit_1[a];
            string gh = script_info.clan[unit.clan].units[unit.type].name + "(" + unit.count + ")";
            list_1.names.Add(gh);
            colvo_1 += unit.count;
        }
        lab_loss_1.text = language.gwn_other.language[language.language].text[10] + " (" + colvo_1 + ")";
    }
    /// <summary>
    /// Ends the fight object of every unit on both sides that has one; units without a fight are
    /// skipped.
    /// </summary>
    void ResetFights()
    {
        for (int a = 0; a < script_windows.unit_all_0.Count; a++)
        {
            sc_global_unit unit = script_windows.unit_all_0[a];
            if (unit.fight)
            {
                unit.fight.GetComponent<sc_global_fight>().End();
            }
        }
        for (int a = 0; a < script_windows.unit_all_1.Count; a++)
        {
            sc_global_unit unit = script_windows.unit_all_1[a];
            if (unit.fight)
            {
                unit.fight.GetComponent<sc_global_fight>().End();
            }
        }
    }
    /// <summary>
    /// Side 1 is checked first, so if both sides are empty, side 1's outcome is the one used. If
    /// both sides still have units, nothing opens and another round can be fought.
    /// </summary>
    void OpenWindow()
    {
        if (script_windows.unit_1.Count <= 0)
        {
            // A defeated unit of type 0 shows help text 4 and then returns to window 14; a town of
            // type 1 goes to TownLoss instead.
            if (script_windows.global_unit_1.global_unit.type == 0)
            {
                script_windows.back_level = 14;
                script_windows.help_index = 4;
                script_windows.ActivateWindow(true, 12);
            }
            else if (script_windows.global_unit_1.global_unit.type == 1)
            {
                script_game.TownLoss(script_windows.global_unit_1);
            }
        }
        else if (script_windows.unit_0.Count <= 0)
        {
            // When side 0 is wiped out, help text 5 is shown with no window to return to.
            script_windows.back_level = -1;
            script_windows.help_index = 5;
            script_windows.ActivateWindow(true, 12);
        }
    }
}
