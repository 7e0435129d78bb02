using UnityEngine;

/// <summary>
/// Button drawn down while pressed (set by code); a click raises down_pressed for one Update pass.
/// </summary>
public class gui_button_active : MonoBehaviour {
	public string text;
	[HideInInspector]
	public bool down_pressed, pressed;
	[SerializeField]
	Rect rect = new Rect(0, 0, 100, 30);

	void OnGUI () {
		if (GUI.Toggle(rect, pressed, text) != pressed) {
			down_pressed = true;
		}
	}
	void LateUpdate () {
		down_pressed = false;
	}
	void OnDisable () {
		down_pressed = false;
	}
}
