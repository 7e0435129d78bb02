using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Marker of a fight on the map; the armies in unit point to it through their fight field.
/// </summary>
public class sc_global_fight : MonoBehaviour {
    public List<sc_global_unit> unit = new List<sc_global_unit>();

    public void End () {
        for (int i = 0; i < unit.Count; i++) {
            if (unit[i] && unit[i].fight == transform) {
                unit[i].fight = null;
            }
        }
        Destroy(gameObject);
    }
}
