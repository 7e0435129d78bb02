/*
 * Two serializable records: a unit with its map stack, side, team and point, and a counter with
 * position.
 */
using UnityEngine;

[System.Serializable]
public class ClassFU {
	public ClassGlobalUnit unit;
	public ClassGlobalTypeUnit global_unit;
	public bool player;
	public int team;
	public Transform point;
}

[System.Serializable]
public class ClassFS {
	public int count;
	public int count_max;
	public int scr_count;
	public Vector2 pos;
	public bool create;
}
