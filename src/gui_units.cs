using UnityEngine;

/// <summary>
/// One row per stack of global_unit, "name (count)"; a pick is reported as list index to
/// script_windows.
/// </summary>
public class gui_units : MonoBehaviour {
	[HideInInspector]
	public ClassGlobalMapUnit global_unit;
	[HideInInspector]
	public int select_num;
	[SerializeField]
	int index;
	[SerializeField]
	global_windows script_windows;
	[SerializeField]
	sc_info script_info;
	[SerializeField]
	Rect rect = new Rect(0, 0, 200, 30);

	public void Reset () {
		select_num = 0;
	}
	void OnGUI () {
		if (global_unit == null) {
			return;
		}
		for (int i = 0; i < global_unit.unit.Count; i++) {
			ClassGlobalTypeUnit unit = global_unit.unit[i];
			GUI.color = Color.white;
			if (i == select_num) {
				GUI.color = Color.yellow;
			}
			if (GUI.Button(new Rect(rect.x, rect.y + i * rect.height, rect.width, rect.height), script_info.clan[unit.clan].units[unit.type].name + " (" + unit.count + ")")) {
				select_num = i;
				script_windows.SelectList(i, index);
			}
		}
		GUI.color = Color.white;
	}
}
