using UnityEngine;

/// <summary>
/// Door that swings open while the player stands in its trigger and swings shut after the player
/// has left, but only while can_closed allows it.
/// </summary>
public class sc_door : MonoBehaviour {

    public bool can_closed = true;

    [SerializeField]
    private Transform door;
    [SerializeField]
    private float open_angle = 90;

    private bool near = false;

    void Update () {
        // While can_closed is off the door is held open, near or not.
        float angle = 0;
        if (near || !can_closed) {
            angle = open_angle;
        }
        door.localEulerAngles = new Vector3(0, Mathf.LerpAngle(door.localEulerAngles.y, angle, 5 * Time.deltaTime), 0);
    }

    void OnTriggerStay (Collider _collision) {
        if (_collision.transform.root.GetComponent<sc_man_new>() && _collision.transform.root.GetComponent<sc_man_new>().player) {
            near = true;
        }
    }

    void OnTriggerExit (Collider _collision) {
        if (_collision.transform.root.GetComponent<sc_man_new>() && _collision.transform.root.GetComponent<sc_man_new>().player) {
            near = false;
        }
    }
}
