/*
 * A second AI controller for an sc_man_new fighter, driven by timed loops. FindEnemy runs every 2
 * seconds and picks the nearest visible enemy in range. FindTarget runs every 5 seconds and picks
 * a random enemy to march toward, requesting a navmesh path. TacticDefence assigns a formation
 * slot once. With a live enemy, Update keeps melee spacing and kicks on a level-based timer, or
 * aims and fires for weapon type 1. Otherwise it moves toward target_position, following the
 * agent's steering when there is no squad target, and on arrival faces the squad's yaw or the
 * defence angle.
 */
using UnityEngine;

public class sc_bot_new : MonoBehaviour {
	Transform enemy;
	
	public bool can_command=true;
	
	public bool target;
	public bool other_doing;
	public bool castle;
	public bool tactic_defence;
	public int tactic_team;
	
	Vector3 direction;
	Vector3 direction_temp;
	Vector3 angle;
	public Vector3 target_position;
	
	bool nma_go;

	public float stop_distance=0.5f;
	
	float distance;
	float dir_timer;
	float dir_timer_max;
	float kick_timer;
	float kick_timer_max=1;

	float defence_angle;

	float nma_timer;
	
	float hit_timer;

	sc_man_new script_man;
	sc_man_new script_man_enemy;
	public sc_man_new script_man_target;
	
	public sc_game script_game;
	NavMeshAgent script_nma;
	
	[HideInInspector]
	public sc_fight script_fight;

	public Transform squad_target;

	public Transform target_enemy;

	void Start () {
		script_man=GetComponent<sc_man_new>();
		if(!script_game){
			script_game=GameObject.Find("Game").GetComponent<sc_game>();
		}
		if(script_game.navmesh){
			script_nma=gameObject.AddComponent(typeof(NavMeshAgent)) as NavMeshAgent;
			script_nma.updatePosition=false;
			script_nma.updateRotation=false;
			// The agent only plans paths; with position and rotation updates off, movement goes
			// through sc_man_new.Run.
			script_nma.radius=0.04f;
			script_nma.height=0.18f;
			script_nma.stoppingDistance=1;
			script_nma.angularSpeed=50000;
		}
		script_man.Shield(-1);
		// TacticDefence at 1 second sets target_position before the first FindTarget at 3 to 5
		// seconds, which then marks it as the target and requests the path.
		Invoke ("FindEnemy",2);
		Invoke("FindTarget",Random.Range(3f,5f));
		if(tactic_defence){
			Invoke("TacticDefence",1f);
		}
	}

