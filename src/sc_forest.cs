/*
 * Sets up a forest scene with a player in fixed armor and pays the player for every five points of
 * score. Start copies the clan 0 template, overwrites six armor slots, spawns the player and
 * aligns the camera with the spawn point, then selects weapon 1 a tenth of a second later through
 * AfterStart.
 */
using UnityEngine;

public class sc_forest : MonoBehaviour {

    [SerializeField]
    private Transform spawn_player;
    [SerializeField]
    private Transform[] spawn_point;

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
    private sc_object_score script_score;

    private sc_man_new script_man;

    private ClassGlobalUnit player;

    void Start () {
        player = Functions.CopyCGU(script_info.clan[0].units[0]);
        player.armor[0].value[0] = 0;
        player.armor[1].value[0] = 231;
        player.armor[2].value[0] = 586;
        player.armor[3].value[0] = 0;
        player.armor[4].value[0] = 56;
        player.armor[5].value[0] = 70;
        script_game.CreateUnit(player, 3, 0, spawn_player.position, spawn_player.eulerAngles, true, 0);
        script_game._camera.eulerAngles = spawn_player.eulerAngles;
        script_man = script_game.player.GetComponent<sc_man_new>();
        // The weapon choice is deferred by 0.1 s through Invoke and is not applied in Start
        // itself.
        Invoke("AfterStart", 0.1f);
    }

    private void AfterStart () {
        script_man.WeaponSelect(1);
    }

    void Update () {
        // Each time the score reaches 5, the player gets 300 money, the score goes back to 0 and
        // the game is saved.
        if (script_score.score >= 5) {
            script_player.AddMoney(300, true);
            script_score.score = 0;
            script_game.Save();
        }
    }
}
