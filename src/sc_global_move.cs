using UnityEngine;

/// <summary>
/// Moves an army over the map toward a target unit (followed while it moves) or a point; on
/// arrival the army meets its target. A hidden army sits unseen in a town until it moves again.
/// </summary>
public class sc_global_move : MonoBehaviour {
    public Transform target;
    [HideInInspector]
    public bool hide, defence;
    [SerializeField]
    float speed = 5, distance = 1.5f;

    Vector3 point;
    bool move, follow;

    void Update () {
        if (!move) {
            return;
        }
        // A target that left the map (a beaten army) ends the march.
        if (follow && !target) {
            move = false;
            return;
        }
        if (follow) {
            point = target.position;
        }
        ClassGlobalMapUnit unit = GetComponent<sc_global_unit>().global_unit;
        Vector3 way = point - unit.position;
        way.y = 0;
        if (way.magnitude <= distance) {
            move = false;
            GetComponent<sc_global_unit>().HitUnit(target);
        } else {
            unit.position += way.normalized * Mathf.Min(speed * Time.deltaTime, way.magnitude);
        }
    }

    public void Go (Vector3 _point, Transform _target) {
        if (hide) {
            Hide(false, target);
        }
        point = _point;
        target = _target;
        follow = _target;
        defence = false;
        move = true;
    }

    public void Hide (bool _hide, Transform _target) {
        hide = _hide;
        target = _target;
        move = false;
        renderer.enabled = !_hide;
    }
}
