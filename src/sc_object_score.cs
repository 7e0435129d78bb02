using UnityEngine;

/// <summary>
/// Shooting target: sc_game.HitTarget adds a point for each arrow of the player that hits it, and
/// sc_forest pays out and resets it at 5.
/// </summary>
public class sc_object_score : MonoBehaviour {

    public int score;
}
