using UnityEngine;

/// <summary>
/// Scene "Loading": loads the level that global_windows.LoadLevel stored under "LoadLevel", a
/// frame after this scene shows.
/// </summary>
public class sc_loading : MonoBehaviour {
    void Update () {
        Application.LoadLevel(PlayerPrefs.GetInt("LoadLevel"));
    }
}
