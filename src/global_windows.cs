/*
 * Runs the global map's window system: each frame it refreshes the main menu button labels from
 * the language tables and handles at most one pressed menu button, by opening a window, saving, or
 * clearing a save flag. ActivateWindow is the single entry point for showing a window. It pauses
 * the game through script_game, swaps map input and the camera, keeps a history of open window
 * numbers, shows only the requested window, and calls Activate on that window's gwn_* component.
 * The gwn_* windows exchange data through the public fields here: the two fight sides, list and
 * object selections, and the help and back-level indices. Back walks the history to reopen the
 * previous window.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class global_windows : MonoBehaviour {
    /// <summary>
    /// Indexed by window number: ActivateWindow shows only the entry at the requested index and
    /// hides every other one.
    /// </summary>
    public Transform[] window;
    public Texture2D[] icons_profit;
    [SerializeField]
    gui_button2[] button;
    [SerializeField]
    gui_button2 button_king;
    [SerializeField]
    Transform input;
    [SerializeField]
    Transform camera_transform;
    [SerializeField]
    Transform help_simple;

    /// <summary>
    /// select_list_0 and select_list_1 are set to true by SelectList along with the matching list
    /// index; apply is set to true by the help window's OK button.
    /// </summary>
    [HideInInspector]
    public bool
        select_list_0,select_list_1,
        apply,
        units_recruit;
    [HideInInspector]
    public int list_index_0, list_index_1;
    /// <summary>
    /// object_index holds the list value picked by SelectObject for selector 0, and select_index
    /// holds its position in that list; the fields ending in 1 are the same pair for selector 1.
    /// </summary>
    [HideInInspector]
    public int
        object_index, select_index;
	[HideInInspector]
	public bool
	    select_object;
	[HideInInspector]
	public int
        object_index1, select_index1;
    [HideInInspector]
    public bool
        select_object1;
    [HideInInspector]
    public int
        apply_index,help_index,
        help_simple_index,
        mail_index,
        clan_0,clan_1,
        war_index;
    [HideInInspector]
    public int unit_price;
    /// <summary>
    /// Window number to reopen when the help or fight-settings window closes; -1 means none, and
    /// those windows put it back to -1 after using it.
    /// </summary>
    [HideInInspector]
    public int back_level = -1;
    public int window_num;
    /// <summary>
    /// Level number that the fight-settings window passes to LoadLevel.
    /// </summary>
    public int level = 3;
    public sc_global_unit
        global_unit_0,
        global_unit_1,
        global_town_loss;
    public ClassGlobalMapUnit global_unit;
    /// <summary>
    /// unit_0 and unit_1 are the two sides of the current fight; the unit_all lists are the wider
    /// sets handed to EndFight and walked when fights are ended.
    /// </summary>
    public List<sc_global_unit> unit_0 = new List<sc_global_unit>();
    public List<sc_global_unit> unit_1 = new List<sc_global_unit>();
    public List<sc_global_unit> unit_all_0 = new List<sc_global_unit>();
    public List<sc_global_unit> unit_all_1 = new List<sc_global_unit>();
    [HideInInspector]
    public List<int> sh_objects = new List<int>();
    /// <summary>
    /// Window numbers in the order they were last opened; ActivateWindow keeps each number at most
    /// once, and opening window 0 empties it.
    /// </summary>
    public List<int> history = new List<int>();
    public ClassMail mail;
    [HideInInspector]
    public int sh_num;
    public sc_language language;
    public sc_info script_info;
    public sc_global_game script_game;
    public sc_global_player script_player;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update ()
    {
        // Button a takes entry a of the global_menu text table, so that table needs at least as
        // many entries as there are buttons.
        for (int a = 0; a < button.Length; a++)
        {
            button[a].text = language.global_menu.language[language.language].text[a];
        }
        // The else-if chain handles only the first pressed button in this order on each frame, and
        // each branch clears its flag so the press acts once.
        if (button[0].down_pressed)
        {
            button[0].down_pressed = false;
            ActivateWindow(true, 0,0);
        }
        else if (button[1].down_pressed)
        {
            button[1].down_pressed = false;
            ActivateWindow(true, 1, 0, false);
        }
        else if (button[2].down_pressed)
        {
            button[2].down_pressed = false;
            // Window 2 is prepared with a price of 5 and the player's own unit data before it
            // opens, with pause time 1 and the camera off.
            unit_price = 5;
            global_unit = script_player.player.GetComponent<sc_global_unit>().global_unit;
            ActivateWindow(true, 2, 1, false);
        }
        else if (button[3].down_pressed)
        {
            button[3].down_pressed = false;
            ActivateWindow(true, 3, 0);
        }
        else if (button[4].down_pressed)
        {
            button[4].down_pressed = false;
            // The visual save runs now and script_info.Save is invoked 0.1 seconds later, so the
            // two steps happen in that order.
            script_game.VisualSave();
            script_info.Invoke("Save", 0.1f);
        }
        else if (button[5].down_pressed)
        {
            button[5].down_pressed = false;
            ActivateWindow(true, 24, 0);
        }
        else if (button[6].down_pressed)
        {
            button[6].down_pressed = false;
            ActivateWindow(true, 15, 1, false);
        }
        else if (button[7].down_pressed || Input.GetKeyUp(KeyCode.R))
        {
            // Reached by button 7 or by releasing the R key; either way the button flag is cleared
            // and the "save" preference is set to 0.
            button[7].down_pressed = false;
            PlayerPrefs.SetInt("save", 0);
        }
        else if (button_king.down_pressed)
        {
            // Window 29 opens only when global unit 0 has king equal to 1 and its clan owns at
            // least one building; otherwise the help window 12 opens with help text 6.
            if (script_info.global_unit[0].king == 1 && script_info.clan[script_info.global_unit[0].clan].building.Count > 0)
            {
                ActivateWindow(true,29);
            }
            else
            {
                help_index = 6;
                ActivateWindow(true, 12);
            }
            button_king.down_pressed = false;
        }
    }
    /// <summary>
    /// Opens window _num when _active is true, or closes it when false; _time goes to
    /// script_game.Pause, and _camera decides whether the camera stays on. Map input is hidden
    /// while a window is active, and the camera is forced back on when closing. For example,
    /// ActivateWindow(true, 2, 1, false) pauses with time 1, hides input and camera, and moves 2 to
    /// the end of history.
    /// </summary>
    public void ActivateWindow(bool _active,int _num,int _time = 0,bool _camera = true)
    {
        window_num = _num;
        script_game.Pause(_active, _time);
        input.gameObject.SetActive(!_active);
        camera_transform.gameObject.SetActive(_camera);
        if (!_active)
        {
            camera_transform.gameObject.SetActive(true);
        }
        script_game.MoneyVisualFalse();
        // Removing before adding moves a reopened window to the end: history [3,2] becomes [2,3]
        // when 3 opens again. Closing with _num 0 also takes the clear branch, so history is
        // emptied.
        history.Remove(_num);
        if (_num == 0)
        {
            history.Clear();
        }
        else
        {
            history.Add(_num);
        }
        // Every window except index _num is switched off, so at most one is visible; an index past
        // the array's end hides them all.
        for (int a = 0; a < window.Length; a++)
        {
            if (a == _num)
            {
                window[a].gameObject.SetActive(_active);
                // Only the first gwn_* component found, in this order, gets Activate; a window
                // with none of them is just shown.
                if (_active)
                {
                    if (window[a].GetComponent<gwn_map>())
                    {
                        window[a].GetComponent<gwn_map>().Activate();
                    }
                    else if (window[a].GetComponent<gwn_units>())
                    {
                        window[a].GetComponent<gwn_units>().Activate();
                    }
                    else if (window[a].GetComponent<gwn_unit_info>())
                    {
                        window[a].GetComponent<gwn_unit_info>().Activate();
                    }
                    else if (window[a].GetComponent<gwn_fight>())
                    {
                        window[a].GetComponent<gwn_fight>().Activate();
                    }
                    else if (window[a].GetComponent<gwn_auto_fight>())
                    {
                        window[a].GetComponent<gwn_auto_fight>().Activate();
                    }
                    else if (window[a].GetComponent<gwn_many_units>())
                    {
                        window[a].GetComponent<gwn_many_units>().Activate();
                    }
                    else if (window[a].GetComponent<gwn_units_town>())
                    {
                        window[a].GetComponent<gwn_units_town>().Activate();
                    }
                    else if (window[a].GetComponent<gwn_booty>())
                    {
                        window[a].GetComponent<gwn_booty>().Activate();
                    }
                    else if (window[a].GetComponent<gwn_inventory>())
                    {
                        window[a].GetComponent<gwn_inventory>().Activate();
                    }
                    else if (window[a].GetComponent<gwn_shop>())
                    {
                        window[a].GetComponent<gwn_shop>().Activate();
                    }
                    else if (window[a].GetComponent<gwn_sale>())
                    {
                        window[a].GetComponent<gwn_sale>().Activate();
                    }
                    else if (window[a].GetComponent<gwn_profit>())
                    {
                        window[a].GetComponent<gwn_profit>().Activate();
                    }
                    else if (window[a].GetComponent<gwn_level>())
                    {
                        window[a].GetComponent<gwn_level>().Activate();
                    }
                    else if (window[a].GetComponent<gwn_player_menu>())
                    {
                        window[a].GetComponent<gwn_player_menu>().Activate();
                    }
                    else if (window[a].GetComponent<gwn_fight_set>())
                    {
                        window[a].GetComponent<gwn_fight_set>().Activate();
                    }
                    else if (window[a].GetComponent<gwn_army>())
                    {
                        window[a].GetComponent<gwn_army>().Activate();
                    }
                    else if (window[a].GetComponent<gwn_war_peace>())
                    {
                        window[a].GetComponent<gwn_war_peace>().Activate();
                    }
                    else if (window[a].GetComponent<gwn_wp_aply>())
                    {
                        window[a].GetComponent<gwn_wp_aply>().Activate();
                    }
                }
            }
            else
            {
                window[a].gameObject.SetActive(false);
            }
        }
    }
    /// <summary>
    /// _index chooses selector 0 or 1; any other value changes nothing.
    /// </summary>
    public void SelectList(int _num, int _index)
    {
        if (_index == 0)
        {
            list_index_0 = _num;
            select_list_0 = true;
        }
        else if (_index == 1)
        {
            list_index_1 = _num;
            select_list_1 = true;
        }
    }
    /// <summary>
    /// An _object past the end is clamped to the last element: with 3 objects and _object 5,
    /// select_index becomes 2 and object_index is _objects[2]. An empty list gives 0 and 0, and the
    /// selected flag is set in both cases.
    /// </summary>
    public void SelectObject(int _index, List<int> _objects, int _object)
    {
        if (_index == 0)
        {
            if (_objects.Count > 0)
            {
                if (_object >= _objects.Count)
                {
                    _object = _objects.Count - 1;
                }
                object_index = _objects[_object];
                select_index = _object;
            }
            else
            {
                object_index = 0;
                select_index = 0;
            }
            select_object = true;
        }
        else if (_index == 1)
        {
            if (_objects.Count > 0)
            {
                if (_object >= _objects.Count)
                {
                    _object = _objects.Count - 1;
                }
                object_index1 = _objects[_object];
                select_index1 = _object;
            }
            else
            {
                object_index1 = 0;
                select_index1 = 0;
            }
            select_object1 = true;
        }
    }
    public void LoadLevel(int _level)
    {
        // The time scale is reset to 1 before the scene change, and the level number is handed
        // over through the "LoadLevel" preference rather than to the scene load itself.
        Time.timeScale = 1.0f;
        PlayerPrefs.SetInt("LoadLevel", _level);
        Application.LoadLevel("Loading");
    }
    /// <summary>
    /// Drops the current window and reopens the one now last in history, which ActivateWindow moves
    /// back to the end; for example, history [3,2] with window 2 open becomes [3] and window 3
    /// reopens. An empty history closes all windows instead.
    /// </summary>
    public void Back()
    {
        history.Remove(window_num);
        if (history.Count > 0)
        {
            ActivateWindow(true, history[history.Count - 1]);
        }
        else
        {
            ActivateWindow(false, 0);
        }
    }
    /// <summary>
    /// Shows the simple help overlay with text _num, without changing window_num or the history.
    /// </summary>
    public void Help(int _num)
    {
        help_simple.active = true;
        help_simple_index = _num;
    }
}
