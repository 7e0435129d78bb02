/*
 * Window for ordering the AI army of clan 0. It has two modes: in attack mode it lists enemy clans
 * that own buildings, and in the other mode it lists clan 0's own castles. Labels and the choice
 * list are refreshed every frame. Each order button closes all windows, then sets lords_count from
 * the slider and calls Attack, or calls AttackFalse.
 */
using UnityEngine;
public class gwn_army : MonoBehaviour {
    [SerializeField]
    gui_button2 button_back,button_here,button_attack;
    [SerializeField]
    gui_button_active button_ac, button_dc;
    [SerializeField]
    private gui_button2 button_attack_castle;
    [SerializeField]
    private gui_slider slider_count;
    [SerializeField]
    private gui_box label_count;
    [SerializeField]
    private gui_label lab_info;
    [SerializeField]
    gui_clan_towns list;
    [SerializeField]
    global_windows script_windows;
    [SerializeField]
    sc_info script_info;
    [SerializeField]
    sc_global_game script_game;
    [SerializeField]
    sc_language language;

    /// <summary>
    /// The mode persists between openings, and Activate fills the list to match it.
    /// </summary>
    bool attack = true;
    
    // Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        button_back.text = language.menu_button.language[language.language].text[2];
        button_here.text = language.gwn_army.language[language.language].text[1];
        button_attack.text = language.gwn_army.language[language.language].text[0];
        button_ac.text = language.gwn_army.language[language.language].text[0];
        button_dc.text = language.gwn_other.language[language.language].text[24];
        label_count.text = language.gwn_army.language[language.language].text[4];
        lab_info.text = language.gwn_army.language[language.language].text[5];
        if (attack)
        {
            button_attack_castle.text = language.gwn_army.language[language.language].text[2];
            list.text = language.gwn_army.language[language.language].text[3];
            // The mode changes only when the other mode's button is pressed, and the list is
            // rebuilt at once for the new mode.
            if (button_dc.down_pressed)
            {
                attack = false;
                AddCastles();
            }
        }
        else
        {
            button_attack_castle.text = language.gwn_army.language[language.language].text[6];
            list.text = language.gwn_army.language[language.language].text[7];
            if (button_ac.down_pressed)
            {
                attack = true;
                AddEnemy();
            }
        }
        // Keeps the two mode buttons shown as a pair in which exactly one is pressed.
        button_ac.pressed = attack;
        button_dc.pressed = !attack;
        if (button_back.down_pressed)
        {
            script_windows.Back();
        }
        // Sends the army to the position of script_game.unit[0] with no target unit, after taking
        // the lords count from the slider.
        if (button_here.down_pressed)
        {
            button_here.down_pressed = false;
            script_windows.ActivateWindow(false,0);
            script_info.clan_ai[0].lords_count = slider_count.value;
            script_info.clan_ai[0].Attack(script_game.unit[0].position, false, null);
        }
        if (button_attack.down_pressed)
        {
            button_attack.down_pressed = false;
            script_windows.ActivateWindow(false, 0);
            script_info.clan_ai[0].AttackFalse();
        }
        if (button_attack_castle.down_pressed)
        {
            button_attack_castle.down_pressed = false;
            script_windows.ActivateWindow(false, 0);
            // With an empty list, no order is given. The selected entry's building number indexes
            // script_game.unit, and the second argument is true in castle mode.
            if (list.clan.Count > 0)
            {
                sc_global_unit target = script_game.unit[list.clan[list.select_num].building[list.select_num2]].GetComponent<sc_global_unit>();
                if (target)
                {
                    script_info.clan_ai[0].lords_count = slider_count.value;
                    script_info.clan_ai[0].Attack(Vector3.zero, !attack, target);
                }
            }
        }
	}
    public void Activate()
    {
        if (attack)
        {
            AddEnemy();
        }
        else
        {
            AddCastles();
        }
    }
    void AddEnemy()
    {
        list.Reset();
        // Scans clan 0's respect table, leaving out its last entry, and lists each clan a whose
        // respect value is -1 and that owns at least one building.
        for (int a = 0; a < script_info.clan[0].respect.Length-1; a++)
        {
            if (script_info.clan[0].respect[a] == -1 && script_info.clan[a].building.Count>0)
            {
                list.clan.Add(script_info.clan[a]);
            }
        }
        // Resets selector 0 to the first list entry after each rebuild.
        script_windows.SelectList(0, 0);
    }
    void AddCastles()
    {
        list.Reset();
        // Castle mode lists only clan 0 itself.
        list.clan.Add(script_info.clan[0]);
        script_windows.SelectList(0, 0);
    }
}
