/*
 * Lists clans for a war or peace choice, using clan 0's respect toward each clan in all_clans.
 * With war set, Activate lists clans at respect 0; otherwise it lists clans at respect -1. The
 * clan list runs parallel to the list rows, so list_index_0 maps to a clan index. Go stores that
 * clan as clan_1 and opens confirmation window 32.
 */
using UnityEngine;
using System.Collections.Generic;

public class gwn_war_peace : MonoBehaviour {
	
	[SerializeField]
	gui_button2 button_back;
	[SerializeField]
	gui_button2 button_go;
	[SerializeField]
	gui_list list;
	[SerializeField]
	global_windows script_windows;
	[SerializeField]
	sc_info script_info;
	[SerializeField]
	sc_language language;
	[SerializeField]
	sc_global_player script_player;

	public bool war;
	
	/// <summary>
	/// Clan indices in the same order as list.names, so a row number maps to a clan.
	/// </summary>
	List<int> clan = new List<int>();
	
	void Start (){
		
	}
	void Update () {
		button_back.text = language.menu_button.language[language.language].text[2];
		if(war){
			button_go.text = language.gwn_king.language[language.language].text[1];
		}
		else {
			button_go.text = language.gwn_king.language[language.language].text[2];
		}
		
		if(button_back.down_pressed){
			button_back.down_pressed = false;
			script_windows.Back();
		}
		
		if(button_go.down_pressed){
			button_go.down_pressed = false;
			// The selected row is turned into a clan index through the parallel list.
			script_windows.clan_1 = clan[script_windows.list_index_0];
            // The war flag is copied onto window 32's gwn_wp_aply before it opens; that
            // component's Activate and Update both branch on it.
            script_windows.window[32].GetComponent<gwn_wp_aply>().war = war;
			script_windows.ActivateWindow(true, 32, 0, true);
		}
	}
	public void Activate(){
		if(war){
			AddFriendClan();
		}
		else {
			AddEnemyClan();
		}
	}
	void AddEnemyClan(){
		list.Reset();
		clan.Clear();
		
		for(int i = 0; i < script_info.all_clans.Length; i ++){
			// Peace candidates are clans whose respect from clan 0 is exactly -1.
			if(script_info.clan[0].respect[script_info.all_clans[i]] == -1){
				string _name = script_info.clan[script_info.all_clans[i]].name;
                list.names.Add(_name);
				list.colors.Add(script_info.clan[script_info.all_clans[i]].color);
				clan.Add(script_info.all_clans[i]);
			}
		}
		script_windows.SelectList(0,0);
	}
	void AddFriendClan(){
		list.Reset();
		clan.Clear();
		
		for(int i = 0; i < script_info.all_clans.Length; i ++){
			// War candidates are clans whose respect from clan 0 is exactly 0, so clans at other
			// respect values never appear.
			if(script_info.clan[0].respect[script_info.all_clans[i]] == 0){
				string _name = script_info.clan[script_info.all_clans[i]].name;
                list.names.Add(_name);
				list.colors.Add(script_info.clan[script_info.all_clans[i]].color);
				clan.Add(script_info.all_clans[i]);
			}
		}
		script_windows.SelectList(0,0);
	}
}
