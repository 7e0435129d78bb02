/*
 * Turns keyboard, mouse and on-screen button input into actions for the currently bound character
 * each frame, and keeps the HUD bars, labels and target marker in step with it. SetPlayer binds
 * the character, camera and minimap target and starts a once-per-second FindEnemy loop;
 * ResetPlayer unbinds them, and the main part of Update runs only while a bound character is
 * enabled. FindEnemy picks the enemy, and Update then uses it together with find_enemy and the
 * 3-second fight window to turn the camera toward that target. The public Add methods change
 * money, experience and health pools, which Update then spends or displays.
 */
using UnityEngine;
using System.Collections.Generic;

public class sc_player : MonoBehaviour {
	public Transform player, _camera, camera_child;
	public List <int> inventory = new List<int> ();
	public List <int> inventory2 = new List<int> ();
	/// <summary>
	/// stamina is kept within 0..stamina_max by AddStamina, while satiety is only capped from above
	/// by AddSatiety; medicament is a pool of health points that Update moves into the character.
	/// </summary>
	public int 	max_inventory = 12,
				money = 500,
				stamina = 50,
				stamina_max = 100,
				satiety = 50,
				satiety_max = 100,
				health_add,
				medicament;
	public sc_man_new script_man;
	public sc_camera2 script_camera;
	public sc_squad squad;
	
	/// <summary>
	/// Auto-aim switch, stored in PlayerPrefs under "aim"; while it is on, fire1 and defence1 are
	/// disabled.
	/// </summary>
	[SerializeField] private bool find_enemy;
	
	/// <summary>
	/// money_add keeps the money-change label visible for 3 s after AddMoney; fight stays true for
	/// 3 s after the last Kick or Shield.
	/// </summary>
	private bool 	money_add,
					fight;
	private float 	fight_timer,
					timer_money, 
					timer_health_add, 
					timer_medicament,
					timer_health,
					timer_next_target;
	private string money_text;
	private int random;
	/// <summary>
	/// enemy is chosen by FindEnemy and cleared by Update once it leaves a 45-degree cone around
	/// the camera; target_plane_ob is the prefab for the marker drawn under it.
	/// </summary>
	[SerializeField] private Transform enemy, squad_menu, target_plane_ob;
	private Transform target_plane;
	private sc_game script_game;
	[SerializeField] private sc_language language;
	private sc_animal script_animal;
	
	[SerializeField] private windows script_windows;
	[SerializeField] private sc_info script_info;
	[SerializeField] private in_joystick joystick;
	[SerializeField] private gui_button2 	but_fire1,
											but_fire2,
											but_defence1,
											but_defence2,
											but_zoom,
											but_nextweapon,
											but_squad,
											but_cam;
	[SerializeField] private gui_button_active but_run,
												but_aim;
	[SerializeField] private gui_button2 but_restart;
	[SerializeField] private gui_health_restore health_restore;
	[SerializeField] private gui_bar health, bar_level, bar_wanted;
	[SerializeField] private gui_label lab_money, lab_money_add, lab_solders, lab_cross_hit;
	[SerializeField] private sc_fight script_fight;
	[SerializeField] private sc_mp_object script_minimap;
	[SerializeField] private AdMobShow adMobShow;
	public Texture2D[] textures;
	/// <summary>
	/// Camera indices that NextCamera cycles through, with cam_index as the position; camera index
	/// 1 is used for the zoom.
	/// </summary>
	public int[] cameras;
	private int cam_index;

	private void Start(){
		if(GameObject.Find("Language")){
			language = GameObject.Find("Language").GetComponent<sc_language>();
		}
		
		script_camera = _camera.GetComponent<sc_camera2>();
		
		script_game = GetComponent<sc_game>();
		
		// The scene's money is the player's money in the game's data.
		money = script_info.money;
		
		// GetInt returns 0 for a missing key, so auto-aim starts off on a fresh install.
		if(PlayerPrefs.GetInt("aim") == 0){
			find_enemy = false;
		}
		else{
			find_enemy = true;
		}
		
		but_aim.pressed = find_enemy;
		but_fire1.enabled = !find_enemy;
		but_defence1.enabled = !find_enemy;
		
		// This only disables the component; Update still sets the button's GameObject active from
		// fight_sit[0].create.
		if(script_fight.castle && script_fight.tactic_team == 1){
			but_squad.enabled = false;
		}
		
		// One marker is created here and reused for the whole scene.
		if(target_plane_ob){
			target_plane = Instantiate(target_plane_ob) as Transform;

		}
	}
	
