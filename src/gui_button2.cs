using UnityEngine;

/// <summary>
/// Screen button. A click raises down_pressed (and pressed, as a touch would) for one Update pass.
/// </summary>
public class gui_button2 : MonoBehaviour {
	public string text;
	[HideInInspector]
	public bool down_pressed, pressed;
	[SerializeField]
	Rect rect = new Rect(0, 0, 100, 30);

	void OnGUI () {
		if (GUI.Button(rect, text)) {
			down_pressed = true;
			pressed = true;
		}
	}
	void LateUpdate () {
		down_pressed = false;
		pressed = false;
	}
	void OnDisable () {
		LateUpdate();
	}
	public void EnabledFalse () {
		enabled = false;
		down_pressed = false;
	}
}
