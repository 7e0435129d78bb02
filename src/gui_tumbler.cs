using UnityEngine;

/// <summary>
/// Switch: a click flips pressed and raises down_pressed for one Update pass.
/// </summary>
public class gui_tumbler : MonoBehaviour {
	public string text;
	public bool pressed;
	[HideInInspector]
	public bool down_pressed;
	[SerializeField]
	Rect rect = new Rect(0, 0, 100, 30);

	void OnGUI () {
		bool value = GUI.Toggle(rect, pressed, text);
		if (value != pressed) {
			pressed = value;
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
