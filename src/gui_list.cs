using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Column of names (tinted by colors when given); a pick is reported as list index to script_windows.
/// </summary>
public class gui_list : MonoBehaviour {
	public List<string> names = new List<string>();
	public List<Color> colors = new List<Color>();
	[SerializeField]
	int index;
	[SerializeField]
	global_windows script_windows;
	[SerializeField]
	Rect rect = new Rect(0, 0, 200, 30);
	int select;

	public void Reset () {
		names.Clear();
		colors.Clear();
		select = 0;
	}
	void OnGUI () {
		for (int i = 0; i < names.Count; i++) {
			Color color = Color.white;
			if (i < colors.Count) {
				color = colors[i];
			}
			// Rows other than the selected one are drawn faded.
			if (i != select) {
				color.a = 0.6f;
			}
			GUI.color = color;
			if (GUI.Button(new Rect(rect.x, rect.y + i * rect.height, rect.width, rect.height), names[i])) {
				select = i;
				script_windows.SelectList(i, index);
			}
		}
		GUI.color = Color.white;
	}
}
