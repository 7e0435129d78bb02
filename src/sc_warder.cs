/*
 * Runs a guard bot that hunts wanted units. Once per second it finds the nearest wanted unit in
 * sc_game.units within 100 and in line of sight, and sets it running. Within 50 it also locks the
 * target as the bot's enemy. Update steers the bot toward the target and drops the chase when the
 * target is no longer wanted or is disabled.
 */
using UnityEngine;

public class sc_warder : MonoBehaviour 
{
	sc_game script_game;
	sc_man_new script_man;
	sc_man_new script_man_enemy;
	sc_bot script_bot;
	
	void Start () 
	{
		script_game = GameObject.Find("Game").GetComponent<sc_game>();
		script_man = GetComponent<sc_man_new>();
		script_bot = GetComponent<sc_bot>();
		Invoke("FindEnemyWarder", Random.Range(1.0f, 1.2f));
		// Waits for sc_man_new to create its weapons before picking the third.
		Invoke("AfterStart", 0.1f);
	}
	
	void AfterStart () 
	{
		if (script_man.weapon.Count >= 3)
		{
			script_bot.weapon_current = 2;
		}
	}
	
	void Update () 
	{
		if (script_bot.enemy && script_man_enemy)
		{
			// Keeps the locked target flagged as wanted each frame. script_man_enemy and the bot's
			// copy are set together when a target is locked.
			script_bot.script_man_enemy.Wanted();
		}
		
		if (script_man.enemy)
		{
			script_bot.walk = false;
			
			script_bot.target_position = script_man.enemy.position;
			
			if (script_man_enemy)
			{
				// Chase stops once the target is disabled, or no longer wanted.
				if (!script_man_enemy.wanted || !script_man_enemy.enabled)
				{
					script_man.runing = false;
					script_man.enemy = null;
					script_bot.walk = true;
				}
			}
		}
	}

	void FindEnemyWarder () 
	{
		Invoke("FindEnemyWarder", 1);
		RaycastHit hit;	
		Transform _trans = null;
		Transform _target = null;
		Transform temp = null;
		float height = 0;
		float dist = 100;
		
		script_bot.enemy = null;
		
		for (int i = 0; i < script_game.units.Count; i++)
		{
			_trans = script_game.units[i];
			sc_man_new temp_man = _trans ? _trans.GetComponent<sc_man_new>() : null;
			
			if (temp_man && _trans != transform && temp_man.wanted)
			{
				height = Vector3.Distance(_trans.position, transform.position);
				
				bool cast = Physics.Linecast(transform.position + new Vector3(0, 1.8f, 0), _trans.position + new Vector3(0, 1.5f, 0), out hit);
					
				if (height < dist && cast && hit.transform.root == _trans)
				{
					dist = height;
					temp = _trans;
					_target = temp_man.head;
				}
			}
		}
		
		if (temp)
		{
			script_man.runing = true;
			
			// Within 50 the target is locked. Melee guards aim at its body, and other guards aim
			// at its head.
			if (dist < 50)
			{
				script_bot.enemy = _target;
				
				if (script_man.weapon_current.type == 0)
				{
					script_bot.enemy = temp;
				}
				
				script_man.enemy = temp;
				script_man_enemy = temp.GetComponent<sc_man_new>();
				script_bot.script_man_enemy = script_man_enemy;
			}
			else
			{
				// Beyond 50 only the man's enemy is set, so Update keeps the guard running toward
				// it without attacking.
				script_man.enemy = temp;
				script_bot.enemy = null;
			}
		}
		else
		{
			// With no wanted unit in sight, the guard stops running and clears its targets.
			script_bot.enemy = null;
			script_man.runing = false;
			script_man.enemy = null;
		}
	}
}
