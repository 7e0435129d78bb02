/*
 * Temporary marker that spawns a walking town unit after a random 0.1–1 s delay. If any collider
 * overlaps its trigger first, the marker is destroyed and the pending spawn never runs.
 */
using UnityEngine;

public class sc_man_collider : MonoBehaviour {

    [HideInInspector]
    public ClassPathPoint point;
    [HideInInspector]
    public sc_game script_game;
    [HideInInspector]
    public sc_path script_path;

    void Start () {
        Invoke("Create", Random.Range(0.1f, 1));
    }

    void OnTriggerStay (Collider _collision) {
        if (_collision) {
            Destroy(gameObject);
        }
    }

    void Create () {
        ClassTownMan _man = null;
        if (point.man > 0) {
            _man = script_path.man[point.man];
        } else {
            // A nonzero point.man picks that entry directly. Otherwise a random procent entry
            // names one, so values listed more often in procent are chosen more often.
            int _value = script_path.procent[Random.Range(0, script_path.procent.Count)];
            _man = script_path.man[_value];
        }
        Transform _ob = script_game.CreateUnit(null, _man.clan, _man.type, transform.position, transform.eulerAngles, false, 0);
        _ob.GetComponent<sc_bot>().walk = true;
        Destroy(gameObject);
    }
}
