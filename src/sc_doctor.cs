/*
 * Doctor scene: at start it spawns the player and one other unit. The action button opens window
 * 17 while hit_area reports a hit at normal time scale. ActivateBody hides the player, shows body
 * and keeps the door from closing; five seconds later DeActivateBody reverses this and calls
 * AddMedicament twice.
 */
using UnityEngine;
using System.Collections.Generic;

public class sc_doctor : MonoBehaviour {

	[SerializeField]
	Transform[] spawn_pints;
	[SerializeField]
	Transform[] spawn_player;
	[SerializeField]
	Transform body;

	[SerializeField]
	sc_game script_game;
	[SerializeField]
	sc_player script_player;
    [SerializeField]
    sc_language language;
	[SerializeField]
	windows script_windows;
	[SerializeField]
	sc_door door;
	[SerializeField]
	sc_hitarea hit_area;
	[SerializeField]
	gui_button2 button;
    
	public List<int> objects = new List<int>();

	void Start () {
		script_game.CreateUnit(null, 0, 0, spawn_player[0].position, spawn_player[0].eulerAngles, true, 1);
		script_game.CreateUnit(null, 9, 2, spawn_pints[0].position, spawn_pints[0].eulerAngles, false, -1);
	}
	void Update () {
        button.text = language.other.language[language.language].text[6];
        if (button.down_pressed)
        {
			// The hit is cleared and the button disabled so the window opens once per entry.
			hit_area.hit = false;
			button.EnabledFalse();
			script_windows.ActivateWindow(true, 17, 0, false, true);
		}
        if (hit_area.hit && Time.timeScale == 1)
        {
            button.enabled = true;
        }
        else
        {
            button.enabled = false;
        }
	}
	public void ActivateBody(){
		// The door is held open while the body is shown, and DeActivateBody releases it.
		door.can_closed = false;
		body.gameObject.SetActive(true);
		script_player.player.gameObject.SetActive(false);
		script_windows.ActivateWindow(false, 17, 0, false, true);
		// Called by name after 5 seconds, so renaming DeActivateBody also needs this string
		// changed.
		Invoke("DeActivateBody", 5);
	}
	void DeActivateBody(){
		door.can_closed = true;
		body.gameObject.SetActive(false);
		script_player.player.gameObject.SetActive(true);
		script_player.AddMedicament(60, true);
		script_player.AddMedicament(40, false);
	}
}
