using UnityEngine;

/// <summary>
/// Text the player types in.
/// </summary>
public class gui_mobile_label : MonoBehaviour {
	public string text;
	[SerializeField]
	Rect rect = new Rect(0, 0, 100, 30);

	void OnGUI () {
		text = GUI.TextField(rect, text);
	}
}
