/*
 * Runs one battle scene. Three seconds after start it builds one spawn entry per soldier for two
 * teams, taken either from the map groups held by sc_fight_info or from a fixed test roster. It
 * then splits fight_scale between the two sides and queues the chosen entries in FU. Each frame
 * CreateFight takes at most one entry from FU and places it in a jittered grid around its team's
 * spawn point; fight_sit tracks each team's grid cursor and quota. DeathUnit and AddExperience
 * write deaths and experience back into the shared global unit records. Once the queue is empty
 * and one team has no live units, UpdateSolders settles losses, opens the result window and sets
 * restart until Restart resets the state.
 */
using UnityEngine;
using System.Collections.Generic;

public class sc_fight : MonoBehaviour {

    /// <summary>
    /// When set, CreateFight gives spawned bots castle defence settings, LoadFightUnits fixes the
    /// team side instead of choosing it at random, and the near-fight spawn points are ignored.
    /// </summary>
    public bool castle;
    public bool can_attack;

    [SerializeField]
    private Transform input_ob;
    [SerializeField]
    private AudioSource audio_horn;
    [SerializeField]
    private Transform[] spawn_unit;
    [SerializeField]
    private Transform[] spawn_near_fight;
    [SerializeField]
    private ClassInt[] spawn_combination;
    /// <summary>
    /// Per-team spawn state indexed by team 0 or 1: quota count_max, attempts made in count, grid
    /// width scr_count, grid cursor pos, and a create flag that is set once the quota is reached.
    /// </summary>
    public ClassFS[] fight_sit;

    /// <summary>
    /// Collects the global unit record of each logged death, per team; SaveUnits compares the team
    /// 1 total with unit_start_count_1.
    /// </summary>
    public ClassAutoFightUnit unit_loss;
    public int unit_count_0;
    public int unit_count_1;
    /// <summary>
    /// Both are set by the first CalculateUnits call while they are still zero, so later recounts
    /// keep the starting totals.
    /// </summary>
    public int unit_start_count_0;
    public int unit_start_count_1;

    private sc_game script_game;
    private sc_info script_info;
    private sc_exit_arrow script_arrow;
    private sc_fight_info script_fi;
    [SerializeField]
    private windows script_windows;

    public int archer_num;
    public int sworder_num;
    public int attack_num;

    /// <summary>
    /// Spawn queue that CreateFight consumes from the front. CreateFightUnits adds all team 0
    /// entries before team 1, so team 0 soldiers appear first.
    /// </summary>
    public List<ClassFU> FU = new List<ClassFU>();
    /// <summary>
    /// One entry per soldier before scaling; only the first unit_0_scale and unit_1_scale entries
    /// reach FU.
    /// </summary>
    public List<ClassFU> FU_all_0 = new List<ClassFU>();
    public List<ClassFU> FU_all_1 = new List<ClassFU>();
    public List<ClassGlobalUnit> unit_0 = new List<ClassGlobalUnit>();
    public List<ClassGlobalUnit> unit_1 = new List<ClassGlobalUnit>();

    public List<Vector3> points_archer = new List<Vector3>();
    public List<Vector3> points_sworder = new List<Vector3>();
    public List<Vector3> points_attack = new List<Vector3>();

    /// <summary>
    /// Total soldiers on the field for both teams together; Awake replaces the inspector value with
    /// the saved setting, or with 20 when none is saved.
    /// </summary>
    public int fight_scale = 50;
    public int unit_all_scale = 50;
    public int unit_0_scale = 25;
    public int unit_1_scale = 25;

    /// <summary>
    /// Grid spacing between spawned soldiers; each soldier is also jittered by up to half a step on
    /// x and z.
    /// </summary>
    public float step = 2;

    /// <summary>
    /// Frame counter; with fight_timer_max 2, one soldier spawns every second frame.
    /// </summary>
    public int fight_timer;
    public int fight_timer_max = 2;
    public int tactic_team;

    public bool winner;
    public bool restart;
    /// <summary>
    /// Set on the first player death so that DeathUnit ignores any later report for the player.
    /// </summary>
    private bool player_loss;

    private bool near_fight;

    public bool update_solders = true;

    private string text;

