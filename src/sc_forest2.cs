/*
 * Spawns the player and keeps a changing population of random animals around the camera.
 * CreateAnimal runs every 5–10 s and places an animal on the ground 30 units from the camera,
 * inside a ±400 square and away from tree or trigger colliders. DestroyAnimals, queued one second
 * after each attempt, removes animals that are farther than create_distance + 50 from the camera.
 * The cap max_animals comes from the saved mans_town value plus 3.
 */
using UnityEngine;
using System.Collections.Generic;

public class sc_forest2 : MonoBehaviour {

    [SerializeField]
    private Transform spawn_player;
    [SerializeField]
    private Transform camera_transform;
    [SerializeField]
    private Transform[] spawn_point;
    [SerializeField]
    private Transform[] animals_ob;

    [SerializeField]
    private sc_game script_game;
    [SerializeField]
    private windows script_windows;
    [SerializeField]
    private sc_info script_info;
    [SerializeField]
    private sc_hitarea hit_area;
    [SerializeField]
    private gui_button2 button;
    [SerializeField]
    private sc_language language;
    [SerializeField]
    private sc_player script_player;
    [SerializeField]
    private win_addtoinventory script_addinv;
    [SerializeField]
    private int max_animals;
    [SerializeField]
    private int create_distance;

    /// <summary>
    /// This file only reads and removes entries here; each spawned animal is given this script
    /// through sc_animal.script_forest.
    /// </summary>
    public List<Transform> animals = new List<Transform>();

    private sc_man_new script_man;

    private ClassGlobalUnit player;

    void Start () {
        script_game.CreateUnit(null, 0, 0, spawn_player.position, spawn_player.eulerAngles, true, 1);

        Invoke("CreateAnimal", Random.Range(5f, 10f));

        // Overwrites the inspector value; with no saved mans_town the cap is 3.
        max_animals = PlayerPrefs.GetInt("mans_town") + 3;
    }

    private void AfterStart () {
    }

    void Update () {
    }

    /// <summary>
    /// Reschedules itself and the cleanup first, so the 5–10 s loop continues even when this call
    /// returns early. A _type of 0, one draw in three, spawns nothing.
    /// </summary>
    void CreateAnimal () {
        Invoke("CreateAnimal", Random.Range(5f, 10f));
        Invoke("DestroyAnimals", 1);
        int _type = Random.Range(0, 3);
        if (_type == 0 || animals.Count >= max_animals) {
            return;
        }
        RaycastHit hit;
        float angle = Random.value*360;
        Vector3 spawn_position = camera_transform.position;
        // Point on a 30-unit circle around the camera. Angle 0 gives cos(-90°) = 0 and sin(-90°) =
        // -1, so the offset is (0, 0, -30).
        spawn_position += new Vector3(30*Mathf.Cos((angle-90)*Mathf.Deg2Rad), 0, 30*Mathf.Sin((angle-90)*Mathf.Deg2Rad));
        // Only the ground height is taken from the hit; if the ray misses, no animal spawns.
        if (Physics.Raycast(spawn_position + new Vector3(0, 200, 0), Vector3.down, out hit, 500)) {
            spawn_position = new Vector3(spawn_position.x, hit.point.y, spawn_position.z);
            if (hit.transform.tag == "tree" || hit.transform.tag == "trigger" ||
                spawn_position.x < -400 || spawn_position.x > 400 ||
                spawn_position.z < -400 || spawn_position.z > 400) {
                return;
            }
            Transform _animal = Instantiate(animals_ob[Random.Range(0, animals_ob.Length)], spawn_position, Quaternion.Euler(0, Random.value*360, 0)) as Transform;
            _animal.GetComponent<sc_animal>().script_forest = this;
            _animal.GetComponent<sc_animal>().script_game = script_game;
        }
    }

    void DestroyAnimals () {
        // Iterates over a copy so entries can be removed from animals during the loop; destroyed
        // entries are skipped but stay in the list.
        foreach (Transform _animal in animals.ToArray()) {
            if (!_animal) {
                continue;
            }
            float distance = Vector3.Distance(camera_transform.position, _animal.position);
            if (distance > create_distance + 50) {
                animals.Remove(_animal);
                script_game.animals.Remove(_animal);
                Destroy(_animal.gameObject);
            }
        }
    }

    /// <summary>
    /// Forwards item ids to the add-to-inventory window.
    /// </summary>
    public void AddToInventory (int[] _objects) {
        script_addinv.AddToInventory(_objects);
    }
}
