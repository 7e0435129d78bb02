/*
 * Builds and runs one humanoid combatant. Start copies stats from unit and registers the transform
 * in sc_game's units and team lists. CreateUnit then adds physics, finds the bones and attaches
 * the head, armor, shield and weapons. Controllers drive it through Run, Kick, Shield and Enemy,
 * while Update turns the requested movement and the shield and hit indices into Animator
 * parameters. A melee blow reaches a victim through HitEnemy and then Hit, which routes it to
 * ShieldDamage or Damage. Damage calls Death at zero health, and Death removes the unit from the
 * same lists Start added it to.
 */
using UnityEngine;
using System.Collections.Generic;

public class sc_man_new : MonoBehaviour 
{
	/// <summary>
	/// Supplies the health, power, accuracy, level and equipment choices. Start and CreateUnit read
	/// it, so it must be assigned before Start runs.
	/// </summary>
	public ClassGlobalUnit unit;
	public ClassFU fight_unit;
	public ClassWeapon weapon_current;
	public Transform enemy;
	public bool player = false;
	public bool death = false;
	/// <summary>
	/// Set in CreateUnit from the body object's value[0]. When true, the hand, foot, hair, head and
	/// in-hand weapon models are skipped, the shield's root is hidden and the shield loses no
	/// health.
	/// </summary>
	public bool full = false;
	public bool old_fight = false;
	public bool runing = false;
	public bool wanted = false;
	public int team = 0;
	public int team_enemy = 1;
	public int health = 100;
	public int health_max = 100;
	public int power = 0;
	public int accuracy = 0;
	public int level = 1;
	public int defence_num = 30;
	public int weapon_index = 0;
	/// <summary>
	/// Holds the current attack animation id, where 0 means no attack. Kick only starts a new
	/// attack while it is 0.
	/// </summary>
	public int kick = 0;
	/// <summary>
	/// 1 means the shield is raised and 0 means it is lowered. Hit reads it to decide whether a
	/// blow lands on the shield.
	/// </summary>
	public int shield_index = 0;
	/// <summary>
	/// Indexes script_info.objects for the body. Its value[0] sets full and its info[0] adds to
	/// armor.
	/// </summary>
	public int body_random;
	public float speed = 1.0f;
	public float rotation_speed = 5.0f;
	public float armor = 0.0f;
	public float rotation_ver = 0;
	public Vector3 target_position;
	/// <summary>
	/// Smoothed movement that feeds the animator.
	/// </summary>
	Vector3 direction;
	/// <summary>
	/// Movement requested by Run for the current frame. Update clears it after use.
	/// </summary>
	Vector3 direction_temp;
	bool hit = false;
	int hit_index = 0;
	int hit_shield_index = 0;
	/// <summary>
	/// Overwritten by CreateShield from the shield object's info[0].
	/// </summary>
	int shield_health = 200;
	int shield_num;
	float hit_timer = 0;
	public List<ClassWeapon> weapon = new List<ClassWeapon>();
	Animator animator;
	AudioSource audio_source;
	public sc_info script_info;
	public sc_game script_game;
	[HideInInspector] public sc_fight script_fight;
	sc_man_new script_enemy;
	Transform body;
	Transform pelvus;
	Transform spine_1;
	Transform spine_2;
	Transform foot_l;
	Transform foot_r;
	Transform fofearm_l;
	Transform fofearm_r;
	Transform hand_l;
	Transform hand_r;
	Transform item_l;
	Transform item_r;
	Transform point_0;
	Transform shield_collider;
	[HideInInspector] public Transform shield;
	[HideInInspector] public Transform head;
	/// <summary>
	/// Holds the five equipment indices picked in CreateUnit. When the player kills this unit, one
	/// of them is drawn at random as a drop.
	/// </summary>
	int[] realy_armor;

