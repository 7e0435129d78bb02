/*
 * Drives the character assigned to player from keyboard and mouse: Start binds it to the camera
 * and begins a once-per-second FindEnemy loop, and Update maps movement, attack and shield, keeps
 * the character facing the camera during a fight, and places the target marker and aim point. Any
 * movement ends the fight window at once.
 */
using UnityEngine;

public class sc_player_new : MonoBehaviour {
	public Transform player, enemy;
	[SerializeField] private Transform camera_transform, target_plane;
	private sc_game script_game;
	private sc_man_new script_man;
	private sc_man_new script_man_enemy;
	private bool fight;
	private float fight_timer;

	void Start(){
		script_game = GetComponent<sc_game>();
		SetPlayer();
		Invoke("FindEnemy", 1);
	}
	
	void Update(){
		Vector3 v3 = Vector3.zero;
		if(Input.GetAxis("Vertical") > 0){
			v3 = Vector3.forward;
			if(Input.GetAxis("Horizontal") > 0){
				v3 = new Vector3(1,0,1);
			}else if(Input.GetAxis("Horizontal") < 0){
				v3 = new Vector3(-1,0,1);
			}
			script_man.Run(v3, camera_transform.eulerAngles.y, true);
			// Moving calls FightFalse, so the character stops turning with the camera as soon as
			// it moves.
			FightFalse();
		}
		
		if(Input.GetAxis("Vertical") < 0){
			v3 = Vector3.back;
			if(Input.GetAxis("Horizontal") > 0){
				v3 = new Vector3(1,0,-1);
			}else if(Input.GetAxis("Horizontal") < 0){
				v3 = new Vector3(-1,0,-1);
			}
			script_man.Run(v3, camera_transform.eulerAngles.y, true);
			FightFalse();
		}
		
		if(Input.GetAxis("Horizontal") > 0){
			v3 = Vector3.right;
			if(Input.GetAxis("Vertical") > 0){
				v3 = new Vector3(1,0,1);
			}else if(Input.GetAxis("Vertical") < 0){
				v3 = new Vector3(1,0,-1);
			}
			script_man.Run(v3, camera_transform.eulerAngles.y, true);
			FightFalse();
		}
		
		if(Input.GetAxis("Horizontal") < 0){
			v3 = Vector3.left;
			if(Input.GetAxis("Vertical") > 0){
				v3 = new Vector3(-1,0,1);
			}else if(Input.GetAxis("Vertical") < 0){
				v3 = new Vector3(-1,0,-1);
			}
			script_man.Run(v3, camera_transform.eulerAngles.y, true);
			FightFalse();
		}
		
		// Kick fires once per press here, not while the button is held.
		if(Input.GetKeyDown(KeyCode.Mouse0)){
			script_man.Kick();
			Fight();
		}
						
		if(Input.GetKeyDown(KeyCode.Mouse1)){
			script_man.Shield(-1);
			Fight();
		}
		
		if(fight){
			script_man.RotateTo(camera_transform.eulerAngles.y);
			
			
			// The fight ends 3 s after the last attack or shield if the player does not move.
			fight_timer += Time.deltaTime;
			if(fight_timer > 3){
				FightFalse();
			}
		}
		
		if(target_plane){
			if(enemy){
				target_plane.position = enemy.position + new Vector3(0,0.2f,0);
				if(!target_plane.gameObject.active)
					target_plane.gameObject.active = true;
			}else{
				if(target_plane.gameObject.active)
					target_plane.gameObject.active = false;
			}
		}
		
		RaycastHit hit;
		if(Physics.Raycast(Camera.main.transform.position,
			Camera.main.transform.TransformDirection(Vector3.forward),
			out hit,
			5000)){
				script_man.target_position = hit.point;
			}else{
				script_man.target_position = Camera.main.transform.TransformPoint(Vector3.forward * 500);
			}
	}
	
	private void SetPlayer(){
		script_man = player.GetComponent<sc_man_new>();
		camera_transform.GetComponent<sc_camera2>().target = player;
	}
	
	private void Fight(){
		fight = true;
		fight_timer = 0;
	}
	
	private void FightFalse(){
		if(fight){
			fight = false;
			fight_timer = 0;	
		}
	}
	
	private void FindEnemy(){
		// Rescheduling first keeps the loop running every second.
		Invoke("FindEnemy", 1);
		
		RaycastHit hit;
		Transform unit = null, find_t = null;
		float dist = 0;
		float max = 10;
		enemy = null;
		
		// Picks the nearest unit on the enemy list within 10 that is in line of sight at head
		// height; max shrinks to each accepted distance, so a later unit must be closer still.
		// Null entries are skipped.
		for(int i=0; i< script_game.team_units[script_man.team_enemy]._transform.Count; i++){
			unit = script_game.team_units[script_man.team_enemy]._transform[i];
			sc_man_new script = unit ? unit.GetComponent<sc_man_new>() : null;
			if(unit && unit != player && script.team != script_man.team){
				dist = Vector3.Distance(unit.position, player.position);
				if(dist < max){
					bool ray = Physics.Linecast(
						player.position + new Vector3(0,1.5f,0),
						unit.position + new Vector3(0,1.5f,0),
						out hit);
					if(ray && hit.transform.root == unit){
						max = dist;
						find_t = unit;
					}
				}
			}
		}
		
		// enemy stays null when no unit qualifies; otherwise the character is told its new enemy.
		if(find_t){
			enemy = find_t;
			script_man_enemy = enemy.GetComponent<sc_man_new>();
			script_man.Enemy(script_man_enemy);
		}
	}
}
