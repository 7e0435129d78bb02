using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Townsfolk of a street for its sc_man_collider markers: man holds the kinds (clan and unit type),
/// procent the indices into man to draw from, so an index listed more often comes more often.
/// </summary>
public class sc_path : MonoBehaviour {

    public ClassTownMan[] man;
    public List<int> procent = new List<int>();
}