	void Start () 
	{
		if (!script_info)
		{
			script_info = GameObject.Find("Info").GetComponent<sc_info>();
		}
		
		if (!script_game)
		{
			script_game = GameObject.Find("Game").GetComponent<sc_game>();
		}
		
		animator = GetComponent<Animator>();
		animator.SetBool("old_fight", old_fight);
		
		// Maps team 0 to 1 and team 1 to 0. Team 2 gives 1 and team -1 gives 2.
		team_enemy = Mathf.Abs(team - 1);
		health_max = unit.health;
		health = unit.health;
		power = unit.power;
		accuracy = unit.accuracy;
		level = unit.level;
		
		script_game.units.Add(transform);
		// Team -1 bystanders (traders, workers) stay out of the fighting teams.
		if (team >= 0)
			script_game.team_units[team]._transform.Add(transform);
		
		CreateUnit(unit);
		
		// Level times 4, clamped to 20..90. Level 3 gives 12, raised to 20; level 10 gives 40;
		// level 30 gives 120, capped at 90.
		defence_num = Mathf.Clamp(level * 4, 20, 90);
	}
	
	void Update () 
	{
		if (!script_game.pause)
		{
			// Eases toward the request at a rate of 3 per second. Because the request is zeroed
			// right after, a unit that stops getting Run calls slows to a halt.
			direction = Vector3.Lerp(direction, direction_temp * speed, 3.0f * Time.deltaTime);
			animator.SetFloat("direction_fwd", direction.z);
			animator.SetFloat("direction_bwd", direction.x);
			// The 0.15 damp time blends the shield and hit pose indices instead of snapping them.
			animator.SetFloat("shield", shield_index, 0.15f, 1 * Time.deltaTime);
			animator.SetFloat("hit_index", hit_index, 0.15f, 1 * Time.deltaTime);
			animator.SetFloat("hit_shield_index", hit_shield_index, 0.15f, 1 * Time.deltaTime);
			direction_temp = Vector3.zero;
			
			if (direction.magnitude > 0.2f)
			{
				// Pushes a moving unit down onto the ground while its smoothed speed is above 0.2.
				rigidbody.AddForce(Vector3.down * 5);
			}
		}
	}

	public void RotateTo (float _rotation) 
	{
		// Turns by a fraction of the remaining yaw each frame. At rotation_speed 5 and 60 fps that
		// is about 0.083 of it. Only y is applied, and x and z stay as they were.
		Vector3 angle = Quaternion.Slerp(transform.rotation, Quaternion.Euler(0, _rotation, 0), rotation_speed * Time.deltaTime).eulerAngles;
		transform.eulerAngles = new Vector3(transform.eulerAngles.x, angle.y, transform.eulerAngles.z);
	}

	public void RotateVer (float _rotation) 
	{
		rotation_ver = _rotation;
		animator.SetFloat("rotation_ver", rotation_ver, 0.15f, 1 * Time.deltaTime);
	}

	/// <summary>
	/// Must be called every frame to keep the unit moving, because Update zeroes the request after
	/// each frame.
	/// </summary>
	public void Run (Vector3 _direction, float _rotation, bool _rotate = true) 
	{
		if (_rotate)
		{
			RotateTo(_rotation);
		}
		
		direction_temp = _direction;
		
		// A running unit moves at twice its walking pace.
		if (runing)
		{
			direction_temp *= 2;
		}
	}
	
	/// <summary>
	/// Marks the unit as wanted: a warder that has closed in on it calls this, and from then on
	/// every warder hunts it.
	/// </summary>
	public void Wanted () 
	{
		wanted = true;
	}

	public void Damage (float _power, Vector3 _position, int _material, sc_man_new _killer) 
	{
		if (!death)
		{
			// Measures how far the hit point lies below a point 1.9 above the unit's origin, so
			// lower hits are divided more. Example: a hit 1.4 up gives 0.5. Power 20 with armor 25
			// then gives 20..30 / 1.5 / 1.5, which is 8.9..13.3.
			float height_dif = (transform.position.y + 1.9f) - _position.y;
			float real_power = Random.Range(_power, _power * 1.5f) / (1 + armor / 50) / (1 + height_dif);
			
			if (_killer && _killer.player)
			{
				// The cast happens before the division, so a player blow of 8.9 gives 0 experience
				// and one of 13.3 gives 1.
				script_game.AddExperience((int)real_power / 10);
			}
			
			health -= (int)real_power;
			DamageSound(_material);
			
			if (health <= 0)
			{
				if (_killer)
				{
					if (_killer.player)
					{
						if (script_game.add_money_kill)
						{
							// The integer Random.Range excludes its upper bound. Armor 20 at level
							// 2 gives 60..79 times 2.
							script_game.GetComponent<sc_player>().AddMoney(Random.Range(50 + (int)armor / 2, 60 + (int)armor) * level, true);
						}
						
						script_game.AddExperience(level * 7);
						script_game.AddToInventoryDeath(realy_armor[Random.Range(0, realy_armor.Length)]);
					}
					else if (script_fight)
					{
						// A kill by anyone other than the player inside a scripted fight credits
						// the killer's fight unit with level times 10.
						script_fight.AddExperience(_killer.fight_unit, level * 10);
					}
				}
			
				Death();
			}
		}
	}