    void Awake () {
        script_game = GameObject.Find("Game").GetComponent<sc_game>();
        script_info = GameObject.Find("Info").GetComponent<sc_info>();
        script_arrow = GameObject.Find("target_arrow").GetComponent<sc_exit_arrow>();
        if (GameObject.Find("FightInfo")) {
            script_fi = GameObject.Find("FightInfo").GetComponent<sc_fight_info>();
        }

        if (PlayerPrefs.HasKey("fight_scale")) {
            fight_scale = PlayerPrefs.GetInt("fight_scale");
        } else {
            fight_scale = 20;
        }
        // Any value other than 1, including a missing key, leaves near_fight false.
        if (PlayerPrefs.GetInt("near_fight") == 1) {
            near_fight = true;
        }

        if (script_fi) {
            tactic_team = script_fi.team;
        } else {
            tactic_team = 1;
        }
    }

    void Start () {
        // AddUnits runs after a 3 s delay, and it also plays the horn.
        Invoke("AddUnits", 3);
        if (script_fi) {
            // The window script gets references to the same group lists that LoadFightUnits reads.
            script_windows.global_unit_0 = script_fi.FU_0;
            script_windows.global_unit_1 = script_fi.FU_1;
        }
    }

    void Update () {
        // Key handlers: Y kills random team 0 units, U kills team 1 units, and P spawns two units
        // at the first two spawn points.
        if (Input.GetKeyUp(KeyCode.Y)) {
            Damage0();
        }
        if (Input.GetKeyUp(KeyCode.U)) {
            Damage1();
        }
        if (Input.GetKeyUp(KeyCode.P)) {
            script_game.CreateUnit(null, 1, 3, spawn_unit[0].position, spawn_unit[0].eulerAngles, true, 0);
            script_game.CreateUnit(null, 1, 0, spawn_unit[1].position, spawn_unit[1].eulerAngles, false, 1);
        }
        // Keeps the exit arrow aimed at a live team 1 unit, picking a random one whenever its
        // target is empty or destroyed.
        if (script_arrow && !script_arrow.target && script_game.team_units[1]._transform.Count > 0) {
            script_arrow.target = script_game.team_units[1]._transform[Random.Range(0, script_game.team_units[1]._transform.Count)];
        }
        // The end-of-fight check only runs when map data exists, so a test fight never finishes on
        // its own.
        if (script_fi && update_solders) {
            UpdateSolders();
        }
        CreateFight();
    }

    public void AddUnits () {
        if (audio_horn) {
            audio_horn.Play();
        }
        if (script_fi) {
            LoadFightUnits();
        } else {
            LoadTestUnits(100, 100, false, true, false);
        }
    }

    /// <summary>
    /// Called every frame from Update. Once fight_timer reaches fight_timer_max it pops FU[0], and
    /// it spawns that soldier only if the team's quota is not yet met.
    /// </summary>
    void CreateFight () {
        if (FU.Count > 0) {
            fight_timer++;
            if (fight_timer >= fight_timer_max) {
                ClassFU fu = FU[0];
                ClassFS fs = fight_sit[fu.team];
                sc_man_new script_man = null;
                if (fs.count < fs.count_max) {
                    // Centers the grid on the spawn point. With step 2 and scr_count 4,
                    // start_point is 4, so columns pos.x 0 to 4 land at offsets -4, -2, 0, 2 and
                    // 4, each with jitter within ±1.
                    float start_point = ((float)fs.scr_count * step) / 2;
                    Vector3 pos = fu.point.position + new Vector3(-start_point, 0, -start_point) +
                    new Vector3(fs.pos.x * step + Random.Range(-(step / 2), step / 2), 0, fs.pos.y * step + Random.Range(-(step / 2), step / 2));
                    RaycastHit hit;
                    // Snaps the position onto the collider below by casting down 500 units from
                    // 200 above; if the ray misses, the unsnapped height is kept.
                    if (Physics.Raycast(pos + new Vector3(0, 200, 0), Vector3.down, out hit, 500)) {
                        pos = hit.point;
                    }
                    Transform _ob = script_game.CreateUnit(fu.unit, 0, 0, pos, fu.point.eulerAngles, fu.player, fu.team);
                    script_man = _ob.GetComponent<sc_man_new>();
                    sc_bot_new bot_script = null;
                    if (_ob.GetComponent<sc_bot_new>()) {
                        bot_script = _ob.GetComponent<sc_bot_new>();
                    }
                    script_man.script_fight = this;
                    script_man.fight_unit = fu;
                    // In castle fights every spawned bot of either team defends. Its tactic team
                    // is the opposite of script_fi.team, because Abs(team - 1) turns 0 into 1 and
                    // 1 into 0.
                    if (castle) {
                        if (bot_script) {
                            bot_script.castle = true;
                            if (script_fi) {
                                bot_script.tactic_team = Mathf.Abs(script_fi.team - 1);
                            } else {
                                bot_script.tactic_team = 1;
                            }
                            bot_script.tactic_defence = true;
                            bot_script.script_fight = this;
                        }
                    }
                }
                // The cursor advances even when no soldier was spawned. pos.x wraps to 0 only
                // after it passes scr_count, so each row holds scr_count + 1 soldiers.
                fs.count++;
                fs.pos.x++;
                if (fs.pos.x > fs.scr_count) {
                    fs.pos.x = 0;
                    fs.pos.y++;
                }
                FU.RemoveAt(0);
                text = script_man.unit.name;
                fight_timer = 0;
                if (fs.count >= fs.count_max) {
                    fs.create = true;
                }
            }
        }
    }

