using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Scene controller on the "Game" object: spawns units from the unit prefab, keeps the lists of
/// living and dead units per team, holds the shared sounds, and flies the arrows of archers.
/// </summary>
public class sc_game : MonoBehaviour {
	public List<Transform> units = new List<Transform>();
	public ClassTeamUnits[] team_units;
	public List<Transform> death_units = new List<Transform>();
	public List<Transform> animals = new List<Transform>();
	public bool pause;
	public bool restart;
	public bool navmesh;
	public bool add_money_kill;
	public Transform input;
	public Transform _camera;
	public Transform player;
	public Color[] color_hair;
	public LayerMask layer_mask_kick;
	public AudioClip sound_weapon;
	public AudioClip[] sound_man_attack;
	public AudioClip[] sound_woman_attack;
	public AudioClip[] sound_man_damage;
	public AudioClip[] sound_woman_damage;
	public AudioClip[] sound_man_death;
	public AudioClip[] sound_woman_death;
	public AudioClip[] sound_release_bow;
	public AudioClip[] sound_shot_bow;
	public ClassSound[] sound_damage;
	public ClassSound[] sound_shield_damage;
	
	[SerializeField] private Transform man;
	private sc_info script_info;
	
	void Awake () {
		script_info = GameObject.Find("Info").GetComponent<sc_info>();
	}
	
	void Start () {
		// The castle battle reads its defence points before the first soldiers take their posts.
		sc_fight script_fight = FindObjectOfType(typeof(sc_fight)) as sc_fight;
		if(script_fight && script_fight.castle){
			script_fight.LoadCastleOpt();
		}
	}
	
	/// <summary>
	/// With no unit given, the clan's unit type is spawned. body_random is a random body of armor
	/// slot 1, set before the fighter's Start dresses it. The player loses its bot components.
	/// </summary>
	public Transform CreateUnit(ClassGlobalUnit _unit, int _clan, int _type, Vector3 _position, Vector3 _euler, bool _player, int _team){
		if(_unit == null){
			_unit = script_info.clan[_clan].units[_type];
		}
		Transform _ob = Instantiate(man, _position, Quaternion.Euler(_euler)) as Transform;
		sc_man_new script_man = _ob.GetComponent<sc_man_new>();
		script_man.unit = _unit;
		script_man.team = _team;
		script_man.player = _player;
		script_man.body_random = _unit.armor[1].value[Random.Range(0, _unit.armor[1].value.Length)];
		if(_player){
			if(_ob.GetComponent<sc_bot_new>()){
				Destroy(_ob.GetComponent<sc_bot_new>());
			}
			if(_ob.GetComponent<sc_solder>()){
				Destroy(_ob.GetComponent<sc_solder>());
			}
			if(_ob.GetComponent<sc_warder>()){
				Destroy(_ob.GetComponent<sc_warder>());
			}
			if(_ob.GetComponent<sc_bot>()){
				Destroy(_ob.GetComponent<sc_bot>());
			}
			player = _ob;
			if(GetComponent<sc_player>()){
				GetComponent<sc_player>().SetPlayer(_ob);
			}
		}
		return _ob;
	}
	
	public void AddExperience(int _num){
		if(GetComponent<sc_player>()){
			GetComponent<sc_player>().AddExperience(_num);
		}
	}
	
	/// <summary>
	/// Item 0 is an empty slot; sc_info.AddInventory keeps the inventory within max_inventory.
	/// </summary>
	public void AddToInventoryDeath(int _index){
		if(_index > 0){
			script_info.AddInventory(_index);
		}
	}
	
	/// <summary>
	/// The arrow leaves _position along _euler, turned aside by up to 5 degrees at accuracy 0, and
	/// by a tenth of that at accuracy 90.
	/// </summary>
	public void AttackArcher(sc_man_new _shooter, Vector3 _position, Vector3 _euler, int _power, int _accuracy){
		float spread = 5.0f / (1 + _accuracy / 10.0f);
		GameObject _ob = new GameObject("arrow");
		_ob.transform.position = _position;
		_ob.transform.eulerAngles = _euler + new Vector3(Random.Range(-spread, spread), Random.Range(-spread, spread), 0);
		sc_arrow script_arrow = _ob.AddComponent<sc_arrow>();
		script_arrow.shooter = _shooter;
		script_arrow.power = _power;
	}
	
	/// <summary>
	/// An arrow hits: an enemy fighter or a hunted animal takes its power, a score target counts one
	/// more hit.
	/// </summary>
	public void HitTarget(Transform _shooter, Transform _bullet, Transform _hit){
		sc_man_new script_man = _hit.GetComponent<sc_man_new>();
		sc_man_new script_shooter = _shooter.GetComponent<sc_man_new>();
		int power = _bullet.GetComponent<sc_arrow>().power;
		if(script_man && script_man.team != script_shooter.team){
			script_man.Damage(power, _bullet.position, 1, script_shooter);
		}else if(_hit.GetComponent<sc_animal>()){
			_hit.GetComponent<sc_animal>().Damage(power);
		}else if(_hit.GetComponent<sc_object_score>()){
			_hit.GetComponent<sc_object_score>().score++;
		}
		Destroy(_bullet.gameObject);
	}
	
	public void DestroyShield(Transform _shield){
		Destroy(_shield.gameObject);
	}
	
	public void WeaponSelect(Vector3 _position){
		AudioSource.PlayClipAtPoint(sound_weapon, _position, 1);
	}
	
	public void PlayerDeath(){
		if(GetComponent<sc_player>()){
			GetComponent<sc_player>().PlayerDeath();
		}
	}
	
	public void Save(){
		script_info.Save();
	}
	
	public void ResetSave(){
		PlayerPrefs.SetInt("save", 0);
	}
	
	/// <summary>
	/// Clears the battlefield for a new battle: living units and corpses are removed.
	/// </summary>
	public void Restart(){
		for(int i = 0; i < units.Count; i++){
			Destroy(units[i].gameObject);
		}
		for(int i = 0; i < death_units.Count; i++){
			if(death_units[i]){
				Destroy(death_units[i].gameObject);
			}
		}
		units.Clear();
		death_units.Clear();
		for(int i = 0; i < team_units.Length; i++){
			team_units[i]._transform.Clear();
		}
		if(GetComponent<sc_player>()){
			GetComponent<sc_player>().ResetPlayer();
		}
		player = null;
		restart = false;
	}
}
