/*
 * Steers an AI fighter each frame through its sc_man_new component. Start caches the game and
 * fighter, may add a NavMeshAgent used only to plan paths, and schedules AfterStart and a
 * self-repeating FindTargetPosition. While an enemy is set, Update either strafes, shields and
 * kicks in melee, or aims with a height lead for weapon type 1; otherwise it walks toward
 * point_position. FindTargetPosition picks a target position and either requests a navmesh path,
 * which Update copies into points through CreatePath and steps through with NextNMAPoint, or walks
 * straight there.
 */
using UnityEngine;
using System.Collections.Generic;

public class sc_bot : MonoBehaviour {
	public bool can_command=true;
	public Transform enemy;
	public Transform enemy_target;
	public Transform enemy_target2;
	
	public Transform squad_target;
	
	public bool can_attack;

	public bool tactic_defence;
	
	public bool walk;
	public bool other_doing;
	public bool castle;
	public bool target;
	
	public int weapon_current;

	public int team_enemy;

	public Vector3[] corners;
	sc_game script_game;
	sc_man_new script_man;
	public sc_man_new script_man_enemy;

	NavMeshAgent script_nma;

	[HideInInspector]
	public sc_fight script_fight;
	
	public int doing;
	
	public int point_num;
	/// <summary>
	/// Corners of the current navmesh path; point_num indexes the corner being walked to, and
	/// have_point stays true until the last corner is reached.
	/// </summary>
	public List<Vector3> points=new List<Vector3>();

	public int tactic_team;
	
	float timer=0f;
	float timer_max=1f;
	float rate_timer=0f;
	float rate_timer_max=1f;
	float magnitude_timer=0f;
	
	float bot_timer=0f;
	float bot_timer_max=5f;
	
	Vector3 direction=Vector3.forward;
	Vector3 direction_temp=new Vector3(0,0,0);
	
	public Vector3 target_position;
	
	public Vector3 point_position;
	
	bool defence=false;
	
	bool have_point=false;


	public bool create_path=false;

	void Start () {
		script_game=GameObject.Find("Game").GetComponent<sc_game>();
		script_man=GetComponent<sc_man_new>();

		if(script_game.navmesh){

			// The agent only plans paths. With position and rotation updates off, movement still
			// goes through sc_man_new.Run.
			script_nma=gameObject.AddComponent(typeof(NavMeshAgent)) as NavMeshAgent;
			script_nma.updatePosition=false;
			script_nma.updateRotation=false;
			script_nma.radius=0.25f;

		}

		// Flips a two-team index: team 0 gives 1 and team 1 gives 0.
		team_enemy=Mathf.Abs(script_man.team-1);

		Invoke("AfterStart",1);

		// Castle attackers, whose team differs from tactic_team, wait 10 to 15 seconds before
		// their first target search; all others wait 1 to 5 seconds.
		if(castle && tactic_team!=script_man.team){
			Invoke("FindTargetPosition",Random.Range(10f,15f));
		}else{
			Invoke("FindTargetPosition",Random.Range(1f,5f));
		}
	}

	/// <summary>
	/// Runs one second after Start. It prefers weapon index 1 when there is more than one weapon,
	/// and melee fighters (type 0) raise the shield. Setting doing to 1 is what lets the target
	/// branch of Update walk.
	/// </summary>
	void AfterStart(){
		if(script_man.weapon.Count>1){
			weapon_current=1;
		}
		script_man.WeaponSelect(weapon_current);
		if(script_man.weapon_current.type==0){
			script_man.Shield(1);
		}
		
		if(tactic_defence){
			TacticDefence();
		}
		doing=1;
		bot_timer_max=Random.Range(5f,20f);


	}