	public void Death () 
	{
		death = true;
		// Disabling the component stops Update from driving the animator and movement.
		enabled = false;
		collider.enabled = false;
		rigidbody.isKinematic = true;
		animator.SetBool("death", true);
		if (GetComponent<sc_bot_new>())
		{
			Destroy(GetComponent<sc_bot_new>());
		}
		
		if (player)
		{
			script_game.PlayerDeath();
		}
		
		Destroy(collider);
		Destroy(rigidbody);
		enabled = false;
				
		if (!player)
		{
			// The player's object stays; other corpses sink from 5 seconds and go after 20.
			Destroy(gameObject, 20);
			// DeathProcess reschedules itself every 0.1 s and lowers the body 0.005 each time.
			// That is 0.05 per second, or about 0.75 before the object is destroyed at 20 s.
			Invoke("DeathProcess", 5);
		}
		
		if (unit.man)
		{
			AudioSource.PlayClipAtPoint(script_game.sound_man_death[Random.Range(0, script_game.sound_man_death.Length)], transform.position, 1);
		}
		else
		{
			AudioSource.PlayClipAtPoint(script_game.sound_woman_death[Random.Range(0, script_game.sound_woman_death.Length)], transform.position, 1);
		}
		
		if (script_fight)
		{
			script_fight.DeathUnit(fight_unit);
		}
		// Mirrors the registration in Start, then records the corpse in death_units.
		script_game.units.Remove(transform);
		if (team >= 0)
			script_game.team_units[team]._transform.Remove(transform);
		script_game.death_units.Add(transform);
	}

	public void Kick () 
	{
		// Lowers the shield first, then picks a random attack id from the current weapon's anim
		// list. That list must not be empty.
		if (kick == 0)
		{
			Shield(0);
			kick = weapon_current.anim[Random.Range(0, weapon_current.anim.Count)];
			animator.SetInteger("kick", kick);
		}
	}

	public void KickFalse () 
	{
		kick = 0;
		animator.SetInteger("kick", kick);
	}

	/// <summary>
	/// _killer must not be null, since its position sets the blow's direction. angle_dif is the yaw
	/// between this unit's facing and the direction to the attacker, taken through
	/// Functions.AngleSingle180Abs.
	/// </summary>
	public void Hit (float _power, Vector3 _position, int _material, sc_man_new _killer, int _index) 
	{
		hit_index = _index;
		float angle = Quaternion.LookRotation(_killer.transform.position - transform.position).eulerAngles.y;
		float angle_dif = Functions.AngleSingle180Abs(angle - transform.eulerAngles.y);
		
		// A raised shield stops blows from within 60 degrees of the facing. The shield then takes
		// half the power and the body none.
		if (shield_index == 1 && angle_dif < 60)
		{
			ShieldDamage((int)_power / 2, _material);
			hit_shield_index = 1;
		}
		else
		{
			// Unblocked blows deal double power. death_dir is 1 for an attacker in front (under 90
			// degrees) and 0 otherwise.
			Damage(_power * 2, _position, _material, _killer);
			hit_shield_index = 0;
			
			if (angle_dif < 90)
			{
				animator.SetFloat("death_dir", 1);
			}
			else
			{
				animator.SetFloat("death_dir", 0);
			}
		}
		
		animator.SetBool("hit", true);
		
		// A blow arriving while hit is still true from an earlier one plays the double-hit
		// animation.
		if (hit)
		{
			animator.SetBool("double_hit", true);
		}
		
		Invoke("HitFalse", 0.8f);
		// Being struck cancels the victim's own attack.
		KickFalse();
		
		hit = true;
	}

	public void HitFalse () 
	{
		hit = false;
		animator.SetBool("hit", false);
		animator.SetBool("double_hit", false);
	}

