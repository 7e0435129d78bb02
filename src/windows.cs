using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Window hub of the battle and town scenes. Only one entry of window is open at a time; while it is
/// open the game is paused at the given time scale and the scene input is hidden.
/// </summary>
public class windows : MonoBehaviour {
	public Transform[] window;
	public List<ClassGlobalMapUnit> global_unit_0 = new List<ClassGlobalMapUnit>();
	public List<ClassGlobalMapUnit> global_unit_1 = new List<ClassGlobalMapUnit>();
	[SerializeField] private sc_game script_game;
	[SerializeField] private sc_info script_info;
	
	/// <summary>
	/// As on the map, _camera false turns the camera off behind an open window, and closing always
	/// turns it back on. _input says whether the scene input is hidden while the window is open.
	/// </summary>
	public void ActivateWindow(bool _active, int _num, int _time, bool _camera, bool _input){
		script_game.pause = _active;
		if(_active){
			Time.timeScale = _time;
		}else{
			Time.timeScale = 1;
		}
		if(_input){
			script_game.input.gameObject.SetActive(!_active);
		}
		script_game._camera.gameObject.SetActive(_camera || !_active);
		for(int a = 0; a < window.Length; a++){
			if(a == _num){
				window[a].gameObject.SetActive(_active);
			}else{
				window[a].gameObject.SetActive(false);
			}
		}
	}
	
	/// <summary>
	/// A level-up in the scene: the player's unit is one level higher for the rest of it, the map
	/// opens its level window on return, and window 0 shows the notice for 3 seconds.
	/// </summary>
	public void AddLevel(){
		script_game.player.GetComponent<sc_man_new>().level++;
		script_info.add_level = true;
		window[0].gameObject.SetActive(true);
		Invoke("LevelFalse", 3);
	}
	
	void LevelFalse(){
		window[0].gameObject.SetActive(false);
	}
}
