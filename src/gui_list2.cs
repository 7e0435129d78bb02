/*
 * Draws a row per text_0 entry each OnGUI pass, rect.height apart; icons, colors and text_1 match
 * rows by index and may be fewer.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Rows of an icon, text_0 and text_1, the texts tinted by colors.
/// </summary>
public class gui_list2 : MonoBehaviour {
	public List<string> text_0 = new List<string>();
	public List<string> text_1 = new List<string>();
	public List<Color> colors = new List<Color>();
	public List<Texture2D> texture_icon = new List<Texture2D>();
	[SerializeField]
	Rect rect = new Rect(0, 0, 300, 30);

	public void Reset () {
		text_0.Clear();
		text_1.Clear();
		colors.Clear();
		texture_icon.Clear();
	}
	void OnGUI () {
		for (int i = 0; i < text_0.Count; i++) {
			float y = rect.y + i * rect.height;
			if (i < texture_icon.Count && texture_icon[i]) {
				GUI.DrawTexture(new Rect(rect.x, y, rect.height, rect.height), texture_icon[i]);
			}
			if (i < colors.Count) {
				GUI.color = colors[i];
			}
			// With the default rect, row 2 sits at y 60: icon at x 0, text_0 at x 30, text_1 at x
			// 180, each text 150 wide.
			GUI.Label(new Rect(rect.x + rect.height, y, rect.width / 2, rect.height), text_0[i]);
			if (i < text_1.Count) {
				GUI.Label(new Rect(rect.x + rect.height + rect.width / 2, y, rect.width / 2, rect.height), text_1[i]);
			}
			// Resets the tint so rows without a color draw white.
			GUI.color = Color.white;
		}
	}
}