	/// <summary>
	/// Works only with an active shield and a melee weapon (type 0). A negative argument toggles
	/// the shield, while 0 or 1 sets it. Any attack in progress is cancelled.
	/// </summary>
	public void Shield (int _shield = -1) 
	{
		if (shield && shield.gameObject.active && weapon_current.type == 0)
		{
			if (kick != 0)
			{
				KickFalse();
			}
			
			if (_shield >= 0)
			{
				shield_index = _shield;
			}
			else if (shield_index == 0)
			{
				shield_index = 1;
			}
			else
			{
				shield_index = 0;
			}
		}
	}

	public void DefenceEnemy () 
	{
		int chance = Random.Range(0, 100);
		
		// The chance is 20 + level*3 percent out of 100. Level 5 gives 35%.
		if (chance < 20 + level * 3)
		{
			DefenceEnemyTrue();
		}
	}

	public void DefenceEnemyTrue () 
	{
		AttackSound();
		
		// Makes a bot enemy standing within 3 raise its shield, and never the player. It relies on
		// script_enemy matching enemy, which only Enemy sets together.
		if (enemy && !script_enemy.player)
		{
			float dis = Vector3.Distance(transform.position, enemy.position);
			
			if (dis < 3)
			{
				script_enemy.Shield(1);
			}
		}
	}

	void HitEnemy (int _hit) 
	{
		Transform temp_enemy = null;
		
		if (enemy)
		{
			RaycastHit hit;
			// Traces from chest height, 1.3 up, to the same height on the enemy against
			// layer_mask_kick.
			bool raycast = Physics.Linecast(transform.position + new Vector3(0, 1.3f, 0), enemy.position + new Vector3(0, 1.3f, 0), out hit, script_game.layer_mask_kick);
			
			float angle = Quaternion.LookRotation(enemy.position - transform.position).eulerAngles.y;
			float angle_dif = Functions.AngleSingle180Abs(angle - transform.eulerAngles.y);
			
			// A blow lands only if the enemy is within 45 degrees of the facing, is the first
			// thing the line touches, and is closer than reach (info[1]) plus 0.7. The damage
			// passed on is info[0] + power*2.
			if (angle_dif < 45 && raycast && hit.distance < weapon_current.info.info[1] + 0.7f && hit.transform == enemy)
			{
				script_enemy.Hit(weapon_current.info.info[0] + power * 2, hit.point, weapon_current.info.physic_material, this, _hit);
				temp_enemy = enemy;
			}
		}
		
		if (player)
		{
			// A player whose blow found no locked enemy still strikes the first body straight
			// ahead of any other team.
			if (!enemy || !temp_enemy)
			{
				RaycastHit hit;
				// Reaches as far as a locked blow: weapon reach (info[1]) plus 0.7.
				bool raycast = Physics.Raycast(transform.position + new Vector3(0, 1.3f, 0), transform.TransformDirection(Vector3.forward * (weapon_current.info.info[1] + 0.7f)), out hit, weapon_current.info.info[1] + 0.7f, script_game.layer_mask_kick);
				
				if (raycast && hit.transform.GetComponent<sc_man_new>())
				{
					if (hit.transform.GetComponent<sc_man_new>().team != team)
					{
						hit.transform.GetComponent<sc_man_new>().Hit(weapon_current.info.info[0] + power * 2, hit.point, weapon_current.info.physic_material, this, _hit);
					}
				}
			}
		}		
	}

	void Shoot () 
	{
		// Hides the arrow held in hand. ActivateArrow shows it again.
		if (weapon_current.temp_object)
		{
			weapon_current.temp_object.gameObject.SetActive(false);
		}
		
		// Aims from 1.5 above the origin at target_position. Strength is info[0]*2.8 truncated
		// plus accuracy plus power. Example: 10, 5 and 3 give 28 + 5 + 3 = 36.
		Vector3 angle = Quaternion.LookRotation(target_position - (transform.position + new Vector3(0, 1.5f, 0))).eulerAngles;
		script_game.AttackArcher(this, transform.position + new Vector3(0, 1.5f, 0), angle, (int)(weapon_current.info.info[0] * 2.8f) + accuracy + power, accuracy);
		BowShootSound();
	}