    void LoadFightUnits () {
        // Enables the fight input object; Restart disables it again.
        input_ob.gameObject.SetActive(true);

        // Picks a random spawn combination and then one of its slots for team 0; team 1 takes the
        // other slot, since Abs(x - 1) swaps 0 and 1.
        int _combination = Random.Range(0, spawn_combination.Length);
        int _spawn0 = Random.Range(0, spawn_combination[_combination].value.Length);
        if (castle) {
            _spawn0 = script_fi.team;
        }
        int _spawn1 = Mathf.Abs(_spawn0 - 1);

        // Expands each map group's unit types into FU_all_0, adding the same ClassFU instance once
        // for each soldier in the type's count.
        for (int i = 0; i < script_fi.FU_0.Count; i++) {
            for (int i2 = 0; i2 < script_fi.FU_0[i].unit.Count; i2++) {
                ClassGlobalTypeUnit unit = script_fi.FU_0[i].unit[i2];
                ClassFU fu = new ClassFU();
                fu.global_unit = unit;
                if (near_fight && !castle) {
                    fu.point = spawn_near_fight[0];
                } else {
                    fu.point = spawn_unit[spawn_combination[_combination].value[_spawn0]];
                }
                fu.team = 0;
                // Looks up the unit template by the clan and type stored in the global record.
                fu.unit = script_info.clan[unit.clan].units[unit.type];
                for (int i3 = 0; i3 < script_fi.FU_0[i].unit[i2].count; i3++) {
                    FU_all_0.Add(fu);
                }
            }
        }
        for (int i = 0; i < script_fi.FU_1.Count; i++) {
            for (int i2 = 0; i2 < script_fi.FU_1[i].unit.Count; i2++) {
                ClassGlobalTypeUnit unit = script_fi.FU_1[i].unit[i2];
                ClassFU fu = new ClassFU();
                fu.global_unit = unit;
                if (near_fight && !castle) {
                    fu.point = spawn_near_fight[1];
                } else {
                    fu.point = spawn_unit[spawn_combination[_combination].value[_spawn1]];
                }
                fu.team = 1;
                fu.unit = script_info.clan[unit.clan].units[unit.type];
                for (int i3 = 0; i3 < script_fi.FU_1[i].unit[i2].count; i3++) {
                    FU_all_1.Add(fu);
                }
            }
        }

        // Splits fight_scale in proportion to army sizes, then gives each side at least one fifth,
        // then caps each side at the soldiers it actually has. For example, fight_scale 20 with 90
        // against 3 soldiers gives 19 and 1. The one-fifth floor lifts team 1 to 4 and drops team
        // 0 to 16. The cap then sets team 1 to 3 and team 0 to 17.
        unit_all_scale = FU_all_0.Count + FU_all_1.Count;
        float _divider = (float)fight_scale / unit_all_scale;
        unit_0_scale = (int)(FU_all_0.Count * _divider);
        unit_1_scale = fight_scale - unit_0_scale;

        if (unit_0_scale < fight_scale / 5) {
            unit_0_scale = fight_scale / 5;
            unit_1_scale = fight_scale - unit_0_scale;
        }
        if (unit_1_scale < fight_scale / 5) {
            unit_1_scale = fight_scale / 5;
            unit_0_scale = fight_scale - unit_1_scale;
        }

        if (FU_all_0.Count < unit_0_scale) {
            unit_0_scale = FU_all_0.Count;
            unit_1_scale = fight_scale - unit_0_scale;
        }
        if (FU_all_1.Count < unit_1_scale) {
            unit_1_scale = FU_all_1.Count;
            unit_0_scale = fight_scale - unit_1_scale;
        }

        // CreateFightUnits must run after the scales are final, because it copies them into the
        // fight_sit quotas.
        CreateFightUnits();
        CalculateUnits();
    }

