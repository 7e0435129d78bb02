using UnityEngine;

/// <summary>
/// Army (type 0) or town (type 1) on the world map. Its place is global_unit.position, which the
/// object follows; an army that reaches another unit meets it in HitUnit.
/// </summary>
public class sc_global_unit : MonoBehaviour {
    public ClassGlobalMapUnit global_unit = new ClassGlobalMapUnit();
    [HideInInspector]
    public Transform fight;
    [SerializeField]
    global_windows script_windows;
    [SerializeField]
    sc_global_game script_game;
    [SerializeField]
    sc_global_player script_player;
    [SerializeField]
    sc_info script_info;

    void Update () {
        transform.position = global_unit.position;
    }

    /// <summary>
    /// The player meets an enemy (respect -1): the fight preview (5), where a town he guards
    /// against that enemy fights on his side; a town at peace: the town menu (8). Another army
    /// meets an enemy town the player hides in: the defence prompt (10); any other enemy: a fight
    /// on the map; a town at peace that it was sent to defend: it hides there.
    /// </summary>
    public void HitUnit (Transform _target) {
        if (!_target) {
            return;
        }
        sc_global_unit unit = _target.GetComponent<sc_global_unit>();
        sc_global_unit player = script_player.player.GetComponent<sc_global_unit>();
        sc_global_move move = player.GetComponent<sc_global_move>();
        bool war = script_info.clan[global_unit.clan].respect[unit.global_unit.clan] == -1;
        if (this == player) {
            script_windows.unit_0.Clear();
            script_windows.unit_1.Clear();
            script_windows.unit_0.Add(this);
            script_windows.unit_1.Add(unit);
            sc_global_move enemy_move = unit.GetComponent<sc_global_move>();
            if (war && enemy_move && enemy_move.target && enemy_move.target == move.target) {
                script_windows.unit_0.Add(move.target.GetComponent<sc_global_unit>());
            }
            script_windows.unit_all_0.Clear();
            script_windows.unit_all_1.Clear();
            script_windows.unit_all_0.AddRange(script_windows.unit_0);
            script_windows.unit_all_1.AddRange(script_windows.unit_1);
            script_windows.global_unit_0 = this;
            script_windows.global_unit_1 = unit;
            if (war) {
                script_windows.ActivateWindow(true, 5);
            } else if (unit.global_unit.type == 1) {
                script_windows.ActivateWindow(true, 8);
            }
        } else if (war && unit.global_unit.type == 1 && move.hide && move.target == _target) {
            script_windows.global_unit_0 = player;
            script_windows.global_unit_1 = this;
            script_windows.ActivateWindow(true, 10);
        } else if (war) {
            script_game.AutoFight(this, unit);
        } else if (unit.global_unit.type == 1 && GetComponent<sc_global_move>().defence) {
            GetComponent<sc_global_move>().Hide(true, _target);
        }
    }

    /// <summary>
    /// Puts _count soldiers of clan _clan, type _type into the matching stack of _unit, or a new one.
    /// </summary>
    public static void AddSolders (ClassGlobalMapUnit _unit, int _clan, int _type, int _count) {
        for (int i = 0; i < _unit.unit.Count; i++) {
            if (_unit.unit[i].clan == _clan && _unit.unit[i].type == _type) {
                _unit.unit[i].count += _count;
                _unit.ColculateSolders();
                return;
            }
        }
        ClassGlobalTypeUnit stack = new ClassGlobalTypeUnit();
        stack.clan = _clan;
        stack.type = _type;
        stack.count = _count;
        _unit.unit.Add(stack);
        _unit.ColculateSolders();
    }

    /// <summary>
    /// One soldier of _unit's clan and type joins this unit, or the whole stack with _all.
    /// </summary>
    public void AddSoldersSingle (ClassGlobalTypeUnit _unit, bool _all) {
        int count = 1;
        if (_all) {
            count = _unit.count;
        }
        AddSolders(global_unit, _unit.clan, _unit.type, count);
    }

    public void RemoveSolders (int _index) {
        global_unit.unit[_index].count--;
        if (global_unit.unit[_index].count <= 0) {
            global_unit.unit.RemoveAt(_index);
        }
        global_unit.ColculateSolders();
    }

    /// <summary>
    /// A town moves from the building list of its old clan to that of the new one.
    /// </summary>
    public void NewClan (int _clan) {
        if (global_unit.type == 1) {
            script_info.clan[global_unit.clan].building.Remove(global_unit.index);
            script_info.clan[_clan].building.Add(global_unit.index);
        }
        global_unit.clan = _clan;
    }
}
