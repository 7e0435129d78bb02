using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Game data kept across scene loads on the "Info" object: clans with their unit types, items,
/// models, the player's inventory, money and experience, the armies of the map, and their save
/// in PlayerPrefs.
/// </summary>
public class sc_info : MonoBehaviour 
{
	public ClassClan[] clan;
	public ClassObject[] objects;
	public Transform[] hand;
	public Transform[] hair;
	public Transform[] head;
	public ClassListInt[] weapon_anim;
	public List<int> inventory = new List<int>();
	public int max_inventory = 20;
	public int money = 1000;
	public int experience = 0;
	public int experience_max = 100;
	public int player_home = 0;
	public bool add_level = false;
	public int[] all_clans;
	public ClassClanAI[] clan_ai;
	public List<ClassGlobalMapUnit> global_unit = new List<ClassGlobalMapUnit>();

	public void AddInventory (int _index) 
	{
		if (inventory.Count < max_inventory)
		{
			inventory.Add(_index);
		}
	}

	public void AddMoney (int _money) 
	{
		money += _money;
	}

	/// <summary>
	/// Armor: the helmet, body and shoe of the unit's first choice in each slot, a missing shoe
	/// counting as shoe 101 as sc_man_new dresses it. Defence (_defence true): the shield's strength.
	/// </summary>
	public int CalculateArmor (ClassGlobalUnit _unit, bool _defence) 
	{
		if (_defence)
		{
			return (int)objects[_unit.armor[3].value[0]].info[0];
		}
		
		int shoe = _unit.armor[2].value[0];
		
		if (shoe == 0)
		{
			shoe = 101;
		}
		
		return (int)(objects[_unit.armor[0].value[0]].info[0] + objects[_unit.armor[1].value[0]].info[0] + objects[shoe].info[0]);
	}

	public void Save () 
	{
		string text = "";
		
		for (int i = 0; i < inventory.Count; i++)
		{
			text += inventory[i] + ",";
		}
		
		PlayerPrefs.SetString("inventory", text);
		PlayerPrefs.SetInt("money", money);
		PlayerPrefs.SetInt("experience", experience);
		PlayerPrefs.SetInt("experience_max", experience_max);
		PlayerPrefs.SetInt("player_home", player_home);
		PlayerPrefs.SetInt("add_level", add_level ? 1 : 0);
		
		for (int i = 0; i < clan.Length; i++)
		{
			text = "";
			
			for (int ii = 0; ii < clan[i].respect.Length; ii++)
			{
				text += clan[i].respect[ii] + ",";
			}
			
			PlayerPrefs.SetString("respect" + i, text);
		}
		
		SaveUnits(global_unit);
		PlayerPrefs.SetInt("save", 1);
	}

	/// <summary>
	/// Each army's stacks go under "unit" + its index as "clan,type,count,experience,experience_max;",
	/// its clan, king, recruit mode and place under "unit_map" + its index as "clan,king,recruit,x,y,z".
	/// </summary>
	public void SaveUnits (List<ClassGlobalMapUnit> _units) 
	{
		for (int i = 0; i < _units.Count; i++)
		{
			string text = "";
			
			for (int ii = 0; ii < _units[i].unit.Count; ii++)
			{
				ClassGlobalTypeUnit unit = _units[i].unit[ii];
				text += unit.clan + "," + unit.type + "," + unit.count + "," + unit.experience + "," + unit.experience_max + ";";
			}
			
			PlayerPrefs.SetString("unit" + _units[i].index, text);
			PlayerPrefs.SetString("unit_map" + _units[i].index, _units[i].clan + "," + _units[i].king + "," + _units[i].recruit + "," + _units[i].position.x + "," + _units[i].position.y + "," + _units[i].position.z);
		}
	}