    /// <summary>
    /// Builds a fixed fight when no sc_fight_info exists: _count_0 team 0 entries and _count_1 team
    /// 1 entries from hard-coded clan templates, with the first half of a side using unit 4 when
    /// that side's flag is set.
    /// </summary>
    void LoadTestUnits (int _count_0, int _count_1, bool _archer_p, bool _archer_e, bool _player_archer) {
        input_ob.gameObject.SetActive(true);

        int _combination = Random.Range(0, spawn_combination.Length);
        int _spawn0 = Random.Range(0, spawn_combination[_combination].value.Length);
        if (castle) {
            _spawn0 = 1;
        }
        int _spawn1 = Mathf.Abs(_spawn0 - 1);

        for (int i = 0; i < _count_0; i++) {
            ClassFU fu = new ClassFU();
            fu.global_unit = new ClassGlobalTypeUnit();
            fu.unit = new ClassGlobalUnit();
            fu.global_unit.clan = 1;
            fu.global_unit.type = 3;
            fu.global_unit.count = 10;
            // The first team 0 entry is marked lord; CreateFightUnits also gives that same entry
            // the player flag.
            if (i == 0) {
                fu.global_unit.lord = true;
            }
            if (_archer_p && i < _count_0 / 2) {
                // With _archer_p set, entry 0 takes clan 1 unit 4 only when _player_archer is also
                // set; otherwise it keeps clan 12 unit 3.
                if (i != 0 || (i == 0 && _player_archer)) {
                    fu.unit = script_info.clan[1].units[4];
                } else {
                    fu.unit = script_info.clan[12].units[3];
                }
            } else {
                fu.unit = script_info.clan[12].units[3];
            }
            if (near_fight && !castle) {
                fu.point = spawn_near_fight[0];
            } else {
                // Test teams use fixed spawn points: team 0 at index 1 and team 1 at index 0.
                fu.point = spawn_unit[1];
            }
            fu.team = 0;
            FU_all_0.Add(fu);
        }
        for (int i = 0; i < _count_1; i++) {
            ClassFU fu = new ClassFU();
            fu.global_unit = new ClassGlobalTypeUnit();
            fu.unit = new ClassGlobalUnit();
            fu.global_unit.clan = 1;
            fu.global_unit.type = 3;
            fu.global_unit.count = 10;
            if (_archer_e && i < _count_1 / 2) {
                fu.unit = script_info.clan[14].units[4];
            } else {
                fu.unit = script_info.clan[14].units[3];
            }
            if (near_fight && !castle) {
                fu.point = spawn_near_fight[1];
            } else {
                fu.point = spawn_unit[0];
            }
            fu.team = 1;
            FU_all_1.Add(fu);
        }

        unit_all_scale = FU_all_0.Count + FU_all_1.Count;
        float _divider = (float)fight_scale / unit_all_scale;
        unit_0_scale = (int)(FU_all_0.Count * _divider);
        unit_1_scale = fight_scale - unit_0_scale;

        if (unit_0_scale < fight_scale / 5) {
            unit_0_scale = fight_scale / 5;
            unit_1_scale = fight_scale - unit_0_scale;
        }
        if (unit_1_scale < fight_scale / 5) {
            unit_1_scale = fight_scale / 5;
            unit_0_scale = fight_scale - unit_1_scale;
        }

        if (FU_all_0.Count < unit_0_scale) {
            unit_0_scale = FU_all_0.Count;
            unit_1_scale = fight_scale - unit_0_scale;
        }
        if (FU_all_1.Count < unit_1_scale) {
            unit_1_scale = FU_all_1.Count;
            unit_0_scale = fight_scale - unit_1_scale;
        }

        // Ends without CalculateUnits, which reads script_fi, and script_fi is null on this path.
        CreateFightUnits();
    }

