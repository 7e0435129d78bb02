/*
 * Trigger zone that flags when the player's unit is inside it while the game runs at normal speed.
 */
using UnityEngine;

public class sc_hitarea : MonoBehaviour {

    public bool hit;

    void OnTriggerStay (Collider _collision) {
        if (_collision.transform.root.GetComponent<sc_man_new>() && _collision.transform.root.GetComponent<sc_man_new>().player && Time.timeScale == 1) {
            hit = true;
        }
    }

    /// <summary>
    /// Any collider leaving clears the flag, even with the player still inside; the player's next
    /// OnTriggerStay sets it again.
    /// </summary>
    void OnTriggerExit (Collider _collision) {
        hit = false;
    }
}
