/*
 * Confirmation dialog for declaring war on, or making peace with, script_windows.clan_1 on behalf
 * of clan 0. Activate works out a peace price; Update shows the question and the price. On OK it
 * closes the window and then applies war or peace, charging the price first when it is non-zero.
 */
using UnityEngine;

public class gwn_wp_aply : MonoBehaviour {

	[SerializeField]
	gui_button2 button_back;
	[SerializeField]
	gui_button2 button_ok;
	[SerializeField]
	gui_label label;
	[SerializeField]
	gui_label lab_money;
	[SerializeField]
	global_windows script_windows;
	[SerializeField]
	sc_global_game script_game;
	[SerializeField]
	sc_info script_info;
	[SerializeField]
	sc_language language;

	/// <summary>
	/// Set by gwn_war_peace before this window opens.
	/// </summary>
	public bool war;
	/// <summary>
	/// Peace price; 0 means peace costs nothing.
	/// </summary>
	public int money;

	void Start (){

	}
	void Update () {
		button_back.text = language.menu_button.language[language.language].text[2];
		button_ok.text = language.menu_button.language[language.language].text[0];
		lab_money.text = money.ToString();

		if(war){
			label.text = language.gwn_king.language[language.language].text[1] + "?";
		}
		else{
            if (money != 0)
            {
                label.text = language.gwn_other.language[language.language].text[25] + " " + language.gwn_king.language[language.language].text[2] + "?";
            }
            else
            {
                label.text = language.gwn_king.language[language.language].text[2] + "?";
            }
		}

		if(button_back && button_back.down_pressed){
			button_back.down_pressed = false;
			script_windows.Back();
		}
		if(button_ok.down_pressed){
			button_ok.down_pressed = false;
			// The window closes before the outcome, so a failed payment still closes it and shows
			// Help(0).
			script_windows.ActivateWindow(false, 0, 0, true);

			if(war){
				script_game.DeclareWarSingle(0, script_windows.clan_1);
			}
			else{
                if (money != 0)
                {
                    // Without enough money, peace is not made.
                    if (script_info.money >= money)
                    {
                        script_game.AddMoney(-money, true);
                        script_game.MakesPeaceSingle(0, script_windows.clan_1);
                    }
                    else
                    {
                        script_windows.Help(0);
                    }
                }
                else
                {
                    script_game.MakesPeaceSingle(0, script_windows.clan_1);
                }
			}
		}
	}
	public void Activate(){
        money = 0;
        lab_money.active = false;
        // A price is charged only for peace with a clan that owns more than 5 buildings.
        if(!war && script_info.clan[script_windows.clan_1].building.Count > 5){
            // A third of the treasury, held between 10000 and 100000 after integer division: 30000
            // gives 10000, 90000 gives 30000, and 600000 gives 100000.
            money = Mathf.Clamp(script_info.money / 3, 10000, 100000);
            lab_money.active = true;
        }
	}
}