	void Update () {
		if(!script_game.pause){
			// Fighting needs an enemy transform, plus either an enemy_target or an enabled enemy
			// sc_man_new.
			if((!enemy_target && enemy && script_man_enemy && script_man_enemy.enabled)|| (enemy_target && enemy)){
				Vector3 rotation=Quaternion.LookRotation(enemy.position-transform.position).eulerAngles;
				
				float distance=Vector3.Distance(enemy.position,transform.position);
				if(script_man.weapon_current.type==0 && script_man_enemy){
					script_man.target_position=enemy.position+new Vector3(0,1.5f,0);
					// Close combat applies within 10 units of an enemy moving no faster than 4.5;
					// otherwise the bot runs straight at it.
					if(distance<10f && enemy.rigidbody.velocity.magnitude<=4.5f){
						if(script_man.runing){
							script_man.runing=false;
						}

						// Inside weapon reach (info[1]) the bot steps back, unless it is already
						// stepping back or sideways.
						if(distance<script_man.weapon_current.info.info[1] && direction!=Vector3.back && direction!=Vector3.left && direction!=Vector3.right){
							direction=Vector3.back;
						}
						// Stuck detection: when the bot wants to move but its speed stays under 1
						// for more than a second, timer is set to 1000 so a new direction is
						// rolled this frame.
						if(rigidbody.velocity.magnitude<1f && direction.magnitude>0.1f){
							magnitude_timer+=Time.deltaTime;
						}else{
							magnitude_timer=0f;
						}
						if(magnitude_timer>1f){
							timer=1000;
							magnitude_timer=0;
						}
						
						
						timer+=Time.deltaTime;
						if(timer>=timer_max){
							// Picks from 12 outcomes: 0 back, 1 left, 2 right, 3 and 4 forward
							// diagonals, held 1 to 2 seconds; 5 to 11 (7 of 12) forward, held 2 to
							// 5 seconds.
							int rnd=Random.Range(0,12);
							timer_max=Random.Range(1f,2f);
							if(rnd==0){
								direction=Vector3.back;
							}else if(rnd==1){
								direction=Vector3.left;
							}else if(rnd==2){
								direction=Vector3.right;
							}else if(rnd==3){
								direction=new Vector3(1,0,1);
							}else if(rnd==4){
								direction=new Vector3(-1,0,1);
							}else{
								direction=Vector3.forward;
								timer_max=Random.Range(2f,5f);
							}
							timer=0f;
						}
						
					}else{
						if(!script_man.runing && !other_doing){
							script_man.runing=true;
						}

						direction=Vector3.forward;
					}
					// Blends toward the chosen direction at 5 times deltaTime per frame so turns
					// ease in instead of snapping.
					direction_temp=Vector3.Lerp(direction_temp,direction,5*Time.deltaTime);
					// Every 0.5 to 1 seconds this re-arms one attack and one defence roll.
					rate_timer+=Time.deltaTime;
					if(rate_timer>=rate_timer_max){
						can_attack=true;
						defence=false;
						rate_timer=0;
						rate_timer_max=Random.Range(0.5f,1f);
					}
					
					// Reacts when the enemy is kicking, is within its own reach plus 1.5, and
					// faces this bot within 20 degrees. One roll per rate period: a defence_num of
					// 30 shields on 31 of 100 values.
					if(script_man_enemy.kick != 0 && distance<script_man_enemy.weapon_current.info.info[1]+1.5f && Vector3.Angle(enemy.TransformDirection(Vector3.forward),transform.position-enemy.position)<20){
						if(script_man.shield_index != 1 && !defence){
							int def_rnd=Random.Range(0,100);
							defence=true;
							if(def_rnd<=script_man.defence_num){
								script_man.Shield(1);
								can_attack=true;
							}
						}
					}else if(can_attack && distance<script_man.weapon_current.info.info[1]+1.2f){
						script_man.Enemy(script_man_enemy);
						script_man.Kick();
						can_attack=false;
					}
					
					// The bot holds still only when it is within reach plus 0.8 and heading
					// forward.
					if(distance>script_man.weapon_current.info.info[1]+0.8f || direction!=Vector3.forward){
						script_man.Run(direction_temp,rotation.y,true);
					}
				}else if(script_man.weapon_current.type==1){
					// Lead height grows with the square of distance: 30 units gives 900/870, about
					// 1.03. Targets more than 15 above raise it by 1+|y|/410, and targets more
					// than 5 below lower it by 1+|y|/450.
					float y_dif=enemy.position.y-transform.position.y;
					float dif_num=(distance*distance)/870;

					if(y_dif>15){
						dif_num*=1+Mathf.Abs(y_dif)/410;
					}else if(y_dif<-5){
						dif_num/=1+Mathf.Abs(y_dif)/450;
					}

					script_man.target_position = enemy.position+new Vector3(0,dif_num,0);
					
					script_man.Kick();
					// Castle attackers drop their enemy once kick is nonzero after firing.
					if(script_man.kick != 0 && castle && !tactic_defence && script_man.team!=tactic_team){
						enemy=null;
					}
				}
			}else if(target){

				if(squad_target){
					point_position=squad_target.position;
				}

				Vector3 rotation=Quaternion.LookRotation(point_position-transform.position).eulerAngles;
				// Distance is measured on the ground plane, so height differences do not block
				// arrival.
				float distance=Vector3.Distance(new Vector3(point_position.x,0,point_position.z),new Vector3(transform.position.x,0,transform.position.z));

				// Within 0.5 the bot advances to the next path corner; at the end of the path it
				// turns to the squad target's yaw.
				if(distance<0.5f){
					if(have_point){
						NextNMAPoint();
					}else{
						if(squad_target){
							script_man.RotateTo(squad_target.eulerAngles.y);
						}

					}
				}else{
					if(doing!=0){
						script_man.Run(Vector3.forward,rotation.y,true);

					}
				}
			}
			
			// create_path is checked first, so script_nma is read only after GoNMA has set it. The
			// copy waits until the planned path has at least two corners.
			if(create_path && script_nma.hasPath && script_nma.path.corners.Length>1){
				CreatePath();
			}
			
			if(castle && tactic_defence && tactic_team!=script_man.team && script_fight.can_attack){
				tactic_defence=false;
			}
		}
	}
	
