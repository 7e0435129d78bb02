/*
 * Sets up a scene: at start it spawns the player at spawn_player and one more unit at the first
 * spawn point. The action button is enabled only while hit_area reports a hit and the game runs at
 * normal time scale. Pressing it opens the window numbered by the serialized window field.
 */
using UnityEngine;
using System.Collections.Generic;

public class sc_armor_man : MonoBehaviour {

	[SerializeField]
	int window;
	[SerializeField]
	Transform spawn_player;
	[SerializeField]
	Transform[] spawn_point;

	[SerializeField]
	sc_game script_game;
	[SerializeField]
	windows script_windows;
	[SerializeField]
	sc_hitarea hit_area;
	[SerializeField]
	gui_button2 button;
    [SerializeField]
    sc_language language;

	public List<ClassListInt> objects = new List<ClassListInt>();

	void Start () {
		script_game.CreateUnit(null, 0, 0, spawn_player.position, spawn_player.eulerAngles, true, 0);
		// The camera is turned to match the player's spawn rotation.
		script_game._camera.eulerAngles = spawn_player.eulerAngles;

        script_game.CreateUnit(null, 9, 1, spawn_point[0].position, spawn_point[0].eulerAngles, false, 0);
	}
	void Update () {
        button.text = language.other.language[language.language].text[6];

        // A timeScale other than 1, such as a paused game, keeps the button disabled.
        if (hit_area.hit && Time.timeScale == 1)
        {
            button.enabled = true;
        }
        else
        {
            button.enabled = false;
        }

        if (button.down_pressed)
        {
            // The hit is cleared and the button disabled so one press opens the window only once.
            hit_area.hit = false;
            button.EnabledFalse();
            script_windows.ActivateWindow(true, window, 0, false, true);
        }
	}
}