	void Update () {
		if(!script_game.pause){
			if(enemy && script_man_enemy){
				if(!script_man_enemy.death){
					distance=Vector3.Distance(transform.position,enemy.position);
					angle=Quaternion.LookRotation(enemy.position-transform.position).eulerAngles;

					direction=Vector3.Lerp(direction,direction_temp,5*Time.deltaTime);
					
					if(script_man.weapon_current.type==0){
						// Three bands around weapon reach: with a reach of 2 the bot approaches
						// beyond 3.5, backs off at half speed under 2.5, and faces and kicks in
						// between.
						if(distance>script_man.weapon_current.info.info[1] + 1.5f){
							script_man.Run(direction,angle.y,true);
							
							// Within 10 units a new drift is rolled every 5 to 10 seconds: 1 of 6
							// stands still, 2 of 6 lean backward and 3 of 6 lean forward.
							// dir_timer_max starts at 0, so the first roll happens on the first
							// frame inside 10 units.
							if(distance<10f){
								dir_timer+=Time.deltaTime;
								if(dir_timer>dir_timer_max){
									int rnd=Random.Range(0,6);
									if(rnd==0){
										direction_temp=Vector3.zero;
									}else if(rnd>=1 && rnd<3){
										direction_temp=new Vector3(Random.Range(-1f,1f),0,Random.Range(-1f,-0.5f));
									}else if(rnd>=3){
										direction_temp=new Vector3(Random.Range(-1f,1f),0,Random.Range(0.5f,1f));
									}
									dir_timer=0f;
									dir_timer_max=Random.Range(5f,10f);
								}
							}else{
								direction_temp=Vector3.forward;
							}
							
						}else if(distance<script_man.weapon_current.info.info[1] + 0.5f ){
							script_man.Run(Vector3.back*0.5f,angle.y,true);
						}else{
							script_man.RotateTo(angle.y);
							kick_timer+=Time.deltaTime;
							if(kick_timer>kick_timer_max){
								
								script_man.Kick();
								
								kick_timer=0;
								// Higher levels kick faster: level 10 gives a rate of 1.5, so the
								// next kick comes after 0.75 to 1.5 seconds; level 25 or above
								// gives 0.
								float rate=Mathf.Clamp(2.5f-script_man.level*0.1f,0,2.5f);
								kick_timer_max=Random.Range(rate/2,rate);
							}
						}
					}else if(script_man.weapon_current.type==1){
						float y_dif=enemy.position.y-transform.position.y;
						float dif_num=(distance*distance)/870;
						
						if(y_dif>15){
							dif_num*=1+Mathf.Abs(y_dif)/410;
						}else if(y_dif<-5){
							dif_num/=1+Mathf.Abs(y_dif)/450;
						}
						// Same squared-distance lead as sc_bot, on top of a fixed 1.5 aim height.
						script_man.target_position = enemy.position+new Vector3(0,1.5f+dif_num,0);
						script_man.RotateTo(angle.y);
						script_man.RotateVer(Functions.AngleSingle180(angle.x));
						
						script_man.Kick();

					}
				}
			}else if(target){
				// Follows target_enemy while it lives. When it dies, the target is dropped, and if
				// the last measured distance was under 10 the bot stops where it is.
				if(target_enemy){
					if(script_man_target && !script_man_target.death){
						target_position=target_enemy.position;
					}else{
						target_enemy=null;
						if(distance<10f){
							target_position=transform.position;
							target=false;
						}
					}
				}else if(squad_target){
					target_position=squad_target.position;
				}

				distance=Vector3.Distance(new Vector3(target_position.x,0,target_position.z),new Vector3(transform.position.x,0,transform.position.z));
				

				Vector3 dir=target_position-transform.position;


 				// LookRotation cannot take a zero vector, so the previous angle is kept when
 				// already at the target.
 				if(dir!=Vector3.zero){
					angle=Quaternion.LookRotation(dir).eulerAngles;
				}
				// A defending bot stops within 0.5, then the tolerance widens to 1, so small drift
				// does not restart walking until it is more than 1 unit off its slot.
				if(distance>stop_distance){
					if(tactic_defence){
						stop_distance=0.5f;
					}

					if(script_nma && !squad_target){

						// Heads along the agent's desired velocity. While no path exists or one is
						// pending, the bot does not move.
						if(script_nma.hasPath && !script_nma.pathPending){
							nma_timer+=Time.deltaTime;
							
							float new_angle=0;
							if(script_nma.desiredVelocity.normalized!=Vector3.zero){
								new_angle=Quaternion.LookRotation(script_nma.desiredVelocity.normalized).eulerAngles.y;
							}else{
								new_angle=angle.y;
							}

							script_man.Run(Vector3.forward,new_angle,true);
						}
						
					}else{
						script_man.Run(Vector3.forward,angle.y,true);
					}


				}else{
					// On arrival the bot turns to the squad's yaw once it is more than 5 degrees
					// off; defenders instead turn to defence_angle.
					if(squad_target && Functions.AngleSingle180Abs(transform.eulerAngles.y-squad_target.eulerAngles.y) > 5){
						script_man.RotateTo(squad_target.eulerAngles.y);
					}else if(tactic_defence){
						if(!other_doing)
							stop_distance=1;

						if(Functions.AngleSingle180Abs(transform.eulerAngles.y - defence_angle)>5){
							script_man.RotateTo(defence_angle);
						}

					}
				}

			}
			
			if(castle && tactic_defence && tactic_team!=script_man.team && script_fight.can_attack){
				tactic_defence=false;
			}
		}
	}

