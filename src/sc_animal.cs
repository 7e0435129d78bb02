using UnityEngine;

/// <summary>
/// Hunted animal of the forest: it wanders, registers in the hunt lists of sc_game and sc_forest2,
/// and when its health runs out it hands its items to the forest's inventory window, leaves both
/// lists and its body stays for a while.
/// </summary>
public class sc_animal : MonoBehaviour {

    public Transform target_bone;
    [HideInInspector]
    public sc_forest2 script_forest;
    [HideInInspector]
    public sc_game script_game;

    [SerializeField]
    private int health = 30;
    [SerializeField]
    private float speed = 2;
    [SerializeField]
    private int[] objects;

    private bool death = false;
    private float rotation;

    void Start () {
        script_game.animals.Add(transform);
        script_forest.animals.Add(transform);
        rotation = transform.eulerAngles.y;
        Invoke("Turn", Random.Range(2f, 5f));
    }

    void Update () {
        if (!death) {
            transform.eulerAngles = new Vector3(0, Mathf.LerpAngle(transform.eulerAngles.y, rotation, 2 * Time.deltaTime), 0);
            transform.position += transform.forward * speed * Time.deltaTime;
        }
    }

    /// <summary>
    /// Picks a new heading within 90 degrees of the current one every 2 to 5 seconds.
    /// </summary>
    void Turn () {
        if (!death) {
            rotation += Random.Range(-90f, 90f);
            Invoke("Turn", Random.Range(2f, 5f));
        }
    }

    public void Damage (int _power) {
        if (death) {
            return;
        }
        health -= _power;
        if (health <= 0) {
            death = true;
            collider.enabled = false;
            transform.eulerAngles = new Vector3(0, transform.eulerAngles.y, 90);
            script_game.animals.Remove(transform);
            script_forest.animals.Remove(transform);
            script_forest.AddToInventory(objects);
            Destroy(gameObject, 10);
        }
    }
}
