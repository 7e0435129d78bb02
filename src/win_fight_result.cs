using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Battle result window (scene window 26): victory or defeat, the losses of both sides and the
/// soldiers left in both armies. Back saves the outcome and returns to the map; Fight clears the
/// field and starts another battle with what is left.
/// </summary>
public class win_fight_result : MonoBehaviour {
	[SerializeField] private gui_button2 but_back, but_fight;
	[SerializeField] private gui_label lab_result, lab_loss_0, lab_loss_1;
	[SerializeField] private sc_fight script_fight;
	[SerializeField] private windows script_windows;
	[SerializeField] private sc_language language;
	
	void Update () {
		but_back.text = language.menu_button.language[language.language].text[2];
		but_fight.text = language.gwn_other.language[language.language].text[7];
		// The map's help texts for a beaten enemy army (4) and a beaten own army (5).
		if(script_fight.winner){
			lab_result.text = language.gwn_help.language[language.language].text[4];
		}else{
			lab_result.text = language.gwn_help.language[language.language].text[5];
		}
		lab_loss_0.text = language.gwn_other.language[language.language].text[9] + " (" + script_fight.unit_loss.unit_0.Count + ") " +
			language.gwn_other.language[language.language].text[13] + "(" + Solders(script_windows.global_unit_0) + ")";
		lab_loss_1.text = language.gwn_other.language[language.language].text[10] + " (" + script_fight.unit_loss.unit_1.Count + ") " +
			language.gwn_other.language[language.language].text[13] + "(" + Solders(script_windows.global_unit_1) + ")";
		
		if(but_back.down_pressed){
			// A test battle has no FightInfo and nothing to save.
			if(GameObject.Find("FightInfo")){
				script_fight.SaveUnits();
			}
			Time.timeScale = 1;
			PlayerPrefs.SetInt("LoadLevel", 0);
			Application.LoadLevel("Loading");
		}
		if(but_fight.down_pressed){
			script_windows.ActivateWindow(false, 26, 0, false, true);
			script_fight.Restart();
			script_fight.AddUnits();
		}
	}
	
	int Solders(List<ClassGlobalMapUnit> _units){
		int count = 0;
		for(int i = 0; i < _units.Count; i++){
			count += _units[i].unit_count;
		}
		return count;
	}
}
