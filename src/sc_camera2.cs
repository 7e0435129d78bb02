using UnityEngine;

/// <summary>
/// Follows target from the offset of the current view (0 far view, 1 zoom), turned by this
/// camera's own yaw and by rotate_y, its pitch. Off mobile the mouse turns the view.
/// </summary>
public class sc_camera2 : MonoBehaviour {
	public Transform target;
	public bool mobile;
	public int index = 2;
	public float rotate_y = 10;
	[SerializeField]
	Vector3[] offsets = new Vector3[] { new Vector3(0, 3, -12), new Vector3(0.6f, 1.8f, -1.5f), new Vector3(0, 2.2f, -4.5f) };
	[SerializeField]
	float sensitivity = 3;

	public void NextCamera (bool _active, int _index) {
		enabled = _active;
		index = Mathf.Clamp(_index, 0, offsets.Length - 1);
	}
	void LateUpdate () {
		float yaw = transform.eulerAngles.y;
		if (!mobile) {
			yaw += Input.GetAxis("Mouse X") * sensitivity;
			rotate_y = Mathf.Clamp(rotate_y - Input.GetAxis("Mouse Y") * sensitivity, -40, 60);
		}
		transform.rotation = Quaternion.Euler(rotate_y, yaw, 0);
		if (target) {
			transform.position = target.position + transform.rotation * offsets[index];
		}
	}
}
