/*
 * Drives the unit window for one map army: each frame it refreshes the localized captions and stat
 * bars for the stack at script_windows.list_index_0, then reacts to selection flags and button
 * presses. Activate binds global_unit from script_windows.global_unit, so it has to run before
 * Update, which reads global_unit every frame. Recruiting and upgrading both charge template level
 * times unit_price and hand one soldier to the player's sc_global_unit. They then decrement the
 * stack, remove it at zero, recount and clamp the selection. The select_list_0 and select_list_1
 * flags are one-shot: this window clears each one after acting on it.
 */
using UnityEngine;

public class gwn_units : MonoBehaviour {

	[SerializeField]
	Transform upgrade;

	[SerializeField]
	gui_button2 button_back;
	[SerializeField]
	gui_button2 button_recruit;
	[SerializeField]
	gui_button2 button_upgrade;
	[SerializeField]
	gui_button2 button_back_upgrade;
	[SerializeField]
	gui_units list;
	[SerializeField]
	gui_list list_upgrade;
	
	[SerializeField]
	gui_text label_level;
	[SerializeField]
	gui_label label_money;
	[SerializeField]
	gui_label label_price;
	[SerializeField]
	gui_label label_count;
	[SerializeField]
	gui_text lab_price;
	[SerializeField]
	gui_text[] label;
	[SerializeField]
	gui_bar[] bar;

	[SerializeField]
	global_windows script_windows;
	[SerializeField]
	sc_info script_info;
	[SerializeField]
	sc_global_game script_game;
	[SerializeField]
	sc_language language;
	[SerializeField]
	sc_body_screen body_screen;
	[SerializeField]
	sc_global_player script_player;

	[HideInInspector]
	public ClassGlobalMapUnit global_unit;
	/// <summary>
	/// Clan template for the selected stack, found by its clan and type; Update resolves it again
	/// every frame, and the stat bars and body model use it.
	/// </summary>
	ClassGlobalUnit unit;

	/// <summary>
	/// Set by CalculateArmor when a stack is picked; bar[3] shows armor/5 against a maximum of 500,
	/// so armor 250 reads "50/100".
	/// </summary>
	public int armor;
	int defence;

