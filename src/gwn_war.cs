/*
 * Shows a war notice. The localized message is picked by script_windows.war_index, and the names
 * of clan_0 and clan_1 are each drawn in their clan's colour; everything is refreshed every frame.
 */
using UnityEngine;

public class gwn_war : MonoBehaviour {

	[SerializeField]
	gui_button2 button_back;
	[SerializeField]
	gui_label lab_0;
	[SerializeField]
	gui_label lab_fra_0;
	[SerializeField]
	gui_label lab_fra_1;
	[SerializeField]
	global_windows script_windows;
	[SerializeField]
	sc_language language;
	[SerializeField]
	sc_info script_info;

	void Start (){
		
	}
	void Update () {
		button_back.text = language.menu_button.language[language.language].text[2];
		lab_0.text = language.gwn_war.language[language.language].text[script_windows.war_index];

		if(button_back.down_pressed){
			button_back.down_pressed = false;
			script_windows.ActivateWindow(false, 0, 0, true);
		}
		// Colours and names are reassigned every frame, so a change to clan_0 or clan_1 shows on
		// the next frame.
		lab_fra_0.gui_style.normal.textColor = script_info.clan[script_windows.clan_0].color;
		lab_fra_1.gui_style.normal.textColor = script_info.clan[script_windows.clan_1].color;
		lab_fra_0.text = script_info.clan[script_windows.clan_0].name;
		lab_fra_1.text = script_info.clan[script_windows.clan_1].name;
	}
}
