using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Orders for the player's soldiers (team 0 bots that can be commanded): 0 attack, 1 follow the
/// player in a line, 2 hold position. Each follower or holder walks to its own squad point.
/// The buttons of the squad menu give the same orders and close the menu.
/// </summary>
public class sc_squad : MonoBehaviour {
	public bool activate;
	[SerializeField] private gui_button2[] button;
	[SerializeField] private Transform squad_menu;
	private int command;
	private sc_game script_game;
	private List<Transform> points = new List<Transform>();
	
	void Start () {
		script_game = GetComponent<sc_game>();
	}
	
	void Update () {
		for(int i = 0; i < button.Length; i++){
			if(button[i].down_pressed){
				activate = true;
				SquadCommand(i);
				squad_menu.gameObject.SetActive(false);
				script_game.input.gameObject.SetActive(true);
			}
		}
		// Follow points keep their place in the line behind the player.
		if(activate && command == 1 && script_game.player){
			for(int i = 0; i < points.Count; i++){
				points[i].position = LinePoint(i);
				points[i].rotation = script_game.player.rotation;
			}
		}
	}
	
	/// <summary>
	/// Squad 0 follows the player in a line, squad 1 holds its position.
	/// </summary>
	public void Squad (int _squad) {
		SquadCommand(_squad + 1);
	}
	
	public void SquadCommand (int _command) {
		if(!script_game.player){
			return;
		}
		command = _command;
		for(int i = 0; i < points.Count; i++){
			Destroy(points[i].gameObject);
		}
		points.Clear();
		List<Transform> units = script_game.team_units[0]._transform;
		for(int i = 0; i < units.Count; i++){
			sc_bot_new bot = units[i].GetComponent<sc_bot_new>();
			if(bot && bot.can_command){
				bot.squad_target = null;
				bot.target_enemy = null;
				bot.other_doing = _command != 0;
				bot.target = _command != 0;
				if(_command != 0){
					Transform point = new GameObject("squad_point").transform;
					point.position = units[i].position;
					if(_command == 1){
						point.position = LinePoint(points.Count);
					}
					point.rotation = script_game.player.rotation;
					points.Add(point);
					bot.squad_target = point;
					bot.stop_distance = 1;
				}
			}
		}
	}
	
	/// <summary>
	/// Places of the line 3 m behind the player, 1.5 m apart, to the left and right in turn.
	/// </summary>
	Vector3 LinePoint (int _index) {
		float side = (_index / 2 + 1) * 1.5f;
		if(_index % 2 == 0){
			side = -side;
		}
		return script_game.player.position + script_game.player.TransformDirection(new Vector3(side, 0, -3));
	}
}
