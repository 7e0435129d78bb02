using UnityEngine;

/// <summary>
/// Touch stick in rect (screen GUI coordinates, y down). pressed while a touch is held on it; the
/// direction is the touch's offset from the centre, at most 1 long.
/// </summary>
public class in_joystick : MonoBehaviour {
	[HideInInspector]
	public bool pressed;
	[SerializeField]
	Rect rect = new Rect(20, 500, 200, 200);
	Vector2 direction;

	void Update () {
		pressed = false;
		direction = Vector2.zero;
		Touch[] touches = Input.touches;
		for (int i = 0; i < touches.Length; i++) {
			float x = touches[i].position.x - rect.x;
			float y = Screen.height - touches[i].position.y - rect.y;
			if (touches[i].phase != TouchPhase.Ended && x >= 0 && y >= 0 && x <= rect.width && y <= rect.height) {
				pressed = true;
				direction = new Vector2(x * 2 / rect.width - 1, y * 2 / rect.height - 1);
				float length = direction.magnitude;
				if (length > 1) {
					direction = new Vector2(direction.x / length, direction.y / length);
				}
				return;
			}
		}
	}
	public Vector2 GetDirection () {
		return direction;
	}
	void OnGUI () {
		GUI.Box(rect, "");
	}
}