	private void Update(){
		if(lab_solders){
			lab_solders.text = script_game.team_units[0]._transform.Count + " VS " + script_game.team_units[1]._transform.Count;
		}
		
		// If the camera has followed a dead character for over 5 s, it jumps to a random team-0
		// unit; the Count check keeps Random.Range(0, Count) valid, since its upper bound is
		// exclusive.
		if(script_camera.target && script_camera.target.GetComponent<sc_man_new>() && script_game.team_units[0]._transform.Count > 0 && script_camera.target.GetComponent<sc_man_new>().death){
			timer_next_target += Time.deltaTime;
			if(timer_next_target > 5){
				script_camera.target = script_game.team_units[0]._transform[Random.Range(0, script_game.team_units[0]._transform.Count)];
				timer_next_target = 0;
			}
		}
		
		// down_pressed is cleared so that one press opens the squad menu once; game input is
		// switched off while the menu is open.
		if(but_squad.down_pressed){
			but_squad.down_pressed = false;
			squad_menu.gameObject.SetActive(true);
			script_game.input.gameObject.SetActive(false);
		}
		
		if(script_fight.fight_sit[0].create && !but_squad.gameObject.active){
			but_squad.gameObject.active = true;
		}else if(!script_fight.fight_sit[0].create && but_squad.gameObject.active){
			but_squad.gameObject.active = false;
		}
		
		// Everything below needs a bound, enabled character.
		if(script_man && script_man.enabled){
			timer_health += Time.deltaTime;
			
			// The medicament pool heals one point each 0.1 s, never above the maximum.
			if(medicament > 0 && script_man.health < script_man.health_max){
				timer_medicament += Time.deltaTime;
				if(timer_medicament > 0.1f){
					timer_medicament = 0;
					medicament--;
					script_man.health++;
				}
			}
		
				if(money_add){
					timer_money += Time.deltaTime;
					lab_money_add.text = money_text;
					if(timer_money > 3){
						lab_money_add.enabled = false;
						money_add = false;
						timer_money = 0;
					}
				}
				
				if(!script_game.pause){
					// Restart sets money to 1000 in both PlayerPrefs and script_info, resets the
					// save and stores the weather time before reloading the scene, which destroys
					// this object.
					if(but_restart.down_pressed){
						PlayerPrefs.SetInt("money", 1000);
						script_info.money = 1000;
						script_game.ResetSave();
						GameObject.Find("Weather").GetComponent<sc_weather>().SaveTime();
						Application.LoadLevel(Application.loadedLevel);
					}
					
					if(player && script_man.enabled){
						//Level
						bar_level.text = script_man.level + "-" + language.window_level.language[language.language].text[0];
						bar_level.count_0 = script_info.experience_max;
						bar_level.count_1 = script_info.experience;
						
						lab_money.text = money.ToString();
						
						//HP
						health.count_0 = script_man.health_max;
						health.count_1 = script_man.health;
						
						// Flipping enabled keeps fire1 and defence1 the inverse of find_enemy only
						// because Start set them that way.
						if(but_aim.down_pressed){
							find_enemy = ! find_enemy;
							if(find_enemy){
								PlayerPrefs.SetInt("aim", 1);
							}else{
								PlayerPrefs.SetInt("aim", 0);
							}
							but_aim.pressed = find_enemy;
							but_fire1.enabled = ! but_fire1.enabled;
							but_defence1.enabled = ! but_defence1.enabled;
						}
						
						// While fighting, the character turns to the camera's yaw and pitch; the
						// fight ends 3 s after the last Fight call.
						if(fight){
							script_man.RotateTo(_camera.eulerAngles.y);
							script_man.RotateVer(script_camera.rotate_y);
							
							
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
						
						// Each axis block calls Run on its own, so diagonal input reaches Run
						// twice in one frame; for example, up plus right sends (1,0,1) from the
						// vertical block and again from the horizontal one. Only the backward
						// block scales by 0.9.
						Vector3 v3 = Vector3.zero;
						if(Input.GetAxis("Vertical") > 0){
							v3 = Vector3.forward;
							if(Input.GetAxis("Horizontal") > 0){
								v3 = new Vector3(1,0,1);
							}else if(Input.GetAxis("Horizontal") < 0){
								v3 = new Vector3(-1,0,1);
							}
							script_man.Run(v3, _camera.eulerAngles.y, true);
						}
						
						if(Input.GetAxis("Vertical") < 0){
							v3 = Vector3.back;
							if(Input.GetAxis("Horizontal") > 0){
								v3 = new Vector3(1,0,-1);
							}else if(Input.GetAxis("Horizontal") < 0){
								v3 = new Vector3(-1,0,-1);
							}
							script_man.Run(v3 * 0.9f, _camera.eulerAngles.y, true);
						}
						
						if(Input.GetAxis("Horizontal") > 0){
							v3 = Vector3.right;
							if(Input.GetAxis("Vertical") > 0){
								v3 = new Vector3(1,0,1);
							}else if(Input.GetAxis("Vertical") < 0){
								v3 = new Vector3(1,0,-1);
							}
							script_man.Run(v3, _camera.eulerAngles.y, true);
						}
						
						if(Input.GetAxis("Horizontal") < 0){
							v3 = Vector3.left;
							if(Input.GetAxis("Vertical") > 0){
								v3 = new Vector3(-1,0,1);
							}else if(Input.GetAxis("Vertical") < 0){
								v3 = new Vector3(-1,0,-1);
							}
							script_man.Run(v3, _camera.eulerAngles.y, true);
						}
						
						// On mobile, fire1 and defence1 are ignored while the joystick is held;
						// fire repeats every frame while held, and shield fires only on press. On
						// desktop, Mouse0 held and Mouse1 down behave the same way.
						if(script_camera.mobile){
							if((but_fire1.pressed && !joystick.pressed) || but_fire2.pressed){
								script_man.Kick();
								Fight();
							}
							
							if((but_defence1.down_pressed && !joystick.pressed) || but_defence2.down_pressed){
								script_man.Shield(-1);
								Fight();
							}
						}else{
							if(Input.GetKey(KeyCode.Mouse0)){
								script_man.Kick();
								Fight();
							}
							
							if(Input.GetKeyDown(KeyCode.Mouse1)){
								script_man.Shield(-1);
								Fight();
							}
						}
						
						// HideBlock runs after each weapon change so the defence buttons match the
						// new weapon; the button only steps forward.
						if(Input.GetAxis("Mouse ScrollWheel") > 0 || but_nextweapon.down_pressed){
							script_man.NextWeapon(true);
							HideBlock();
							
						}else if(Input.GetAxis("Mouse ScrollWheel") < 0){
							script_man.NextWeapon(false);
							HideBlock();
						}
						
						if(joystick){
							if(joystick.GetDirection().magnitude > 0){
								// The joystick's screen y maps to negative z in world movement.
								script_man.Run( new Vector3(joystick.GetDirection().x, 0, - joystick.GetDirection().y), _camera.eulerAngles.y, true );
							}
						}
						
						// && binds tighter than ||, so LeftShift alone zooms, while the zoom
						// button works only when the joystick is not held; releasing returns to
						// cameras[cam_index].
						if(Input.GetKey(KeyCode.LeftShift) || but_zoom.pressed && !joystick.pressed){
							if(script_camera.index != 1){
								script_camera.NextCamera(true, 1);
							}
						}else{
							if(script_camera.index == 1){
								script_camera.NextCamera(true, cameras[cam_index]);
							}
						}
						
						// Toggles speed between 1 and 0.5; any other value goes back to 1.
						if(Input.GetKeyUp(KeyCode.LeftControl) || but_run.down_pressed){
							if(script_man.speed == 1){
								script_man.speed = 0.5f;
							}else{
								script_man.speed = 1;
							}
						}
						
						// Adding exactly experience_max always meets the threshold, so L raises
						// one level while below level 25.
						if(Input.GetKeyUp(KeyCode.L)){
							AddExperience(script_info.experience_max);
						}
						
						if(Input.GetKeyUp(KeyCode.P)){
							script_game.ResetSave();
						}
						
						if(Input.GetKeyUp(KeyCode.R)){
							// Integer Random.Range excludes its upper bound, so this yields 10 or
							// 11.
							random = Random.Range(10,12);
						}
						
						if(Input.GetKeyUp(KeyCode.V) || but_cam.down_pressed){
							NextCamera();
						}
						
						// Keys 1-3 send squad commands 0-2 and keypad 1-2 call Squad(0) or
						// Squad(1); each sets activate first.
						if(squad){
							if(Input.GetKeyUp(KeyCode.Alpha1)){
								squad.activate = true;
								squad.SquadCommand(0);
							}
							if(Input.GetKeyUp(KeyCode.Alpha2)){
								squad.activate = true;
								squad.SquadCommand(1);
							}
							if(Input.GetKeyUp(KeyCode.Alpha3)){
								squad.activate = true;
								squad.SquadCommand(2);
							}
							
							if(Input.GetKeyUp(KeyCode.Keypad1)){
								squad.activate = true;
								squad.Squad(0);
							}
							if(Input.GetKeyUp(KeyCode.Keypad2)){
								squad.activate = true;
								squad.Squad(1);
							}
						}
						
						// The aim point is the first hit along the camera's forward ray within
						// 5000 units, or a point 500 units ahead if nothing is hit.
						RaycastHit hit;
						if(Physics.Raycast(Camera.main.transform.position,
							Camera.main.transform.TransformDirection(Vector3.forward),
							out hit,
							5000)){
								script_man.target_position = hit.point;
							}else{
								script_man.target_position = Camera.main.transform.TransformPoint(Vector3.forward * 500);
							}
							
						// Auto-aim needs an enemy, the aim switch and an active fight. For weapon
						// type 1, the aim height is anim_shield_y + dist²/870, raised by dif_y/410
						// when the enemy is more than 15 higher and lowered by dif_y/450 when it
						// is more than 5 lower. For example, an enemy 30 away at the same height
						// gives 1.5 + 900/870 ≈ 2.53. Other weapons keep y at 0 and pivot on the
						// player.
						if(enemy && find_enemy && fight){
							Vector3 camera_pos = player.position;
							float dist;
							float y = 0;
							Vector3 v3_enemy_rotate;
							float camera_rotate_min = 20;
							float anim_shield_y = 1.5f;
							
							dist = Vector3.Distance(enemy.position, player.position);
							
							if(script_animal){
								anim_shield_y = 0.1f;
							}
							
							if(script_man.weapon_current.type == 1){
								float dif_y = enemy.position.y - player.position.y;
								
								float f = dif_y * dif_y / 1800;
								float f2 = dist * dist / 870;
								if(dif_y > 15){
									f2 *= 1 + (Mathf.Abs(dif_y) / 410);
								}else if(dif_y < -5){
									f2 /= 1 + (Mathf.Abs(dif_y) / 450);
								}
								
								y = anim_shield_y + f2;
								camera_pos = camera_child.position;
								if(!script_animal){
									script_man.target_position = enemy.position + new Vector3(0,y,0);
								}else{
									script_man.target_position = script_animal.target_bone.position + new Vector3(0,y,0);
								}
							}
							
							// Within 45 degrees of yaw, the camera slerps toward the enemy at
							// 5·deltaTime and its pitch moves toward 20, or toward the look pitch
							// for type 1. Beyond that the enemy is dropped until the next
							// FindEnemy pass.
							v3_enemy_rotate = Quaternion.LookRotation((enemy.position + new Vector3(0,y,0)) - camera_pos).eulerAngles;
							float y_enemy_rotate = Functions.AngleSingle180Abs( _camera.eulerAngles.y - v3_enemy_rotate.y);
							if(script_man.weapon_current.type == 1){
								camera_rotate_min = v3_enemy_rotate.x;
							}
							
							if(y_enemy_rotate < 45){
								_camera.eulerAngles = Quaternion.Slerp(_camera.rotation, Quaternion.Euler(_camera.eulerAngles.x, v3_enemy_rotate.y, _camera.eulerAngles.z), 5* Time.deltaTime).eulerAngles;
								script_camera.rotate_y = Mathf.LerpAngle(script_camera.rotate_y, camera_rotate_min, 5 * Time.deltaTime);
							}else{
								enemy = null;
							}
						}
					}
				}
			}
	}
	
	/// <summary>
	/// Each call restarts the 3-second fight window.
	/// </summary>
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
	
	/// <summary>
	/// HideBlock and the FindEnemy loop start 1 s later, after the character is bound.
	/// </summary>
	public void SetPlayer(Transform _player){
		player = _player;
		script_man = player.GetComponent<sc_man_new>();
		_camera.GetComponent<sc_camera2>().target = _player;
		if(script_minimap){
			script_minimap.target = player;
		}
		
		Invoke("HideBlock", 1);
		Invoke("FindEnemy", 1);
	}
	
	/// <summary>
	/// FindEnemy keeps rescheduling itself but returns early while script_man is null.
	/// </summary>
	public void ResetPlayer(){
		player = null;
		script_man = null;
		_camera.GetComponent<sc_camera2>().target = null;
		
		if(script_minimap){
			script_minimap.target = null;
		}
	}
	
	private void FindEnemy(){
		// The next pass is scheduled first, so the loop survives the early return.
		Invoke("FindEnemy", 1);
		
		if(!script_man){
			return;
		}
		
		RaycastHit hit;
		float dist = 0;
		float max = 5;
		float angle = 0;
		float angle_max = 30;
		Transform find_t = null;
		if(script_man.weapon_current.type == 1){
			max = 60;
		}
		
		enemy = null;
		// A candidate must be on the enemy team list and not the player, not dead, not on the
		// player's team, and in line of sight at head height, with the linecast hit's root being
		// that unit.
		foreach(Transform tx in script_game.team_units[script_man.team_enemy]._transform){
			sc_man_new script;
			
			script = tx.GetComponent<sc_man_new>();
				
			if(tx != player && !script.death && script.team != script_man.team){
				bool ray = Physics.Linecast(
						player.position + new Vector3(0,1.5f,0),
						tx.position + new Vector3(0,1.5f,0),
						out hit, script_game.layer_mask_kick);
				
				dist = Vector3.Distance(player.position, tx.position);
				if(script_man.weapon_current.type == 1){
					Vector3 vend;
					vend = Quaternion.LookRotation(tx.position - player.position).eulerAngles;
					angle = Functions.AngleSingle180Abs(vend.y - _camera.eulerAngles.y);
				}
			
				if(ray){
					if(hit.transform.root == tx){
						// && binds before ||. Type 0 keeps the nearest unit within 5 by shrinking
						// max; type 1 keeps the unit with the smallest yaw angle under 30 by
						// shrinking angle_max. For example, units at 20 and 10 degrees end with
						// the one at 10.
						if(script_man.weapon_current.type == 1 && angle < angle_max || script_man.weapon_current.type == 0 && dist < max){
							max = dist;
							angle_max = angle;
							find_t = tx;
						}
					}
				}
			}
		}
		
		// enemy was cleared above, so it stays null when no unit qualifies.
		if(find_t){
			enemy = find_t;
			script_man.Enemy(enemy.GetComponent<sc_man_new>());
		}
	}
	
	/// <summary>
	/// The hit cross flashes for 0.5 s even at level 25 or above, where no experience is added.
	/// </summary>
	public void AddExperience(int _num){
		lab_cross_hit.enabled = true;
		Invoke("HitEffectFalse", 0.5f);
		if(script_man.level >= 25){
			return;
		}
	
		script_info.experience += _num;

		// The leftover carries over and the threshold grows by 20%, truncated: with max 100 and 90
		// experience, adding 30 gives 20 with max 120. Only one level is handled per call.
		if(script_info.experience >= script_info.experience_max){
			script_info.experience = script_info.experience - script_info.experience_max;
			
			script_info.experience_max = (int)(script_info.experience_max * 1.2f);
			
			script_windows.AddLevel();
			// At level 25 or above the bar is shown full.
			if(script_man.level >= 25){
				
				script_info.experience = script_info.experience_max;
			}
		}
	}
	
	/// <summary>
	/// A zero amount changes nothing and shows nothing.
	/// </summary>
	public void AddMoney(int _money, bool draw){
		if(_money != 0){
			money += _money;
			script_info.AddMoney(_money);
			
			// Gains show in yellow with a '+'; losses show in red with no prefix, because the
			// number already carries its minus sign, so -50 shows as "-50".
			if(draw){
				string symbol = "+";
				lab_money_add.gui_style.normal.textColor = Color.yellow;
				if(_money < 0){
					symbol = string.Empty;
					lab_money_add.gui_style.normal.textColor = Color.red;
				}
				lab_money_add.enabled = true;
				lab_money_add.transform.audio.Play();
				money_text = symbol + _money;
				money_add = true;
				timer_money = 0;
			}
		}
	}
	
	public void AddHealth(int _add){
		health_add += _add;
	}
	
	public void AddStamina(int _add){
		stamina += _add;
		if(stamina < 0){
			stamina = 0;
		}else if(stamina > stamina_max){
			stamina = stamina_max;
		}
	}
	
	/// <summary>
	/// _procent is a percentage of maximum health, e.g. 25 of 200 gives 50. Applied at once it is
	/// capped at the maximum; otherwise it is added to the medicament pool, which Update spends.
	/// </summary>
	public void AddMedicament(float _procent, bool _instantly){
		// The percentage is truncated to whole points: 33.3 of 200 gives 66.
		int add = (int)(script_man.health_max / 100.0f * _procent);
		if(_instantly){
			script_man.health += add;
			if(script_man.health > script_man.health_max){
				script_man.health = script_man.health_max;
			}			
		}else{
			medicament += add;
		}
	}
	
	public void AddSatiety(int _add){
		// Each unit is worth 7 points, so 5 adds 35, capped at satiety_max; there is no lower
		// bound.
		satiety += _add*7;
		if(satiety > satiety_max){
			satiety = satiety_max;
		}
	}
	
	/// <summary>
	/// Switches to camera 0, empties the health bar and shows the ad 3 s later.
	/// </summary>
	public void PlayerDeath(){
		script_camera.NextCamera(true, 0);
		health.count_1 = 0;
		
		Invoke("AdMobShow", 3);
	}
	
	private void AdMobShow(){
		if(adMobShow){
			adMobShow.Show();
		}
	}
	
	private void HideBlock(){
		// The defence buttons are shown only for weapons whose type2 is 0, 1 or 4.
		if(script_man.weapon_current.info.type2 == 0 || script_man.weapon_current.info.type2 == 4 || script_man.weapon_current.info.type2 == 1){
			but_defence1.gameObject.SetActive(true);
			but_defence2.gameObject.SetActive(true);
		}else{
			but_defence1.gameObject.SetActive(false);
			but_defence2.gameObject.SetActive(false);
		}
	}
	
	private void HitEffectFalse(){
		lab_cross_hit.enabled = false;
	}
	
	void OpenLevel(){
		// Opens window 0 and records "open_level" in PlayerPrefs.
		script_windows.ActivateWindow(true,0,0,false,true);
		PlayerPrefs.SetInt("open_level", 1);
	}
	
	private void NextCamera(){
		cam_index ++;
		// Wraps around: with three cameras, index 2 moves on to 0.
		if(cam_index >= cameras.Length){
			cam_index = 0;
		}
		
		script_camera.NextCamera(true, cameras[cam_index]);
	}
	
	private void OnGUI(){
	}
}
