/*
 * Draws text as a label at rect, styled by gui_style, each GUI pass.
 */
using UnityEngine;

public class gui_label : MonoBehaviour {
	public string text;
	public GUIStyle gui_style = new GUIStyle();
	[SerializeField]
	Rect rect = new Rect(0, 0, 100, 30);

	void OnGUI () {
		GUI.Label(rect, text, gui_style);
	}
}
