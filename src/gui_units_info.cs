using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One row per army, "name (soldiers)"; a pick is reported as list index to script_windows.
/// </summary>
public class gui_units_info : MonoBehaviour {
	[HideInInspector]
	public List<sc_global_unit> global_unit = new List<sc_global_unit>();
	[SerializeField]
	int index;
	[SerializeField]
	global_windows script_windows;
	[SerializeField]
	Rect rect = new Rect(0, 0, 200, 30);
	int select;

	public void Reset () {
		select = 0;
	}
	void OnGUI () {
		for (int i = 0; i < global_unit.Count; i++) {
			ClassGlobalMapUnit unit = global_unit[i].global_unit;
			GUI.color = Color.white;
			if (i == select) {
				GUI.color = Color.yellow;
			}
			if (GUI.Button(new Rect(rect.x, rect.y + i * rect.height, rect.width, rect.height), unit.name + " (" + unit.unit_count + ")")) {
				select = i;
				script_windows.SelectList(i, index);
			}
		}
		GUI.color = Color.white;
	}
}