    /// <summary>
    /// Turns the scales into per-team quotas, then queues the first unit_0_scale team 0 entries
    /// followed by the first unit_1_scale team 1 entries.
    /// </summary>
    void CreateFightUnits () {
        if (FU_all_0.Count > unit_0_scale) {
            fight_sit[0].count_max = unit_0_scale;
        } else {
            fight_sit[0].count_max = FU_all_0.Count;
        }
        // Grid width is the ceiling of the square root of the quota: 16 gives 4 and 17 gives 5.
        fight_sit[0].scr_count = (int)Mathf.Ceil(Mathf.Sqrt(fight_sit[0].count_max));

        if (FU_all_1.Count > unit_1_scale) {
            fight_sit[1].count_max = unit_1_scale;
        } else {
            fight_sit[1].count_max = FU_all_1.Count;
        }
        fight_sit[1].scr_count = (int)Mathf.Ceil(Mathf.Sqrt(fight_sit[1].count_max));

        for (int i = 0; i < FU_all_0.Count; i++) {
            if (i < unit_0_scale) {
                // The first queued team 0 entry carries the player flag.
                if (i == 0) {
                    FU_all_0[i].player = true;
                }
                FU.Add(FU_all_0[i]);
            }
        }
        for (int i = 0; i < FU_all_1.Count; i++) {
            if (i < unit_1_scale) {
                FU.Add(FU_all_1[i]);
            }
        }
    }

    /// <summary>
    /// Records a death: the soldier's global record is logged as a loss for its team and its group
    /// count goes down by one. For the player, the count is left unchanged and only player_loss is
    /// set, so the death is logged once.
    /// </summary>
    public void DeathUnit (ClassFU _unit) {
        if (_unit.player && player_loss) {
            return;
        }
        if (_unit.team == 0) {
            unit_loss.unit_0.Add(_unit.global_unit);
        } else if (_unit.team == 1) {
            unit_loss.unit_1.Add(_unit.global_unit);
        }
        if (!_unit.player) {
            _unit.global_unit.count--;
        } else {
            player_loss = true;
        }
    }

    /// <summary>
    /// Experience is stored only for team 0; gains reported for team 1 are dropped.
    /// </summary>
    public void AddExperience (ClassFU _unit, int _exp) {
        if (_unit.team == 0) {
            _unit.global_unit.experience += _exp;
        }
    }

    /// <summary>
    /// Removes unit types whose count is zero or below from every map group on both sides, then
    /// recounts; it does nothing in a test fight.
    /// </summary>
    void CalculateLoss () {
        if (script_fi) {
            for (int i = 0; i < script_fi.FU_0.Count; i++) {
                for (int i2 = 0; i2 < script_fi.FU_0[i].unit.Count; i2++) {
                    if (script_fi.FU_0[i].unit[i2].count <= 0) {
                        script_fi.FU_0[i].unit.RemoveAt(i2);
                        // Steps back after RemoveAt so the element that shifted into this index is
                        // not skipped.
                        i2--;
                    }
                }
            }
            for (int i = 0; i < script_fi.FU_1.Count; i++) {
                for (int i2 = 0; i2 < script_fi.FU_1[i].unit.Count; i2++) {
                    if (script_fi.FU_1[i].unit[i2].count <= 0) {
                        script_fi.FU_1[i].unit.RemoveAt(i2);
                        i2--;
                    }
                }
            }
            CalculateUnits();
        }
    }
    /// <summary>
    /// Sums the remaining soldier counts per side after calling ColculateSolders on each group; it
    /// reads script_fi, so it needs map data.
    /// </summary>
    void CalculateUnits () {
        unit_count_0 = 0;
        unit_count_1 = 0;

        for (int i = 0; i < script_fi.FU_0.Count; i++) {
            script_fi.FU_0[i].ColculateSolders();
            for (int i2 = 0; i2 < script_fi.FU_0[i].unit.Count; i2++) {
                unit_count_0 += script_fi.FU_0[i].unit[i2].count;
            }
        }
        for (int i = 0; i < script_fi.FU_1.Count; i++) {
            script_fi.FU_1[i].ColculateSolders();
            for (int i2 = 0; i2 < script_fi.FU_1[i].unit.Count; i2++) {
                unit_count_1 += script_fi.FU_1[i].unit[i2].count;
            }
        }

        if (unit_start_count_0 == 0) {
            unit_start_count_0 = unit_count_0;
        }
        if (unit_start_count_1 == 0) {
            unit_start_count_1 = unit_count_1;
        }
    }

