using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Orders of a clan (sc_info.clan_ai[clan]) to its lords: the armies of the clan on the map other
/// than the player's.
/// </summary>
[System.Serializable]
public class ClassClanAI {
    public int clan;
    public int lords_count;

    /// <summary>
    /// Sends up to lords_count lords to _target, or to _point without one; with _defence they stay
    /// inside the target town.
    /// </summary>
    public void Attack (Vector3 _point, bool _defence, sc_global_unit _target) {
        Send(lords_count, _point, _defence, _target);
    }

    /// <summary>
    /// Calls all the lords back into the clan's first town, when it has one.
    /// </summary>
    public void AttackFalse () {
        Transform[] unit = GameObject.Find("Game").GetComponent<sc_global_game>().unit;
        List<int> building = GameObject.Find("Info").GetComponent<sc_info>().clan[clan].building;
        if (building.Count > 0) {
            Send(unit.Length, Vector3.zero, true, unit[building[0]].GetComponent<sc_global_unit>());
        }
    }

    void Send (int _count, Vector3 _point, bool _defence, sc_global_unit _target) {
        Transform[] unit = GameObject.Find("Game").GetComponent<sc_global_game>().unit;
        Transform target = null;
        if (_target) {
            target = _target.transform;
        }
        for (int i = 1; i < unit.Length && _count > 0; i++) {
            if (unit[i] && unit[i].GetComponent<sc_global_move>() && unit[i].GetComponent<sc_global_unit>().global_unit.clan == clan) {
                unit[i].GetComponent<sc_global_move>().Go(_point, target);
                unit[i].GetComponent<sc_global_move>().defence = _defence;
                _count--;
            }
        }
    }
}