	void FindTarget(){
		Invoke("FindTarget",5);
		// A new enemy is chosen only when none is held. Outside castles the bot aims at a point up
		// to 10 units off on X and Z and stops within 10, spreading bots out.
		if(!other_doing && !tactic_defence && script_game.team_units[script_man.team_enemy]._transform.Count>0 && !target_enemy){
			target_enemy=script_game.team_units[script_man.team_enemy]._transform[Random.Range(0,script_game.team_units[script_man.team_enemy]._transform.Count)];
			script_man_target=target_enemy.GetComponent<sc_man_new>();
			target_position=target_enemy.position;
			if(!castle){
				stop_distance=10;
				target_position+=new Vector3(Random.Range(-10f,10f),0,Random.Range(-10f,10f));
			}
			target=true;
		}

		if(tactic_defence){
			target=true;
		}
		
		if(script_nma && target){
			GoNMA();
		}
	}
	
	void TacticDefence(){
		if(script_man.team==tactic_team){
			if(script_man.weapon_current.type==0){
				target_position=script_fight.points_sworder[script_fight.sworder_num];
				script_fight.sworder_num++;
			}else{
				target_position=script_fight.points_archer[script_fight.archer_num];
				script_fight.archer_num++;
			}
			defence_angle=-90;
		}else{
			target_position=script_fight.points_attack[script_fight.attack_num];
			script_fight.attack_num++;
			defence_angle=90;
		}

	}
	
	void GoNMA(){

		// Skips replanning when the current path already ends within 1 unit of the target, so the
		// 5-second loop does not rebuild the same path.
		if((script_nma.pathEndPosition-target_position).magnitude<1f){
			return;
		}
		script_nma.Warp(transform.position);
		script_nma.SetDestination(target_position);

	}

	void FindEnemy(){

		Invoke ("FindEnemy",2);

		// Castle attackers drop an enemy that was more than 10 away in the last Update and skip
		// this round's scan.
		if(castle && !tactic_defence && script_man.team!=tactic_team && enemy){
			if(distance>10f){
				enemy=null;
				return;
			}
		}


		RaycastHit hitRay;
		Transform target=null;
		Transform enemy_current=null;
		float distance_current=0;
		// Search radius is 20, or 10 when busy or in a castle; ranged fighters use 30 plus
		// accuracy instead.
		float distance_min=20;
		if(other_doing || castle){
			distance_min=10;
		}
		if(script_man.weapon_current.type==1){
			distance_min=30+script_man.unit.accuracy;
		}
		
		// Clearing first means Update falls back to moving toward its target when no visible enemy
		// is found.
		enemy=null;
		
		for(int i=0;i<script_game.team_units[script_man.team_enemy]._transform.Count;i++){
			target=script_game.team_units[script_man.team_enemy]._transform[i];
			
			sc_man_new _script_man=target ? target.GetComponent<sc_man_new>() : null;
			if(target && target!=transform && !_script_man.death && _script_man.team!=script_man.team){
				distance_current=Vector3.Distance(target.position,transform.position);
				
				if(distance_current<distance_min){
					// Line of sight is traced at 1.5 height and counts only if the first hit
					// belongs to the target's root. Shrinking distance_min keeps the nearest
					// visible enemy.
					bool hit_ray= Physics.Linecast(transform.position+new Vector3(0,1.5f,0),target.position+new Vector3(0,1.5f,0) ,out hitRay);
					if(hit_ray && hitRay.transform.root==target){
						distance_min=distance_current;
						enemy_current=target;
					}
				}
			}
		}
		
		
		if(enemy_current){
			
			enemy=enemy_current;
			script_man_enemy=enemy_current.GetComponent<sc_man_new>();
			
			script_man.Enemy(script_man_enemy);
		}
	}
}