    void UpdateSolders () {
        // Checks for an outcome only once the spawn queue is empty and units exist, so the fight
        // cannot end while soldiers are still arriving. restart blocks any repeat until Restart
        // clears it.
        if (script_game.units.Count > 0 && FU.Count <= 0 && !restart && !script_game.restart) {
            if (script_game.team_units[0]._transform.Count <= 0 ||
                script_game.team_units[1]._transform.Count <= 0) {
                // If both teams are empty, the first branch applies and winner is false; winner is
                // true only when team 1 is wiped out.
                if (script_game.team_units[0]._transform.Count <= 0) {
                    winner = false;
                } else if (script_game.team_units[1]._transform.Count <= 0) {
                    winner = true;
                }
                CalculateLoss();
                script_windows.ActivateWindow(true, 26, 0, false, true);
                restart = true;
            }
        }
    }

    /// <summary>
    /// Resets the spawn state so another fight can be loaded: both grid cursors, spawn counts,
    /// create flags and per-role counters go back to zero.
    /// </summary>
    public void Restart () {
        input_ob.gameObject.SetActive(false);
        script_game.Restart();
        FU_all_0.Clear();
        FU_all_1.Clear();
        fight_sit[0].count = 0;
        fight_sit[1].count = 0;
        fight_sit[0].pos = Vector2.zero;
        fight_sit[1].pos = Vector2.zero;
        fight_sit[0].create = false;
        fight_sit[1].create = false;
        archer_num = 0;
        sworder_num = 0;
        attack_num = 0;
        restart = false;
    }

    public void SaveUnits () {
        script_game.Save();
        // Booty is granted only when the number of logged team 1 deaths equals the team 1 total
        // counted at the start.
        script_fi.booty.active = false;
        if (unit_start_count_1 == unit_loss.unit_1.Count) {
            script_fi.booty.active = true;
        }
        for (int i = 0; i < script_fi.FU_0.Count; i++) {
            ClassGlobalMapUnit gmu = script_fi.FU_0[i];
            // For each group on a side with no units left, saves under "start_loss" plus its index
            // the index of a random group from the other side.
            if (gmu.unit.Count <= 0) {
                PlayerPrefs.SetInt("start_loss" + gmu.index, script_fi.FU_1[Random.Range(0, script_fi.FU_1.Count)].index);
            }
        }
        for (int i = 0; i < script_fi.FU_1.Count; i++) {
            ClassGlobalMapUnit gmu = script_fi.FU_1[i];
            if (gmu.unit.Count <= 0) {
                PlayerPrefs.SetInt("start_loss" + gmu.index, script_fi.FU_0[Random.Range(0, script_fi.FU_0.Count)].index);
            }
        }
        script_info.SaveUnits(script_fi.FU_0);
        script_info.SaveUnits(script_fi.FU_1);
    }

    /// <summary>
    /// Random.Range(1, Count) excludes index 0, so the first team 0 unit is never picked.
    /// </summary>
    void Damage0 () {
        for (int i = 0; i < 10; i++) {
            if (script_game.team_units[0]._transform.Count > 1) {
                script_game.team_units[0]._transform[Random.Range(1, script_game.team_units[0]._transform.Count)].GetComponent<sc_man_new>().Damage(10000, Vector3.zero, 1, null);
            }
        }
    }
    
    /// <summary>
    /// Picks a random team 1 unit on each pass, so the same unit can be hit more than once.
    /// </summary>
    void Damage1 () {
        for (int i = 0; i < script_game.team_units[1]._transform.Count; i++) {
            if (script_game.team_units[1]._transform.Count > 0) {
                script_game.team_units[1]._transform[Random.Range(0, script_game.team_units[1]._transform.Count)].GetComponent<sc_man_new>().Damage(100000, Vector3.zero, 1, null);
            }
        }
    }

    /// <summary>
    /// Collects the world positions of the children of defence_points/point_archer, point_sworder
    /// and point_attack. Entries are appended, so a second call duplicates them.
    /// </summary>
    public void LoadCastleOpt () {
        Transform _par = transform.FindChild("defence_points").FindChild("point_archer");
        Transform _ps = transform.FindChild("defence_points").FindChild("point_sworder");
        Transform _pa = transform.FindChild("defence_points").FindChild("point_attack");

        for (int i = 0; i < _par.childCount; i++) {
            points_archer.Add(_par.GetChild(i).position);
        }

        for (int i = 0; i < _ps.childCount; i++) {
            points_sworder.Add(_ps.GetChild(i).position);
        }

        for (int i = 0; i < _pa.childCount; i++) {
            points_attack.Add(_pa.GetChild(i).position);
        }
    }

    void OnGUI () {
    }
}
