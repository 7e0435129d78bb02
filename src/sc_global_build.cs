using UnityEngine;

/// <summary>
/// A town's soldiers for hire, refilled every day from the units of the town's clan: recruits (its
/// first-level soldiers that can be trained on) and mercenaries (its trained soldiers).
/// </summary>
public class sc_global_build : MonoBehaviour {
    public ClassGlobalMapUnit recruit = new ClassGlobalMapUnit();
    public ClassGlobalMapUnit mercenary = new ClassGlobalMapUnit();
    [SerializeField]
    int recruit_max = 10, mercenary_max = 5;
    [SerializeField]
    sc_info script_info;

    /// <summary>
    /// Two recruits of each such type and, one day in three, a mercenary of each trained type, up
    /// to the maxima; a town in recruit mode 2 also hires one recruit into its own garrison.
    /// </summary>
    public void Refill () {
        ClassGlobalMapUnit town = GetComponent<sc_global_unit>().global_unit;
        ClassGlobalUnit[] units = script_info.clan[town.clan].units;
        for (int i = 0; i < units.Length; i++) {
            if (units[i].level == 1 && units[i].next_solder.Length > 0) {
                Add(recruit, town.clan, i, 2, recruit_max);
                if (town.recruit == 2) {
                    sc_global_unit.AddSolders(town, town.clan, i, 1);
                }
            } else if (units[i].level > 1 && Random.Range(0, 3) == 0) {
                Add(mercenary, town.clan, i, 1, mercenary_max);
            }
        }
    }

    void Add (ClassGlobalMapUnit _pool, int _clan, int _type, int _count, int _max) {
        if (_pool.unit_count + _count <= _max) {
            sc_global_unit.AddSolders(_pool, _clan, _type, _count);
        }
    }
}
