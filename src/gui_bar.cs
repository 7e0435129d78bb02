using UnityEngine;

/// <summary>
/// Bar filled to count_1 out of the maximum count_0, with text over it.
/// </summary>
public class gui_bar : MonoBehaviour {
	public string text;
	public float count_0 = 100, count_1;
	[SerializeField]
	Rect rect = new Rect(0, 0, 100, 30);

	void OnGUI () {
		float fill = 0;
		if (count_0 > 0) {
			fill = Mathf.Clamp01(count_1 / count_0);
		}
		GUI.Box(rect, "");
		GUI.Box(new Rect(rect.x, rect.y, rect.width * fill, rect.height), "");
		GUI.Label(rect, text);
	}
}
