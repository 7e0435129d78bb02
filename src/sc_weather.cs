using UnityEngine;

/// <summary>
/// Time of day in hours: it runs on in game time, turns the sun (this object) with it, and is kept
/// in PlayerPrefs "time" by SaveTime for the next scene.
/// </summary>
public class sc_weather : MonoBehaviour {
	[SerializeField] private float time = 12;
	[SerializeField] private float hours_per_second = 0.01f;
	
	void Start () {
		time = PlayerPrefs.GetFloat("time", time);
	}
	
	void Update () {
		time = Mathf.Repeat(time + hours_per_second * Time.deltaTime, 24);
		transform.eulerAngles = new Vector3(time * 15 - 90, 0, 0);
	}
	
	public void SaveTime () {
		PlayerPrefs.SetFloat("time", time);
	}
}
