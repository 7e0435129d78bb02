/*
 * A slider from min to max whose position is kept in value, rounded to a whole number.
 */
using UnityEngine;

public class gui_slider : MonoBehaviour {
	public int value;
	[SerializeField]
	float min = 10, max = 100;
	[SerializeField]
	Rect rect = new Rect(0, 0, 100, 30);

	void OnGUI () {
		value = Mathf.RoundToInt(GUI.HorizontalSlider(rect, value, min, max));
	}
}
