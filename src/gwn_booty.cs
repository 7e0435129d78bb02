/*
 * Shows the spoils after a fight. Activate credits the booty money and shows the booty item list
 * in the inventory grid. Take and take-all move items into script_info's inventory, limited by
 * max_inventory, and show help text 2 when it is full. Back closes the window and either opens
 * window 24, when add_level is set, or saves.
 */
using UnityEngine;
using System;

public class gwn_booty : MonoBehaviour {
    [SerializeField]
    gui_button2 but_back, but_take, but_take_all;
    [SerializeField]
    gui_label lab_money;
    [SerializeField]
    gui_inventory inventory;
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

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        but_back.text = language.menu_button.language[language.language].text[2];
        but_take.text = language.gwn_other.language[language.language].text[12];
        but_take_all.text = language.gwn_other.language[language.language].text[14];
	    if (but_back.down_pressed)
        {
            // Turns the booty object off before closing, then either opens the level-up path or
            // does the delayed save.
            script_game.script_fight.booty.active = false;
            script_windows.ActivateWindow(false, 0);
            if (script_info.add_level)
            {
                script_windows.ActivateWindow(true, 24);
            }
            else
            {
                script_game.VisualSave();
                script_info.Invoke("Save", 0.1f);
            }
        }
        if (but_take_all.down_pressed)
        {
            // Stops at the first item that would go over max_inventory and shows help text 2.
            // Items taken leave booty.objects.
            while (script_game.script_fight.booty.objects.Count > 0)
            {
                if (script_info.inventory.Count < script_info.max_inventory)
                {
                    script_info.AddInventory(script_game.script_fight.booty.objects[0]);
                    script_game.script_fight.booty.objects.RemoveAt(0);
                }
                else
                {
                    script_windows.Help(2);
                    break;
                }
            }
            inventory.Reset();
        }
        // Take works only while booty remains; with a full inventory it shows help text 2 and
        // moves nothing.
        if (but_take.down_pressed && script_game.script_fight.booty.objects.Count > 0)
        {
            if (script_info.inventory.Count < script_info.max_inventory)
            {
                // The selection is refreshed first, the item at select_index is removed, and then
                // that same position is reselected, which is clamped to the new last item or to 0
                // once the list is empty.
                inventory.SelectObject();
                script_info.AddInventory(script_windows.object_index);
                script_game.script_fight.booty.objects.RemoveAt(script_windows.select_index);
                script_windows.SelectObject(0, inventory.objects, script_windows.select_index);
            }
            else
            {
                script_windows.Help(2);
            }
        }
	}
    /// <summary>
    /// The booty money is added every time Activate runs.
    /// </summary>
    public void Activate()
    {
        script_info.AddMoney(script_game.script_fight.booty.money);
        lab_money.text = "+" + script_game.script_fight.booty.money;
        inventory.Reset();
        // The grid is given the booty list itself, so items removed from booty.objects also leave
        // the grid.
        inventory.objects = script_game.script_fight.booty.objects;
        // Rows are the item count divided by the column count, plus one; for example, 6 items in 3
        // columns give 6/3+1 = 3 rows.
        inventory.scale.y = inventory.objects.Count / inventory.scale.x + 1;
        script_windows.SelectObject(0, inventory.objects, 0);
    }
}
