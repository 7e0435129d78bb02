using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Titled by text: a row per clan and a row per town (building) of the selected clan;
/// select_num is the picked clan, select_num2 its picked town.
/// </summary>
public class gui_clan_towns : MonoBehaviour {
	[HideInInspector]
	public string text;
	[HideInInspector]
	public List<ClassClan> clan = new List<ClassClan>();
	[HideInInspector]
	public int select_num, select_num2;
	[SerializeField]
	Rect rect = new Rect(0, 0, 200, 30);

	public void Reset () {
		clan.Clear();
		select_num = 0;
		select_num2 = 0;
	}
	void OnGUI () {
		GUI.Label(rect, text);
		for (int i = 0; i < clan.Count; i++) {
			GUI.color = Color.white;
			if (i == select_num) {
				GUI.color = Color.yellow;
			}
			if (GUI.Button(new Rect(rect.x, rect.y + (i + 1) * rect.height, rect.width, rect.height), clan[i].name)) {
				select_num = i;
				select_num2 = 0;
			}
		}
		if (select_num < clan.Count) {
			for (int j = 0; j < clan[select_num].building.Count; j++) {
				GUI.color = Color.white;
				if (j == select_num2) {
					GUI.color = Color.yellow;
				}
				if (GUI.Button(new Rect(rect.x + rect.width, rect.y + (j + 1) * rect.height, rect.width, rect.height), clan[select_num].name + " " + (j + 1))) {
					select_num2 = j;
				}
			}
		}
		GUI.color = Color.white;
	}
}
