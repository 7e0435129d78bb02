using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// World-map controller: the map's armies and towns by index (unit[0] is the player), the days with
/// their income, war and peace between the clans, the battles fought on the map, and the notices
/// on screen (money, save, short help).
/// </summary>
public class sc_global_game : MonoBehaviour {
    public Transform[] unit;
    public List<ClassProfit> profit = new List<ClassProfit>();
    [HideInInspector]
    public sc_fight_info script_fight;
    [SerializeField]
    float day = 10;
    [SerializeField]
    int town_profit = 50, solder_pay = 2, attack_days = 3;
    [SerializeField]
    gui_label lab_money, lab_save, lab_help;
    [SerializeField]
    global_windows script_windows;
    [SerializeField]
    sc_info script_info;
    [SerializeField]
    sc_language language;

    float timer;
    float help_timer;

    void Start () {
        lab_money.enabled = false;
        lab_save.enabled = false;
        lab_help.gameObject.SetActive(false);
        // The map's data stays in sc_info across scene loads, so a unit that is already there takes
        // it back and armies and towns return from a battle as they left.
        for (int i = 0; i < unit.Length; i++) {
            sc_global_unit gu = unit[i].GetComponent<sc_global_unit>();
            if (i < script_info.global_unit.Count) {
                gu.global_unit = script_info.global_unit[i];
            } else {
                gu.global_unit.index = i;
                gu.global_unit.position = unit[i].position;
                gu.global_unit.ColculateSolders();
                script_info.global_unit.Add(gu.global_unit);
            }
        }
        script_info.Load();
        for (int i = 0; i < script_info.clan.Length; i++) {
            script_info.clan[i].building.Clear();
        }
        for (int i = 0; i < unit.Length; i++) {
            if (script_info.global_unit[i].type == 1) {
                script_info.clan[script_info.global_unit[i].clan].building.Add(i);
            }
        }
        Refill();
        if (GameObject.Find("FightInfo")) {
            script_fight = GameObject.Find("FightInfo").GetComponent<sc_fight_info>();
        }
        for (int i = 0; i < unit.Length; i++) {
            sc_global_unit gu = unit[i].GetComponent<sc_global_unit>();
            // A battle scene stores the winner's index under "start_loss" for each side it wiped out.
            if (PlayerPrefs.HasKey("start_loss" + i)) {
                int clan = script_info.global_unit[PlayerPrefs.GetInt("start_loss" + i)].clan;
                PlayerPrefs.DeleteKey("start_loss" + i);
                if (gu.global_unit.type == 1 && clan == script_info.global_unit[0].clan) {
                    TownLoss(gu);
                } else if (gu.global_unit.type == 1) {
                    Capture(gu, clan);
                }
            }
            if (gu.global_unit.type == 0 && i > 0 && gu.global_unit.unit.Count == 0) {
                Destroy(unit[i].gameObject);
            }
        }
        if (PlayerPrefs.GetInt("save") != 1) {
            script_windows.ActivateWindow(true, 27);
        } else if (script_fight && script_fight.booty.active && script_windows.window_num != 26) {
            script_windows.ActivateWindow(true, 14);
        }
    }

