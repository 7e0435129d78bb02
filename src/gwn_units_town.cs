/*
 * Exchange window between two armies, script_windows.global_unit_0 and global_unit_1, each with
 * its own list and selection index (list_index_0 and list_index_1). Each frame it clamps both
 * indices, resolves the clan template for both selections, rebuilds the body model when a
 * selection flag is raised, and handles the two give buttons. Activate binds both lists and
 * selects entry 0 in each, so it has to run before Update.
 */
using UnityEngine;

public class gwn_units_town : MonoBehaviour {
	
	[SerializeField]
	gui_button2 button_back;
	[SerializeField]
	gui_button2 button_give_0;
	[SerializeField]
	gui_button2 button_give_1;
	[SerializeField]
	gui_units list_0;
	[SerializeField]
	gui_units list_1;

	[SerializeField]
	gui_label label_count_0;
	[SerializeField]
	gui_label label_count_1;

	[SerializeField]
	global_windows script_windows;
	[SerializeField]
	sc_info script_info;
	[SerializeField]
	sc_language language;
	[SerializeField]
	sc_body_screen body_screen;
	[SerializeField]
	sc_global_player script_player;

	/// <summary>
	/// Clan templates for the selected entry of army 0 and army 1.
	/// </summary>
	ClassGlobalUnit unit_0;
	ClassGlobalUnit unit_1;
	
	void Start (){

	}
	void Update () {
		button_back.text = language.menu_button.language[language.language].text[2];
		button_give_0.text = language.gwn_other.language[language.language].text[11];
		button_give_1.text = language.gwn_other.language[language.language].text[12];
        label_count_0.text = language.gwn_other.language[language.language].text[13] + "(" + script_windows.global_unit_0.global_unit.unit_count + ")";
        label_count_1.text = language.gwn_other.language[language.language].text[13] + "(" + script_windows.global_unit_1.global_unit.unit_count + ")";

		// Removals can shrink either army, so each index is pulled back to its last entry before
		// the lookups below.
		if(script_windows.list_index_0 >= script_windows.global_unit_0.global_unit.unit.Count){
			script_windows.list_index_0 = script_windows.global_unit_0.global_unit.unit.Count - 1;
		}

		if(script_windows.list_index_1 >= script_windows.global_unit_1.global_unit.unit.Count){
			script_windows.list_index_1 = script_windows.global_unit_1.global_unit.unit.Count - 1;
		}

		unit_0 = script_info.clan[script_windows.global_unit_0.global_unit.unit[script_windows.list_index_0].clan].units[script_windows.global_unit_0.global_unit.unit[script_windows.list_index_0].type];
		unit_1 = script_info.clan[script_windows.global_unit_1.global_unit.unit[script_windows.list_index_1].clan].units[script_windows.global_unit_1.global_unit.unit[script_windows.list_index_1].type];
		
		// The model shows whichever army's selection was flagged; both flags are one-shot.
		if(script_windows.select_list_0){
			body_screen.CreateUnit(unit_0, true, true, true, false);
			script_windows.select_list_0 = false;
		}
		if(script_windows.select_list_1){
			body_screen.CreateUnit(unit_1, true, true, true, false);
			script_windows.select_list_1 = false;
		}
		if(button_give_0.down_pressed){
			button_give_0.down_pressed = false;
			// Entry 0 of army 0 can never be given away, because this requires an index above 0.
			if(script_windows.list_index_0 > 0){
				script_windows.global_unit_1.AddSoldersSingle(script_windows.global_unit_0.global_unit.unit[script_windows.list_index_0], false);
				// The entry is first added to army 1 and then removed from army 0 by its index.
				script_windows.global_unit_0.RemoveSolders((int)(script_windows.list_index_0));
				// Both selections are reapplied at their current indices, and the lists'
				// highlighted rows follow.
				script_windows.SelectList(script_windows.list_index_0, 0);
				script_windows.SelectList(script_windows.list_index_1, 1);

				list_0.select_num = script_windows.list_index_0;
				list_1.select_num = script_windows.list_index_1;
			}
		}
		if(button_give_1.down_pressed){
			button_give_1.down_pressed = false;
			// Army 1 must have a non-zero recruit value and must keep something after the move:
			// either several entries, or a single entry with a count above 1. A lone entry of
			// count 1 gets Help(1).
			if(script_windows.global_unit_1.global_unit.recruit != 0 && 
				script_windows.global_unit_1.global_unit.unit.Count > 0 && (
					script_windows.global_unit_1.global_unit.unit.Count == 1 && script_windows.global_unit_1.global_unit.unit[0].count > 1 ||
					script_windows.global_unit_1.global_unit.unit.Count > 1)){
				script_windows.global_unit_0.AddSoldersSingle(script_windows.global_unit_1.global_unit.unit[script_windows.list_index_1], false);
				script_windows.global_unit_1.RemoveSolders(script_windows.list_index_1);
				script_windows.SelectList(script_windows.list_index_0, 0);
				script_windows.SelectList(script_windows.list_index_1, 1);
			}
			else {
				script_windows.Help(1);
			}
		}
		// A back_level of 0 or more names a window to reopen; it is reset to -1 afterwards.
		if(button_back.down_pressed){
			body_screen.gameObject.SetActive(false);
			script_windows.ActivateWindow(false, 0, 0, true);
			if(script_windows.back_level >= 0){
				script_windows.ActivateWindow(true, script_windows.back_level, 0, true);
				script_windows.back_level = -1;
			}
		}
	}
	public void Activate(){
		// The model starts on army 0's first entry.
		ClassGlobalMapUnit _global_unit = script_windows.global_unit_0.global_unit;

		if(_global_unit.unit.Count > 0){
			unit_0 = script_info.clan[_global_unit.unit[0].clan].units[_global_unit.unit[0].type];

			body_screen.gameObject.SetActive(true);
			
			body_screen.CreateUnit(unit_0, true, true, true, false);
		}
		script_windows.SelectList(0, 0);
		script_windows.SelectList(0, 1);
		list_0.Reset();
		list_1.Reset();
		list_0.global_unit = script_windows.global_unit_0.global_unit;
		list_1.global_unit = script_windows.global_unit_1.global_unit;
	}
}
