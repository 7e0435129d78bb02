using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Grid of scale.x columns and scale.y rows over the object ids in objects; a pick selects the
/// cell and reports it through script_windows.SelectObject.
/// </summary>
public class gui_inventory : MonoBehaviour {
	[HideInInspector]
	public List<int> objects = new List<int>();
	public Vector2 scale = new Vector2(4, 3);
	[SerializeField]
	int index;
	[SerializeField]
	global_windows script_windows;
	[SerializeField]
	Rect rect = new Rect(0, 0, 60, 60);
	int select;

	public void Reset () {
		select = 0;
	}
	public void SelectObject () {
		script_windows.SelectObject(index, objects, select);
	}
	public void Sort () {
		for (int i = 1; i < objects.Count; i++) {
			int value = objects[i];
			int j = i - 1;
			while (j >= 0 && objects[j] > value) {
				objects[j + 1] = objects[j];
				j--;
			}
			objects[j + 1] = value;
		}
	}
	void OnGUI () {
		int columns = Mathf.Max(1, (int)scale.x);
		int cells = Mathf.Max(objects.Count, columns * (int)scale.y);
		for (int i = 0; i < cells; i++) {
			Rect cell = new Rect(rect.x + (i % columns) * rect.width, rect.y + (i / columns) * rect.height, rect.width, rect.height);
			if (i >= objects.Count) {
				GUI.Box(cell, "");
			}
			else if (GUI.Button(cell, objects[i].ToString())) {
				select = i;
				SelectObject();
			}
		}
	}
}