	void Start (){

	}
	void Update () {
		// Only runs when the army has stacks, because every lookup below indexes unit with
		// list_index_0.
		if(global_unit.unit.Count > 0){
			unit = script_info.clan[global_unit.unit[script_windows.list_index_0].clan].units[global_unit.unit[script_windows.list_index_0].type];
            label_count.text = language.gwn_other.language[language.language].text[13] + "(" + global_unit.unit_count + ")";
			label_money.text = script_info.money.ToString();
			// Price is template level times unit_price; for example, level 3 with unit_price 100
			// shows 300. Recruiting charges by the same formula.
			label_price.text = (script_info.clan[global_unit.unit[script_windows.list_index_0].clan].units[global_unit.unit[script_windows.list_index_0].type].level * script_windows.unit_price).ToString();
			label_level.text = unit.level + "-"+ language.window_level.language[language.language].text[0];
			lab_price.text = language.other.language[language.language].text[4];
			
			button_back.text = language.menu_button.language[language.language].text[2];
			button_back_upgrade.text = language.menu_button.language[language.language].text[2];
            button_recruit.text = language.gwn_other.language[language.language].text[1];
            button_upgrade.text = language.gwn_other.language[language.language].text[2];

			label[0].text = language.window_level.language[language.language].text[2];
			label[1].text = language.window_level.language[language.language].text[3];
			label[2].text = language.window_level.language[language.language].text[4];
			label[3].text = language.window_level.language[language.language].text[5];
			// Health sits on a 0–1000 scale and is shown in tenths, so 640 health reads "64/100";
			// count_0 below is set to 1000 to match.
			bar[0].text = ((int)unit.health/10).ToString() + "/" + 100;
			bar[1].text = unit.power + "/" + 100;
			bar[2].text = unit.accuracy + "/" + 100;
			bar[3].text = ((int)armor/5).ToString() + "/" + 100;
			// count_1 holds the current value and count_0 the bar maximum; each maximum (1000,
			// 100, 100, 500) matches the divisor used in that bar's caption.
			bar[0].count_1 = unit.health;
			bar[0].count_0 = 1000;
			bar[1].count_1 = unit.power;
			bar[1].count_0 = 100;
			bar[2].count_1 = unit.accuracy;
			bar[2].count_0 = 100;
			bar[3].count_1 = armor;
			bar[3].count_0 = 500;
		}
		// Raised when a new stack is picked. Armor and the model are rebuilt once, and then the
		// flag is cleared so the rebuild does not repeat every frame; unit was already refreshed
		// above in this frame.
		if(script_windows.select_list_0){
			ClassGlobalTypeUnit _unit = global_unit.unit[script_windows.list_index_0];

			armor = script_info.CalculateArmor(unit, false);
			defence = script_info.CalculateArmor(unit, true);
			body_screen.CreateUnit(unit, true, true, true, false);
			script_windows.select_list_0 = false;
			body_screen.gui.active = true;
			// A new pick closes any open upgrade panel and shows the body screen GUI again.
			if(upgrade){
				upgrade.gameObject.active = false;
			}

			// Upgrading needs experience strictly above experience_max, a stack other than the
			// first entry, and at least one successor type in next_solder.
			if(_unit.experience > _unit.experience_max && script_windows.list_index_0 > 0 &&
				script_info.clan[_unit.clan].units[_unit.type].next_solder.Length > 0){
				button_upgrade.enabled = true;
			}
			else {
				button_upgrade.enabled = false;
			}
		}
		// Raised when a successor is chosen in the upgrade list; list_index_1 indexes next_solder
		// of the selected stack's template, in the order that list was filled.
		if(script_windows.select_list_1){
            script_windows.select_list_1 = false;
			ClassGlobalTypeUnit _unit_0 = global_unit.unit[script_windows.list_index_0];
			ClassGlobalTypeUnit _unit_1 = new ClassGlobalTypeUnit();
			_unit_1.clan = _unit_0.clan;
			_unit_1.type = script_info.clan[_unit_0.clan].units[_unit_0.type].next_solder[script_windows.list_index_1];
			_unit_1.count = 1;
			// Charges by the successor's level, not the current stack's.
			if(script_info.money >= script_info.clan[_unit_1.clan].units[_unit_1.type].level * script_windows.unit_price){
				script_game.AddMoney(-script_info.clan[_unit_1.clan].units[_unit_1.type].level * script_windows.unit_price, true);
				script_player.player.GetComponent<sc_global_unit>().AddSoldersSingle(_unit_1, false);
				// One experience_max is spent per upgrade: experience 130 with max 100 leaves 30,
				// which no longer exceeds the max, so the panel closes below.
				_unit_0.experience -= _unit_0.experience_max;
				if(_unit_0.count > 0){
					_unit_0.count --;
				}
				if(_unit_0.count <= 0 || _unit_0.experience <= _unit_0.experience_max){
					button_upgrade.enabled = false;
					body_screen.gui.active = true;
					if(upgrade){
						upgrade.gameObject.active = false;
					}
				}
				if(_unit_0.count <= 0){
					// The stack is removed before the recount, and the selection is then clamped
					// so it still points at a valid entry; the model and armor follow the new pick.
					global_unit.unit.RemoveAt(script_windows.list_index_0);
					script_windows.select_list_0 = true;
				}
				// Recount after any removal. The clamp below can set the index to -1 once the army
				// is empty.
				global_unit.ColculateSolders();
				if(script_windows.list_index_0 >= global_unit.unit.Count){
					script_windows.list_index_0 = global_unit.unit.Count - 1;
				}
				list.select_num = script_windows.list_index_0;
			}
			else {
				// Help(0) is the response when the player cannot pay the price.
				script_windows.Help(0);
			}
            // Writes an "ALL(n)" sum; while stacks remain, the next frame's caption from
            // unit_count replaces it.
            ColculateSolders();
		}
		if(button_back.down_pressed){
			list.Reset();
			body_screen.gameObject.SetActive(false);
			script_windows.ActivateWindow(false, 0, 0, true);
			// A back_level of 0 or more names a window to return to; it is reset to -1 so the
			// return happens only once.
			if(script_windows.back_level >= 0){
				script_windows.ActivateWindow(true, script_windows.back_level, 0, true);
				script_windows.back_level = -1;
			}
		}
		if(button_recruit.down_pressed){
			button_recruit.down_pressed = false;
			// Recruiting charges by the selected stack's own level and gives the player one
			// soldier of that stack.
			if(global_unit.unit.Count > 0 && script_info.money >= script_info.clan[global_unit.unit[script_windows.list_index_0].clan].units[global_unit.unit[script_windows.list_index_0].type].level * script_windows.unit_price){
				script_game.AddMoney(-script_info.clan[global_unit.unit[script_windows.list_index_0].clan].units[global_unit.unit[script_windows.list_index_0].type].level * script_windows.unit_price, true);
				script_player.player.GetComponent<sc_global_unit>().AddSoldersSingle(global_unit.unit[script_windows.list_index_0], false);
				if(global_unit.unit[script_windows.list_index_0].count > 0){
					global_unit.unit[script_windows.list_index_0].count --;
				}
				if(global_unit.unit[script_windows.list_index_0].count <= 0){
					global_unit.unit.RemoveAt(script_windows.list_index_0);
				}
				global_unit.ColculateSolders();
				// The selection is reapplied at the old index before the clamp, and
				// list.select_num then follows the clamped value.
				script_windows.SelectList(script_windows.list_index_0, 0);
				if(script_windows.list_index_0 >= global_unit.unit.Count){
					script_windows.list_index_0 = global_unit.unit.Count - 1;
				}
				list.select_num = script_windows.list_index_0;
				// When the last stack has been recruited, the window closes and the game saves;
				// Save is invoked by name after 0.1 seconds.
				if(global_unit.unit.Count <= 0){
					global_unit.unit.Clear();
					list.Reset();
					body_screen.gameObject.SetActive(false);
					script_windows.ActivateWindow(false, 0, 0, true);

                    script_game.VisualSave();
                    script_info.Invoke("Save", 0.1f);
				}
			}
			else {
				script_windows.Help(0);
			}
			ColculateSolders();
		}
		if(button_upgrade.down_pressed){
			button_upgrade.down_pressed = false;

			list_upgrade.Reset();

			ClassGlobalTypeUnit _unit = global_unit.unit[script_windows.list_index_0];
			// Successor names are added in next_solder order, so a row in list_upgrade maps
			// straight to list_index_1.
			for(int i = 0; i < script_info.clan[_unit.clan].units[_unit.type].next_solder.Length; i ++){
				string _name = script_info.clan[_unit.clan].units[script_info.clan[_unit.clan].units[_unit.type].next_solder[i]].name;
				list_upgrade.names.Add(_name);
			}
			
			body_screen.gui.active = false;
			upgrade.gameObject.active = true;
		}
		if(button_back_upgrade.down_pressed){
			button_back_upgrade.down_pressed = false;

			body_screen.gui.active = true;
			upgrade.gameObject.active = false;
		}
	}
    /// <summary>
    /// Adds up count over all stacks. This sum does not use unit_count, which the per-frame caption
    /// shows instead.
    /// </summary>
    void ColculateSolders()
    {
        int count = 0;
        for (int j = 0; j < global_unit.unit.Count; j++)
        {
            count += global_unit.unit[j].count;
        }
        label_count.text = "ALL(" + count.ToString() + ")";
    }
	public void Activate(){
		// Recruiting is allowed only when script_windows.units_recruit was raised before opening;
		// the flag is consumed here.
		button_recruit.enabled = false;
		if(script_windows.units_recruit){
			button_recruit.enabled = true;
			script_windows.units_recruit = false;
		}

		ClassGlobalMapUnit _global_unit = script_windows.global_unit;
		global_unit = _global_unit;
		// The first stack's model is shown. With an empty army the body screen is left as it was.
		if(_global_unit.unit.Count > 0){
			unit = script_info.clan[_global_unit.unit[0].clan].units[_global_unit.unit[0].type];

			body_screen.gameObject.SetActive(true);
			
			body_screen.CreateUnit(unit, true, true, true, false);
		}
		ColculateSolders();
		script_windows.SelectList(0, 0);
		list.Reset();
		list.global_unit = script_windows.global_unit;
	}
}