	/// <summary>
	/// Reads back what Save wrote, when a save exists ("save" is 1), into these fields, the clans'
	/// respect, the names typed for a new game, and the armies and towns in global_unit. The start
	/// calls it before the map's armies exist, the map again once it has added them.
	/// </summary>
	public void Load () 
	{
		if (PlayerPrefs.GetInt("save") != 1)
		{
			return;
		}
		
		money = PlayerPrefs.GetInt("money", money);
		experience = PlayerPrefs.GetInt("experience", experience);
		experience_max = PlayerPrefs.GetInt("experience_max", experience_max);
		player_home = PlayerPrefs.GetInt("player_home", player_home);
		add_level = PlayerPrefs.GetInt("add_level") == 1;
		inventory.Clear();
		string[] items = PlayerPrefs.GetString("inventory").Split(',');
		
		for (int i = 0; i < items.Length; i++)
		{
			if (items[i] != "")
			{
				inventory.Add(int.Parse(items[i]));
			}
		}
		
		for (int i = 0; i < clan.Length; i++)
		{
			string[] respect = PlayerPrefs.GetString("respect" + i).Split(',');
			
			for (int ii = 0; ii < clan[i].respect.Length; ii++)
			{
				clan[i].respect[ii] = int.Parse(respect[ii]);
			}
		}
		
		if (global_unit.Count > 0)
		{
			global_unit[0].name = PlayerPrefs.GetString("player_name");
		}
		
		clan[0].name = PlayerPrefs.GetString("clan_name");
		
		for (int i = 0; i < global_unit.Count; i++)
		{
			if (PlayerPrefs.HasKey("unit" + global_unit[i].index))
			{
				string[] map = PlayerPrefs.GetString("unit_map" + global_unit[i].index).Split(',');
				global_unit[i].clan = int.Parse(map[0]);
				global_unit[i].king = int.Parse(map[1]);
				global_unit[i].recruit = int.Parse(map[2]);
				global_unit[i].position = new Vector3(float.Parse(map[3]), float.Parse(map[4]), float.Parse(map[5]));
				global_unit[i].unit.Clear();
				string[] stacks = PlayerPrefs.GetString("unit" + global_unit[i].index).Split(';');
				
				for (int ii = 0; ii < stacks.Length; ii++)
				{
					if (stacks[ii] != "")
					{
						string[] values = stacks[ii].Split(',');
						ClassGlobalTypeUnit unit = new ClassGlobalTypeUnit();
						unit.clan = int.Parse(values[0]);
						unit.type = int.Parse(values[1]);
						unit.count = int.Parse(values[2]);
						unit.experience = int.Parse(values[3]);
						unit.experience_max = int.Parse(values[4]);
						global_unit[i].unit.Add(unit);
					}
				}
				
				global_unit[i].ColculateSolders();
			}
		}
	}

	/// <summary>
	/// New game: the player's army (global_unit[0]) is the lord of clan 0 with four footmen, named
	/// by "player_name"; clan 0 is named by "clan_name" and takes the first town of the home clan,
	/// beside which the army starts.
	/// </summary>
	public void CreateGlobalUnits ()
	{
		ClassGlobalMapUnit player = global_unit[0];
		player.name = PlayerPrefs.GetString("player_name");
		player.clan = 0;
		player.king = 1;
		player.unit.Clear();
		ClassGlobalTypeUnit lord = new ClassGlobalTypeUnit();
		lord.count = 1;
		lord.lord = true;
		player.unit.Add(lord);
		ClassGlobalTypeUnit footman = new ClassGlobalTypeUnit();
		footman.type = 1;
		footman.count = 4;
		player.unit.Add(footman);
		player.ColculateSolders();
		clan[0].name = PlayerPrefs.GetString("clan_name");
		
		for (int i = 1; i < global_unit.Count; i++)
		{
			if (global_unit[i].type == 1 && global_unit[i].clan == player_home)
			{
				clan[player_home].building.Remove(i);
				clan[0].building.Add(i);
				global_unit[i].clan = 0;
				player.position = global_unit[i].position + new Vector3(0, 0, -3);
				break;
			}
		}
	}
}