	void ActivateArrow () 
	{
		if (weapon_current.temp_object)
		{
			weapon_current.temp_object.gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Sets script_enemy and enemy together, which keeps them referring to the same unit.
	/// </summary>
	public void Enemy (sc_man_new _script) 
	{
		script_enemy = _script;
		enemy = _script.transform;
	}

	public void ShieldDamage (int _power, int _material) 
	{
		if (shield)
		{
			AudioSource.PlayClipAtPoint(script_game.sound_shield_damage[_material].sound[Random.Range(0, script_game.sound_shield_damage[_material].sound.Count)], transform.position, 1);
			
			if (!full)
			{
				shield_health -= Random.Range(_power, _power / 3);
			}
			
			// At zero the shield breaks. The defence pose and shield are lowered, and sc_game
			// removes the object.
			if (shield_health <= 0)
			{
				animator.SetBool("defence", false);
				Shield(0);
				script_game.DestroyShield(shield);
			}
		}
	}

	void AttackSound () 
	{
		if (unit.man)
		{
			AudioSource.PlayClipAtPoint(script_game.sound_man_attack[Random.Range(0, script_game.sound_man_attack.Length)], transform.position, 1);
		}
		else
		{
			AudioSource.PlayClipAtPoint(script_game.sound_woman_attack[Random.Range(0, script_game.sound_woman_attack.Length)], transform.position, 1);
		}
	}

	void DamageSound (int _material) 
	{
		AudioSource.PlayClipAtPoint(script_game.sound_damage[_material].sound[Random.Range(0, script_game.sound_damage[_material].sound.Count)], transform.position, 1);
		// Half the time a voiced pain sound follows 0.5 s later.
		int chance = Random.Range(0, 2);
		
		if (chance == 0)
		{
			Invoke("HitSound", 0.5f);
		}
	}

	void HitSound () 
	{
		if (unit.man)
		{
			AudioSource.PlayClipAtPoint(script_game.sound_man_damage[Random.Range(0, script_game.sound_man_damage.Length)], transform.position, 1);
		}
		else
		{
			AudioSource.PlayClipAtPoint(script_game.sound_woman_damage[Random.Range(0, script_game.sound_woman_damage.Length)], transform.position, 1);
		}
	}

	void BowReleaseSound () 
	{
		AudioSource.PlayClipAtPoint(script_game.sound_release_bow[Random.Range(0, script_game.sound_release_bow.Length)], transform.position, 1);
	}

	void BowShootSound () 
	{
		AudioSource.PlayClipAtPoint(script_game.sound_shot_bow[Random.Range(0, script_game.sound_shot_bow.Length)], transform.position, 1);
	}

	//Unit. Character
	public void CreateUnit (ClassGlobalUnit _unit) 
	{
		// The rigidbody and collider properties used elsewhere refer to the components added here.
		gameObject.AddComponent<Rigidbody>();
		rigidbody.mass = 80;
		rigidbody.angularDrag = 20;
		rigidbody.freezeRotation = true;
		
		CapsuleCollider col = gameObject.AddComponent<CapsuleCollider>();
		col.radius = 0.03f;
		col.height = 0.18f;
		col.center = new Vector3(0, 0.085f, 0);
		
		int variant_head = 1;
		
		// body[0] lists head variants and body[1] lists hair variants. Each falls back to 1 when
		// its list is missing.
		if (_unit.body.Length > 0)
		{
			variant_head = _unit.body[0].value[Random.Range(0, _unit.body[0].value.Length)];
		}
		
		int variant_hair = 1;
		
		if (_unit.body.Length > 1)
		{
			variant_hair = _unit.body[1].value[Random.Range(0, _unit.body[1].value.Length)];
		}
		
		// The stored order differs from armor's slots: index 1 holds the left weapon and index 4
		// the right. Slot 1 of armor is not read.
		realy_armor = new int[5];
		int helmet = _unit.armor[0].value[Random.Range(0, _unit.armor[0].value.Length)];
		int shoe = _unit.armor[2].value[Random.Range(0, _unit.armor[2].value.Length)];
		int shield = _unit.armor[3].value[Random.Range(0, _unit.armor[3].value.Length)];
		int weapon_right = _unit.armor[4].value[Random.Range(0, _unit.armor[4].value.Length)];
		int weapon_left = _unit.armor[5].value[Random.Range(0, _unit.armor[5].value.Length)];
		realy_armor[0] = helmet;
		realy_armor[1] = weapon_left;
		realy_armor[2] = shoe;
		realy_armor[3] = shield;
		realy_armor[4] = weapon_right;
		
		shield_num = shield;
		
		// A shoe of 0 draws foot models from objects[101] instead. realy_armor keeps the 0.
		if (shoe == 0)
		{
			shoe = 101;
		}
		
		full = script_info.objects[body_random].value[0];
		
		FindBones(transform);
		
		if (!full)
		{
			CreateArmor(script_info.hand[0], hand_l);
			CreateArmor(script_info.hand[1], hand_r);
			
			CreateArmor(script_info.objects[shoe].objects[0], foot_l);
			CreateArmor(script_info.objects[shoe].objects[1], foot_r);
		}
		
		if (helmet > 0)
		{
			CreateArmor(script_info.objects[helmet].objects[0], head);
		}
		else if (variant_hair > 0 && !full)
		{
			// Hair gets a random color, and the player always gets color_hair[7].
			Transform temp = CreateArmor(script_info.hair[variant_hair], head);
			Color temp_color = script_game.color_hair[Random.Range(0, script_game.color_hair.Length)];
			
			if (player)
			{
				temp_color = script_game.color_hair[7];
			}
			
			temp.GetChild(0).renderer.material.color = temp_color;
			temp.GetChild(1).renderer.material.color = temp_color;
		}
		
		// A head model is added when there is no helmet, or when the helmet's value[0] is true,
		// unless the body is full.
		if (script_info.objects[helmet].value[0] || helmet == 0)
		{
			if (!full)
			{
				CreateArmor(script_info.head[variant_head], head);
			}
		}
		
		// Armor sums info[0] of the helmet, body and shoe. With no helmet, objects[0] is counted.
		armor += script_info.objects[helmet].info[0];
		armor += script_info.objects[body_random].info[0];
		armor += script_info.objects[shoe].info[0];
		
		// WeaponSelect runs last because it toggles the shield created here and sets
		// weapon_current, which Kick, Shield and HitEnemy read.
		CreateShield(shield);
		AddWeapon(weapon_right, 0);
		AddWeapon(weapon_left, 1);
		WeaponSelect(0);
	}

	public void CreateShield (int _index) 
	{
		// Creates the shield only for a nonzero index and only if no shield exists. Its health is
		// the object's info[0].
		if (_index > 0 && !shield)
		{
			shield_health = (int)script_info.objects[_index].info[0];
			shield = CreateArmor(script_info.objects[_index].objects[0], fofearm_l);
			
			shield_collider = shield.FindChild("collider");
			
			if (full)
			{
				shield.FindChild("root").gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Rebuilds the shield picked at creation, once the previous one has been destroyed.
	/// </summary>
	public void CreateCurrentShield () 
	{
		CreateShield(shield_num);
	}

	/// <summary>
	/// An index of 0 means an empty slot. Type 0 places one model in the right hand. Type 1 places
	/// a model in the left hand, one on the thorax, and a hidden arrow in the right hand as
	/// temp_object. Attack ids are copied from weapon_anim by the object's type2.
	/// </summary>
	public void AddWeapon (int _index, int _type) 
	{
		if (_index != 0)
		{
			ClassWeapon weapon_temp = new ClassWeapon();
			Transform weapon_temp_2;
			
			if (_type == 0 && !full)
			{
				weapon_temp_2 = CreateArmor(script_info.objects[_index].objects[0], item_r);
				weapon_temp.objects.Add(weapon_temp_2);
			}
			else if (_type == 1)
			{
				if (!full)
				{
					weapon_temp_2 = CreateArmor(script_info.objects[_index].objects[0], item_l);
					weapon_temp.objects.Add(weapon_temp_2);
					
					weapon_temp_2 = CreateArmor(script_info.objects[_index].objects[1], spine_2);
					weapon_temp.objects.Add(weapon_temp_2);
				}
				
				weapon_temp_2 = CreateArmor(script_info.objects[_index].objects[2], item_r);
				weapon_temp.temp_object = weapon_temp_2;
				weapon_temp_2.gameObject.SetActive(false);
			}
			
			weapon_temp.type = _type;
			weapon_temp.index = _index;
			weapon_temp.info = script_info.objects[_index];
			
			for (int ii = 0; ii < script_info.weapon_anim[script_info.objects[_index].type2].value.Length; ii++)
			{
				weapon_temp.anim.Add(script_info.weapon_anim[script_info.objects[_index].type2].value[ii]);
			}
			
			weapon.Add(weapon_temp);
		}
	}

	/// <summary>
	/// Shows the models of the chosen slot, hides every other model and all arrows, and sets
	/// weapon_current. _index must be within the list.
	/// </summary>
	public void WeaponSelect (int _index) 
	{
		if (weapon.Count > 0)
		{
			for (int i = 0; i < weapon.Count; i++)
			{
				for (int ii = 0; ii < weapon[i].objects.Count; ii++)
				{
					if (i == _index && weapon[i].objects[ii])
					{
						weapon[i].objects[ii].gameObject.SetActive(true);
					}
					else if (weapon[i].objects[ii])
					{
						weapon[i].objects[ii].gameObject.SetActive(false);
					}
					
					if (weapon[i].temp_object)
					{
						weapon[i].temp_object.gameObject.SetActive(false);
					}
				}
			}
			
			if (shield)
			{
				// The shield stays visible only for weapon type2 values 0, 1 and 4.
				if (weapon[_index].info.type2 == 0 || weapon[_index].info.type2 == 4 || weapon[_index].info.type2 == 1)
				{
					shield.gameObject.SetActive(true);
				}
				else
				{
					shield.gameObject.SetActive(false);
				}
			}
			
			script_game.WeaponSelect(transform.position);
			
			weapon_current = weapon[_index];
			weapon_index = _index;
			animator.SetInteger("weapon", weapon_current.type);
		}
	}

	public void WeaponDelete (int _index) 
	{
		for (int i = 0; i < weapon[_index].objects.Count; i++)
		{
			if (weapon[_index].objects[i] && weapon[_index].objects[i] != shield)
			{
				Destroy(weapon[_index].objects[i].gameObject);
			}
		}
		
		weapon.RemoveAt(_index);
		// NextWeapon does nothing while attacking or shielding, and then weapon_index can point
		// past the shortened list.
		NextWeapon(true);
	}

	public void ShieldDelete () 
	{
		if (shield)
		{
			Destroy(shield.gameObject);
		}
	}

	public void NextWeapon (bool _next) 
	{
		if (kick == 0 && shield_index == 0)
		{
			if (_next)
			{
				// Wraps around: with 3 weapons, next from 2 gives 0 and previous from 0 gives 2.
				weapon_index++;
				
				if (weapon_index >= weapon.Count)
				{
					weapon_index = 0;
				}
			}
			else
			{
				weapon_index--;
				
				if (weapon_index < 0)
				{
					weapon_index = weapon.Count - 1;
				}
			}
			
			WeaponSelect(weapon_index);
		}
	}

	void FindBones (Transform _unit) 
	{
		// Walks a fixed bone hierarchy by name. The model must contain each of these children.
		pelvus = _unit.FindChild("abdomen");
		spine_1 = pelvus.FindChild("spine");
		foot_l = pelvus.FindChild("thigh.L").FindChild("calf.L");
		foot_r = pelvus.FindChild("thigh.R").FindChild("calf.R");
		spine_2 = spine_1.FindChild("thorax");
		head = spine_2.FindChild("head");
		fofearm_l = spine_2.FindChild("shoulder.L").FindChild("upperarm.L").FindChild("forearm.L");
		fofearm_r = spine_2.FindChild("shoulder.R").FindChild("upperarm.R").FindChild("forearm.R");
		hand_l = fofearm_l.FindChild("hand.L");
		hand_r = fofearm_r.FindChild("hand.R");
		item_l = hand_l.FindChild("item.L");
		item_r = hand_r.FindChild("item.R");
		point_0 = spine_1.FindChild("point_0");
	}

	/// <summary>
	/// Instantiates the model under the bone with zero local position and rotation, then returns
	/// the copy.
	/// </summary>
	public Transform CreateArmor (Transform _object, Transform _bone) 
	{
		Transform temp = Instantiate(_object) as Transform;
		temp.parent = _bone;
		temp.localPosition = Vector3.zero;
		temp.localEulerAngles = Vector3.zero;
		
		return temp;
	}

	public void HitTarget (Transform _bullet, Transform _hit) 
	{
		script_game.HitTarget(transform, _bullet, _hit);
	}

	/// <summary>
	/// Reschedules itself until the object is destroyed.
	/// </summary>
	void DeathProcess () 
	{
		Invoke("DeathProcess", 0.1f);
		transform.position += new Vector3(0, -0.005f, 0);
	}
}
