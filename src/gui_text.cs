/*
 * Draws text as a label in rect on every OnGUI pass.
 */
using UnityEngine;

public class gui_text : MonoBehaviour {
	public string text;
	[SerializeField]
	Rect rect = new Rect(0, 0, 100, 30);

	void OnGUI () {
		GUI.Label(rect, text);
	}
}