    void Update () {
        timer += Time.deltaTime;
        if (timer >= day) {
            timer = 0;
            Day();
        }
        // The short help of global_windows.Help shows for 3 s of real time, as windows stop the game.
        if (lab_help.gameObject.activeSelf) {
            lab_help.text = language.help_simple.language[language.language].text[script_windows.help_simple_index];
            help_timer += Time.unscaledDeltaTime;
            if (help_timer > 3) {
                help_timer = 0;
                lab_help.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// A day: a leading player is paid for each town of the clan, soldiers other than the lord are
    /// paid, the towns hire, and one day in attack_days a lord of another clan is sent against a
    /// town his clan is at war with.
    /// </summary>
    void Day () {
        ClassGlobalMapUnit player = script_info.global_unit[0];
        int money = 0;
        profit.Clear();
        if (player.king == 1) {
            for (int i = 0; i < script_info.clan[player.clan].building.Count; i++) {
                money += AddProfit(0, town_profit);
            }
        }
        if (player.unit_count > 1) {
            money += AddProfit(1, -(player.unit_count - 1) * solder_pay);
        }
        AddMoney(money, true);
        Refill();
        List<int> clans = new List<int>();
        List<sc_global_unit> towns = new List<sc_global_unit>();
        for (int i = 1; i < unit.Length; i++) {
            int clan = script_info.global_unit[i].clan;
            if (unit[i] && script_info.global_unit[i].type == 0 && clan != player.clan) {
                for (int j = 0; j < unit.Length; j++) {
                    if (unit[j] && script_info.global_unit[j].type == 1 && script_info.clan[clan].respect[script_info.global_unit[j].clan] == -1) {
                        clans.Add(clan);
                        towns.Add(unit[j].GetComponent<sc_global_unit>());
                    }
                }
            }
        }
        if (towns.Count > 0 && Random.Range(0, attack_days) == 0) {
            int attack = Random.Range(0, towns.Count);
            script_info.clan_ai[clans[attack]].lords_count = 1;
            script_info.clan_ai[clans[attack]].Attack(Vector3.zero, false, towns[attack]);
        }
    }

    int AddProfit (int _type, int _money) {
        ClassProfit item = new ClassProfit();
        item.type = _type;
        item.money = _money;
        profit.Add(item);
        return _money;
    }

    void Refill () {
        for (int i = 0; i < unit.Length; i++) {
            if (unit[i] && unit[i].GetComponent<sc_global_build>()) {
                unit[i].GetComponent<sc_global_build>().Refill();
            }
        }
    }

    public void Pause (bool _active, int _time) {
        Time.timeScale = 1;
        if (_active) {
            Time.timeScale = _time;
        }
    }

    public void VisualSave () {
        lab_save.text = language.global_menu.language[language.language].text[4];
        lab_save.enabled = true;
        Invoke("SaveVisualFalse", 2);
    }

    void SaveVisualFalse () {
        lab_save.enabled = false;
    }

    public void MoneyVisualFalse () {
        lab_money.enabled = false;
    }

    /// <summary>
    /// With _draw the change shows for 3 s, a gain in yellow with "+", a loss in red.
    /// </summary>
    public void AddMoney (int _money, bool _draw) {
        script_info.money += _money;
        if (_draw && _money != 0) {
            lab_money.text = _money.ToString();
            lab_money.gui_style.normal.textColor = Color.red;
            if (_money > 0) {
                lab_money.text = "+" + _money;
                lab_money.gui_style.normal.textColor = Color.yellow;
            }
            lab_money.enabled = true;
            CancelInvoke("MoneyVisualFalse");
            Invoke("MoneyVisualFalse", 3);
        }
    }

    void FightInfo () {
        if (!script_fight) {
            GameObject info = new GameObject("FightInfo");
            script_fight = info.AddComponent<sc_fight_info>();
            DontDestroyOnLoad(info);
        }
    }

    /// <summary>
    /// Booty of a won fight against unit_1: 10 per soldier and level, and one item from a random
    /// armor slot of each enemy stack.
    /// </summary>
    public void Booty () {
        FightInfo();
        ClassBooty booty = script_fight.booty;
        booty.active = false;
        booty.money = 0;
        booty.objects.Clear();
        for (int i = 0; i < script_windows.unit_1.Count; i++) {
            List<ClassGlobalTypeUnit> stacks = script_windows.unit_1[i].global_unit.unit;
            for (int j = 0; j < stacks.Count; j++) {
                ClassGlobalUnit type = script_info.clan[stacks[j].clan].units[stacks[j].type];
                booty.money += stacks[j].count * type.level * 10;
                int[] items = type.armor[Random.Range(0, type.armor.Length)].value;
                int item = items[Random.Range(0, items.Length)];
                if (item > 0) {
                    booty.objects.Add(item);
                }
            }
        }
    }

    /// <summary>
    /// Battle scene for unit_0 against unit_1: the field (3), or the castle (2) when a town fights.
    /// team is the spawn side of team 0 in a castle: 0 attacking a town, 1 defending one.
    /// </summary>
    public void SetLandscape () {
        FightInfo();
        script_windows.level = 3;
        script_fight.team = 0;
        Side(script_windows.unit_0, script_fight.FU_0, 1);
        Side(script_windows.unit_1, script_fight.FU_1, 0);
    }

    void Side (List<sc_global_unit> _units, List<ClassGlobalMapUnit> _fu, int _team) {
        _fu.Clear();
        for (int i = 0; i < _units.Count; i++) {
            _fu.Add(_units[i].global_unit);
            if (_units[i].global_unit.type == 1) {
                script_windows.level = 2;
                script_fight.team = _team;
                script_fight.type_castle = _units[i].global_unit.castle;
            }
        }
    }

    /// <summary>
    /// The clan of _unit goes to war with the clans of _units, without a notice (the fight goes on).
    /// </summary>
    public void DeclareWar (sc_global_unit _unit, List<sc_global_unit> _units) {
        for (int i = 0; i < _units.Count; i++) {
            Respect(_unit.global_unit.clan, _units[i].global_unit.clan, -1);
        }
    }

    public void DeclareWarSingle (int _clan_0, int _clan_1) {
        Respect(_clan_0, _clan_1, -1);
        Notice(0, _clan_0, _clan_1);
    }

    /// <summary>
    /// _clan_0 and its allies (respect 1) declare war on _clan_1.
    /// </summary>
    public void AddDeclareWar (int _clan_0, int _clan_1) {
        for (int i = 0; i < script_info.clan.Length; i++) {
            if (i == _clan_0 || script_info.clan[_clan_0].respect[i] == 1) {
                Respect(i, _clan_1, -1);
            }
        }
        Notice(0, _clan_0, _clan_1);
    }

    public void MakesPeaceSingle (int _clan_0, int _clan_1) {
        Respect(_clan_0, _clan_1, 0);
        Notice(1, _clan_0, _clan_1);
    }

    void Respect (int _clan_0, int _clan_1, int _respect) {
        if (_clan_0 != _clan_1) {
            script_info.clan[_clan_0].respect[_clan_1] = _respect;
            script_info.clan[_clan_1].respect[_clan_0] = _respect;
        }
    }

    void Notice (int _index, int _clan_0, int _clan_1) {
        script_windows.war_index = _index;
        script_windows.clan_0 = _clan_0;
        script_windows.clan_1 = _clan_1;
        script_windows.ActivateWindow(true, 7);
    }

    /// <summary>
    /// One round: every soldier of both sides strikes once (the dead strike too, both sides at the
    /// same time). Each dead soldier is one entry {clan, type} in unit_0 or unit_1 and is taken off
    /// his stack; the armies meet under a fight marker until the round ends.
    /// </summary>
    public ClassAutoFightUnit GlobalFight (List<sc_global_unit> _unit_0, List<sc_global_unit> _unit_1) {
        ClassAutoFightUnit dead = new ClassAutoFightUnit();
        List<ClassGlobalTypeUnit> stacks_0 = Stacks(_unit_0);
        List<ClassGlobalTypeUnit> stacks_1 = Stacks(_unit_1);
        int[] count_1 = Counts(stacks_1);
        Strike(stacks_0, Counts(stacks_0), stacks_1, dead.unit_1);
        Strike(stacks_1, count_1, stacks_0, dead.unit_0);
        if (_unit_1.Count > 0) {
            sc_global_fight fight = new GameObject("fight").AddComponent<sc_global_fight>();
            fight.transform.position = _unit_1[0].transform.position;
            fight.unit.AddRange(_unit_0);
            fight.unit.AddRange(_unit_1);
            for (int i = 0; i < fight.unit.Count; i++) {
                fight.unit[i].fight = fight.transform;
            }
        }
        return dead;
    }

    List<ClassGlobalTypeUnit> Stacks (List<sc_global_unit> _units) {
        List<ClassGlobalTypeUnit> stacks = new List<ClassGlobalTypeUnit>();
        for (int i = 0; i < _units.Count; i++) {
            stacks.AddRange(_units[i].global_unit.unit);
        }
        return stacks;
    }

    int[] Counts (List<ClassGlobalTypeUnit> _stacks) {
        int[] counts = new int[_stacks.Count];
        for (int i = 0; i < _stacks.Count; i++) {
            counts[i] = _stacks[i].count;
        }
        return counts;
    }

    /// <summary>
    /// Each soldier strikes a random living enemy: he hits with a chance of 50 + accuracy percent,
    /// and a hit kills with a chance of its damage over the enemy's health, the damage being
    /// power x 10 lessened by armor (x 100 / (100 + armor)).
    /// </summary>
    void Strike (List<ClassGlobalTypeUnit> _stacks, int[] _count, List<ClassGlobalTypeUnit> _enemy, List<ClassGlobalTypeUnit> _dead) {
        for (int i = 0; i < _stacks.Count; i++) {
            ClassGlobalUnit unit = script_info.clan[_stacks[i].clan].units[_stacks[i].type];
            for (int n = 0; n < _count[i]; n++) {
                int alive = 0;
                for (int e = 0; e < _enemy.Count; e++) {
                    alive += _enemy[e].count;
                }
                if (alive <= 0) {
                    return;
                }
                int select = Random.Range(0, alive);
                int t = 0;
                while (select >= _enemy[t].count) {
                    select -= _enemy[t].count;
                    t++;
                }
                ClassGlobalUnit enemy = script_info.clan[_enemy[t].clan].units[_enemy[t].type];
                float damage = unit.power * 1000f / (100 + script_info.CalculateArmor(enemy, false));
                if (Random.Range(0, 100) < 50 + unit.accuracy && Random.value * enemy.health < damage) {
                    _enemy[t].count--;
                    ClassGlobalTypeUnit man = new ClassGlobalTypeUnit();
                    man.clan = _enemy[t].clan;
                    man.type = _enemy[t].type;
                    man.count = 1;
                    _dead.Add(man);
                }
            }
        }
    }

    /// <summary>
    /// Takes empty stacks off the armies of both sides and armies without soldiers off the lists;
    /// a beaten army other than the player's leaves the map. A fallen lord keeps his stack and
    /// stands again when the fight is over, as the player in a battle (sc_fight.DeathUnit) is never
    /// lost. _fight, and with _end every marker of the armies in the fight, is ended.
    /// </summary>
    public void EndFight (List<sc_global_unit> _unit_0, List<sc_global_unit> _unit_1, List<sc_global_unit> _unit_all_0, List<sc_global_unit> _unit_all_1, Transform _fight, bool _end) {
        Clear(_unit_0);
        Clear(_unit_1);
        if (_end || _unit_0.Count == 0 || _unit_1.Count == 0) {
            Lords(_unit_all_0);
            Lords(_unit_all_1);
        }
        if (_fight) {
            _fight.GetComponent<sc_global_fight>().End();
        }
        if (_end) {
            EndFights(_unit_all_0);
            EndFights(_unit_all_1);
        }
    }

    void Clear (List<sc_global_unit> _units) {
        for (int i = _units.Count - 1; i >= 0; i--) {
            ClassGlobalMapUnit gu = _units[i].global_unit;
            for (int j = gu.unit.Count - 1; j >= 0; j--) {
                if (gu.unit[j].count <= 0 && !gu.unit[j].lord) {
                    gu.unit.RemoveAt(j);
                }
            }
            gu.ColculateSolders();
            if (gu.unit_count == 0) {
                if (gu.type == 0 && gu.index != 0) {
                    Destroy(_units[i].gameObject);
                }
                _units.RemoveAt(i);
            }
        }
    }

    void Lords (List<sc_global_unit> _units) {
        for (int i = 0; i < _units.Count; i++) {
            List<ClassGlobalTypeUnit> stacks = _units[i].global_unit.unit;
            for (int j = 0; j < stacks.Count; j++) {
                if (stacks[j].lord && stacks[j].count <= 0) {
                    stacks[j].count = 1;
                }
            }
            _units[i].global_unit.ColculateSolders();
        }
    }

    void EndFights (List<sc_global_unit> _units) {
        for (int i = 0; i < _units.Count; i++) {
            if (_units[i].fight) {
                _units[i].fight.GetComponent<sc_global_fight>().End();
            }
        }
    }

    /// <summary>
    /// A fight on the map without the player: rounds until a side is gone; a town left without
    /// soldiers goes to the attacker's clan.
    /// </summary>
    public void AutoFight (sc_global_unit _unit_0, sc_global_unit _unit_1) {
        List<sc_global_unit> side_0 = new List<sc_global_unit>();
        List<sc_global_unit> side_1 = new List<sc_global_unit>();
        side_0.Add(_unit_0);
        side_1.Add(_unit_1);
        List<sc_global_unit> all_0 = new List<sc_global_unit>(side_0);
        List<sc_global_unit> all_1 = new List<sc_global_unit>(side_1);
        int clan = _unit_0.global_unit.clan;
        DeclareWar(_unit_0, side_1);
        for (int i = 0; i < 1000 && side_0.Count > 0 && side_1.Count > 0; i++) {
            GlobalFight(side_0, side_1);
            EndFight(side_0, side_1, all_0, all_1, null, true);
        }
        if (side_1.Count == 0 && _unit_1.global_unit.type == 1) {
            Capture(_unit_1, clan);
        }
    }

    /// <summary>
    /// The player's side took _town: it joins the player's clan, and the window of the taken town
    /// (26) opens, followed by the booty.
    /// </summary>
    public void TownLoss (sc_global_unit _town) {
        Capture(_town, script_info.global_unit[0].clan);
        FightInfo();
        script_fight.booty.active = true;
        script_windows.global_town_loss = _town;
        script_windows.ActivateWindow(true, 26);
    }

    void Capture (sc_global_unit _town, int _clan) {
        _town.NewClan(_clan);
        // A taken town raises one town guard (clan 4), so its garrison is never empty: the garrison
        // window reads the town's selected stack every frame (gwn_units_town.cs:56).
        sc_global_unit.AddSolders(_town.global_unit, 4, 0, 1);
    }
}
