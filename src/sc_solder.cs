/*
 * Picks targets for a bot soldier by scanning the opposing team list in sc_game on a two-second
 * timer. It writes the nearest candidate in line of sight into the sc_bot's enemy fields. The
 * melee and archer searches hand over to each other when the current weapon type changes. About
 * one in ten units of type 2 later becomes a fighter on team 2 that skips the team test.
 */
using UnityEngine;

public class sc_solder : MonoBehaviour 
{
	sc_game script_game;
	sc_man_new script_man;
	sc_bot script_bot;
	public bool fighter = false;
	
	void Start () 
	{
		script_game = GameObject.Find("Game").GetComponent<sc_game>();
		script_man = GetComponent<sc_man_new>();
		script_bot = GetComponent<sc_bot>();
		
		if (script_man.weapon_current.type == 0)
		{
			// A random 1–5 s first delay spreads the scans across units.
			Invoke("FindEnemy", Random.Range(1.0f, 5.0f));
		}
		else if (script_man.weapon_current.type == 1)
		{
			Invoke("FindEnemyArcher", Random.Range(1.0f, 5.0f));
		}
		
		if (script_man.unit.type == 2)
		{
			int warrior = Random.Range(0, 10);
			
			if (warrior == 0)
			{
				Invoke("FindNearEnemy", Random.Range(1.0f, 10.0f));
			}
		}
	}
	
	void Update()
	{
	}

	void FindEnemyArcher () 
	{
		if (script_man.weapon_current.type == 0)
		{
			Invoke("FindEnemy", 2);
			return;
		}
		
		Invoke("FindEnemyArcher", 2);
		
		// A preset enemy_target overrides the scan.
		if (script_bot.enemy_target)
		{
			script_bot.enemy = script_bot.enemy_target;
			return;
		}
		
		RaycastHit hit;	
		Transform _trans = null;
		Transform _target = null;
		Transform temp = null;
		float height = 0;
		// Archers reach 30 plus accuracy. Each closer visible candidate shrinks dist, so the last
		// one kept is the nearest.
		float dist = 30 + script_man.unit.accuracy;
		
		script_bot.enemy = null;
		
		for (int i = 0; i < script_game.team_units[script_bot.team_enemy]._transform.Count; i++)
		{
			_trans = script_game.team_units[script_bot.team_enemy]._transform[i];
			sc_man_new temp_man = _trans ? _trans.GetComponent<sc_man_new>() : null;
			
			if (_trans && _trans != transform)
			{
				// A candidate qualifies if it is on another team, is this man's current enemy, or
				// this unit is a fighter.
				if (temp_man.team != script_man.team || script_man.enemy == _trans || fighter)
				{
					height = Vector3.Distance(_trans.position, transform.position);
					
					if (height < dist)
					{
						// The line must first touch something whose root is the candidate. The
						// head is then kept as the aim point.
						bool cast = Physics.Linecast(transform.position + new Vector3(0, 1.8f, 0), temp_man.head.position, out hit);
					
						if (cast && hit.transform.root == _trans)
						{
							dist = height;
							temp = _trans;
							_target = temp_man.head;
						}
					}
				}
			}
		}
		
		if (temp)
		{
			script_bot.enemy = _target;
			script_bot.script_man_enemy = temp.GetComponent<sc_man_new>();
		}
	}

	void FindEnemy () 
	{
		if (script_man.weapon_current.type == 1)
		{
			Invoke("FindEnemyArcher", 2);
			return;
		}
		
		Invoke("FindEnemy", 2);
		
		// Team 0 melee units search only once an enemy has already been set on them.
		if (script_man.team == 0 && !script_man.enemy)
		{
			return;
		}
		
		RaycastHit hit;	
		Transform _trans = null;
		Transform _target = null;
		float height = 0;
		float dist = 30;
		
		// Busy or castle units look only 10 far.
		if (script_bot.other_doing || script_bot.castle)
		{
			dist = 10;
		}
		
		script_bot.enemy = null;
		
		for (int i = 0; i < script_game.team_units[script_bot.team_enemy]._transform.Count; i++)
		{
			_trans = script_game.team_units[script_bot.team_enemy]._transform[i];
			sc_man_new temp_man = _trans ? _trans.GetComponent<sc_man_new>() : null;
			
			if (_trans && _trans != transform)
			{
				if (temp_man.team != script_man.team || _trans == script_man.enemy || fighter)
				{
					height = Vector3.Distance(_trans.position, transform.position);
					
					if (height < dist)
					{
						bool cast = Physics.Linecast(transform.position + new Vector3(0, 1.8f, 0), _trans.position + new Vector3(0, 1.5f, 0), out hit);
					
						if (cast && hit.transform.root == _trans)
						{
							dist = height;
							_target = _trans;
						}
					}
				}
			}
		}
		
		if (_target)
		{
			script_bot.enemy = _target;
			script_bot.script_man_enemy = _target.GetComponent<sc_man_new>();
			
			// Finding a target switches from slot 0 to slot 1 when a second weapon exists.
			if (script_man.weapon.Count > 1 && script_man.weapon_index == 0)
			{
				script_man.WeaponSelect(1);
			}
		}
	}

	void FindNearEnemy () 
	{
		if (script_man.weapon.Count >= 3)
		{
			script_bot.weapon_current = 2;
		}
		
		script_man.team = 2;
		fighter = true;
	}
}