	void Stop(){

	}
	
	/// <summary>
	/// Reschedules itself first, so the search keeps repeating every 5 to 10 seconds even on
	/// skipped rounds. enemy_target2 is chosen once and kept while it exists; in defence mode
	/// target_position comes from TacticDefence.
	/// </summary>
	public void FindTargetPosition(){
		Invoke("FindTargetPosition",Random.Range(5f,10f));
		if((!tactic_defence && script_game.team_units[team_enemy]._transform.Count<=0) || other_doing){
		}else{
			if(!tactic_defence && !enemy_target2){
				enemy_target2=script_game.team_units[team_enemy]._transform[Random.Range(0,script_game.team_units[team_enemy]._transform.Count)];
			}

			if(enemy_target2){
				target_position=enemy_target2.position;
			}
			
			if(script_game.navmesh){
				GoNMA();
			}else{
				point_position=target_position;
				target=true;
			}
		}
	}

	/// <summary>
	/// Drops a point onto whatever lies up to 10 units below it; if nothing is hit, the point is
	/// returned unchanged.
	/// </summary>
	Vector3 PositionNormal(Vector3 _position){
		RaycastHit hit;
		Vector3 _point = _position;
		if(Physics.Raycast(_position, Vector3.down, out hit,10)){
			_point=hit.point;
		}

		return _point;
	}
	
	void NextNMAPoint(){
		if(point_num<points.Count-1){
			point_num++;
			point_position=PositionNormal(points[point_num]);
		}else{
			have_point=false;
		}
	}
	
	/// <summary>
	/// The agent does not follow the body, so Warp moves it to the current position before
	/// planning. CreatePath then picks up the result in Update.
	/// </summary>
	void GoNMA(){
		script_nma.Warp(transform.position);
		script_nma.SetDestination(target_position);
		create_path=true;
	}
	
	void CreatePath(){

		// A path whose first two corners are under 0.5 apart is ignored, and create_path stays
		// true so the path is checked again next frame.
		if((script_nma.path.corners[0]-script_nma.path.corners[1]).magnitude<0.5f){
			return;
		}

		points.Clear();
		point_num=0;

		for(int i=0;i<script_nma.path.corners.Length;i++){
			points.Add(script_nma.path.corners[i]);
		}
		
		point_position=PositionNormal(points[0]);
		have_point=true;
		target=true;
		create_path=false;
	}
	
	/// <summary>
	/// Takes the next free slot from shared lists on script_fight. Defenders get sword or archer
	/// slots by weapon type and attackers get attack slots. Incrementing the counters gives each
	/// bot a different slot, in the order the bots call this.
	/// </summary>
	void TacticDefence(){
		if(script_man.team==tactic_team){
			if(script_man.weapon_current.type==0){
				target_position=script_fight.points_sworder[script_fight.sworder_num];
				script_fight.sworder_num++;
			}else{
				target_position=script_fight.points_archer[script_fight.archer_num];
				script_fight.archer_num++;
			}
		}else{
			target_position=script_fight.points_attack[script_fight.attack_num];
			script_fight.attack_num++;
		}
	}

}
