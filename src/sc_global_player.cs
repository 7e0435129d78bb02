using UnityEngine;

/// <summary>
/// The player on the world map: player is the army he leads (sc_global_game.unit[0]).
/// </summary>
public class sc_global_player : MonoBehaviour {
    public Transform player;
}
