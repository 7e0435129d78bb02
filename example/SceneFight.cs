/*
 * Builds the battle scenes in code, with no scene file. Battle makes the ground, the camera, a
 * hidden input object, the Game, a 27-window hub and sc_fight with its spawn points; a castle
 * battle adds defence points and a castle. Then sc_player and sc_squad go on the Game object. The
 * explicit Build.Set calls come before Build.Wire, because Wire fills only fields that are still
 * null and would otherwise make its own widgets. Hud runs after Wire, because it reads the widgets
 * Wire created under the player. Simple reuses Ground, Camera and Game, then places two units and
 * sc_player_new. Hub, Hud, Ground, Camera and Game are internal so other scene builders can share
 * them.
 */
using UnityEngine;

namespace Example
{
    /// <summary>The battle scenes: Fight (a field), Castle (the same field with defence points and a castle)
    /// and Simple (the simple controller sc_player_new against one soldier).</summary>
    public static class SceneFight
    {
        public static void Fight() => Battle(false);

        public static void Castle() => Battle(true);

        static void Battle(bool castle)
        {
            Ground();
            Transform cam = Camera();
            GameObject input = Build.Obj("input");
            input.SetActive(false);
            sc_game game = Game(cam, true);
            // The input object is built inactive and handed to the game.
            game.input = input.transform;
            Build.Add<AdMobShow>(Build.Obj("AdMob"));
            Build.Add<sc_exit_arrow>(Build.Obj("target_arrow"));
            Build.Add<sc_weather>(Build.Obj("Weather"));
            // The minimap object sits 100 m above the origin.
            Build.Add<sc_mp_object>(Build.Obj("minimap")).transform.position = new Vector3(0, 100, 0);

            windows hub = Hub(27);
            // The result window is the last of the 27 hub windows, index 26.
            win_fight_result result = Build.Add<win_fight_result>(hub.window[26].gameObject);

            sc_fight fight = Build.Add<sc_fight>(Build.Obj("Fight"));
            fight.castle = castle;
            fight.unit_loss = new ClassAutoFightUnit();
            fight.fight_sit = new[] { new ClassFS(), new ClassFS() };
            AudioSource horn = Build.Add<AudioSource>(fight.gameObject);
            horn.clip = new AudioClip("horn");
            // Build.Set finds these fields by name through reflection, whether or not they are
            // public.
            Build.Set(fight, "audio_horn", horn);
            Build.Set(fight, "input_ob", input.transform);
            // The defenders of a castle come from spawn 0 in the test battle and from the combination's
            // second entry from the map: with {1, 0} both are spawn 0, the castle side (east).
            Build.Set(fight, "spawn_unit", new[] { Point("spawn_east", 30, -90), Point("spawn_west", -30, 90) });
            // The two near points stand 8 m on either side of the origin and face each other: yaw
            // 90 turns near_0 toward +x and yaw -90 turns near_1 toward -x.
            Build.Set(fight, "spawn_near_fight", new[] { Point("near_0", -8, 90), Point("near_1", 8, -90) });
            // There is a single combination entry, and only the castle flag swaps the order of its
            // two spawn indices.
            Build.Set(fight, "spawn_combination", new[] { new ClassInt { value = castle ? new[] { 1, 0 } : new[] { 0, 1 } } });
            if (castle)
            {
                // Defenders face west (-90) from the walls, attackers stand 8 m before them.
                Transform points = Build.Obj("defence_points", fight.transform).transform;
                // Each group is two columns, at x and x+2: sworders at 5–7, archers at 10–12 and
                // attackers at -3 to -1.
                Points(points, "point_sworder", 5);
                Points(points, "point_archer", 10);
                Points(points, "point_attack", -3);
                CastleModel();
            }

            GameObject go = game.gameObject;
            sc_player player = Build.Add<sc_player>(go);
            sc_squad squad = Build.Add<sc_squad>(go);
            player._camera = cam;
            player.camera_child = cam;
            player.cameras = new[] { 2, 0 };
            Transform menu = Build.Obj("squad_menu").transform;
            menu.gameObject.SetActive(false);
            // The three order buttons are children of the hidden squad menu, named order0 to
            // order2.
            gui_button2[] orders = Build.Widgets<gui_button2>(menu, "order", 3);
            string[] names = { "Attack!", "Follow me", "Hold here" };
            for (int i = 0; i < 3; i++) orders[i].text = names[i];
            Build.Set(squad, "button", orders);
            // The squad and the player get the same menu Transform.
            Build.Set(squad, "squad_menu", menu);
            Build.Set(player, "squad_menu", menu);
            // Wire comes after the Set calls above, so the values given here are kept and only
            // null MonoBehaviour fields are filled.
            Build.Wire(player);
            Build.Wire(hub);
            Build.Wire(result);
            Build.Wire(fight);
            // The HUD sits in the scene input, which the battle shows once the soldiers come.
            Hud(player, input.transform);
            // The windows are hidden only after wiring, so the widgets Wire put under window 26
            // for the result window are hidden with it.
            foreach (Transform w in hub.window) w.gameObject.SetActive(false);
        }

        /// <summary>The window hub of a battle or town scene with count empty windows; window 0 is the level notice.</summary>
        internal static windows Hub(int count)
        {
            // The windows are named window0 to window{count-1}, each at its parent's origin.
            windows hub = Build.Add<windows>(Build.Obj("windows"));
            hub.window = new Transform[count];
            for (int i = 0; i < count; i++) hub.window[i] = Build.Obj("window" + i, hub.transform).transform;
            Build.Add<gui_label>(hub.window[0].gameObject).text = "New level!";
            return hub;
        }

        /// <summary>The captions of sc_player's wired HUD, its hidden popups, and the HUD moved under the scene input.</summary>
        internal static void Hud(sc_player player, Transform input)
        {
            // Each row pairs a field of sc_player with the caption written into that widget's
            // "text" field. Every field must already hold a component when this runs, which is why
            // Hud follows Build.Wire(player).
            string[,] captions = { { "but_fire1", "Attack" }, { "but_fire2", "Attack 2" }, { "but_defence1", "Block" },
                { "but_defence2", "Block 2" }, { "but_zoom", "Zoom" }, { "but_nextweapon", "Next weapon" }, { "but_squad", "Squad" },
                { "but_cam", "Camera" }, { "but_run", "Run" }, { "but_aim", "Auto aim" }, { "but_restart", "Restart" } };
            for (int i = 0; i < captions.GetLength(0); i++) Build.Set(Build.Get<Component>(player, captions[i, 0]), "text", captions[i, 1]);
            gui_label money = Build.Get<gui_label>(player, "lab_money_add");
            // The money label gets its own AudioSource and starts disabled.
            Build.Add<AudioSource>(money.gameObject);
            money.enabled = false;
            Build.Get<gui_label>(player, "lab_cross_hit").text = "+";
            Build.Get<gui_label>(player, "lab_cross_hit").enabled = false;
            // Reparenting lowers childCount, so the loop keeps taking child 0 until the Game
            // object has no children left.
            Transform go = player.transform;
            while (go.childCount > 0) go.GetChild(0).parent = input;
        }

        /// <summary>The simple controller: the player (a knight) and one enemy recruit 6 m ahead.</summary>
        public static void Simple()
        {
            Ground();
            Transform cam = Camera();
            sc_game game = Game(cam, false);
            // The player unit stands at the origin with no rotation.
            Transform player = game.CreateUnit(null, 1, 3, Vector3.zero, Vector3.zero, true, 0);
            // The enemy stands 6 m along +z with yaw 180, which turns it back toward the player.
            game.CreateUnit(null, 1, 0, new Vector3(0, 0, 6), new Vector3(0, 180, 0), false, 1);
            sc_player_new control = Build.Add<sc_player_new>(game.gameObject);
            control.player = player;
            Build.Set(control, "camera_transform", cam);
        }

        internal static void Ground()
        {
            BoxCollider box = Build.Add<BoxCollider>(Build.Obj("ground"));
            // A 1000 × 1 × 1000 box centred at y = -0.5 puts its top face at y = 0, where the
            // units stand.
            box.size = new Vector3(1000, 1, 1000);
            box.center = new Vector3(0, -0.5f, 0);
        }

        internal static Transform Camera()
        {
            GameObject go = Build.Obj("camera");
            // The MainCamera tag lets Camera.main find this camera.
            go.tag = "MainCamera";
            Build.Add<UnityEngine.Camera>(go);
            Build.Add<sc_camera2>(go);
            return go.transform;
        }

        /// <summary>"Game" with the unit prefab of the given bot (Units.Prefab), hair colours and placeholder sounds.</summary>
        internal static sc_game Game(Transform cam, bool money_kill, string bot = "new")
        {
            sc_game game = Build.Add<sc_game>(Build.Obj("Game"));
            Build.Set(game, "man", Units.Prefab(bot));
            // There are three empty team entries.
            game.team_units = new[] { new ClassTeamUnits(), new ClassTeamUnits(), new ClassTeamUnits() };
            game.color_hair = new[] { Color.black, Color.gray, Color.white, Color.yellow, Color.red,
                new Color(0.5f, 0.3f, 0.1f), new Color(0.8f, 0.6f, 0.3f), new Color(0.3f, 0.2f, 0.1f) };
            game._camera = cam;
            game.add_money_kill = money_kill;
            // The mask value 1 has only bit 0 set, so only layer 0 is included.
            game.layer_mask_kick = 1;
            game.sound_weapon = new AudioClip("weapon");
            game.sound_man_attack = Clips("man_attack");
            game.sound_woman_attack = Clips("woman_attack");
            game.sound_man_damage = Clips("man_damage");
            game.sound_woman_damage = Clips("woman_damage");
            game.sound_man_death = Clips("man_death");
            game.sound_woman_death = Clips("woman_death");
            game.sound_release_bow = Clips("release_bow");
            game.sound_shot_bow = Clips("shot_bow");
            game.sound_damage = new[] { Sound("flesh"), Sound("metal") };
            game.sound_shield_damage = new[] { Sound("wood"), Sound("iron") };
            return game;
        }

        /// <summary>
        /// Each sound gets two clips, such as "weapon0" and "weapon1" style names built from the
        /// given name.
        /// </summary>
        static AudioClip[] Clips(string name) => new[] { new AudioClip(name + "0"), new AudioClip(name + "1") };

        static ClassSound Sound(string name)
        {
            ClassSound s = new ClassSound();
            // A ClassSound built from "flesh" holds the clips flesh0 and flesh1.
            s.sound.AddRange(Clips(name));
            return s;
        }

        static Transform Point(string name, float x, float yaw)
        {
            Transform t = Build.Obj(name).transform;
            // Every spawn point lies on the x axis at z = 0, and only its yaw sets its facing.
            t.position = new Vector3(x, 0, 0);
            t.eulerAngles = new Vector3(0, yaw, 0);
            return t;
        }

        /// <summary>40 posts: two columns 2 m apart, 20 posts 1.5 m apart in each.</summary>
        static void Points(Transform parent, string name, float x)
        {
            Transform group = Build.Obj(name, parent).transform;
            // The integer division i / 20 picks the column, so posts 0–19 stand at x and posts
            // 20–39 at x+2. i % 20 steps z by 1.5 from -15 to 13.5; for example, i = 25 gives x+2
            // and z = 5·1.5-15 = -7.5.
            for (int i = 0; i < 40; i++) Build.Obj("p" + i, group).transform.position = new Vector3(x + i / 20 * 2, 0, i % 20 * 1.5f - 15);
        }

        /// <summary>The castle: walls and two roofs (roof 0 is "no roof"), four castle types.</summary>
        static void CastleModel()
        {
            GameObject go = Build.Obj("castle");
            // The castle stands at x = 14, east of the archer columns at 10–12.
            go.transform.position = new Vector3(14, 0, 0);
            sc_castle castle = Build.Add<sc_castle>(go);
            Build.Set(castle, "castle_mesh", Build.Add<MeshRenderer>(go));
            MeshRenderer[] roofs = new MeshRenderer[3];
            for (int i = 0; i < 3; i++)
            {
                roofs[i] = Build.Add<MeshRenderer>(Build.Obj("roof" + i, go.transform));
                // All three roofs start inactive.
                roofs[i].gameObject.SetActive(false);
            }
            Build.Set(castle, "roof_mesh", roofs);
            Build.Set(castle, "roof", new[] { roofs[0].transform, roofs[1].transform, roofs[2].transform });
            ClassCastleType[] types = new ClassCastleType[4];
            // For i = 0..3 this gives tex_body 0,1,2,3, tex_roof 0,1,0,1 and roof 0,1,2,0. Every
            // index stays inside the 4 wall textures, 2 roof textures and 3 roofs set below.
            for (int i = 0; i < 4; i++) types[i] = new ClassCastleType { tex_body = i, tex_roof = i % 2, roof = i % 3, name = "castle" + i };
            Build.Set(castle, "type", types);
            Build.Set(castle, "tex_body", Textures("wall", 4));
            Build.Set(castle, "tex_roof", Textures("roof", 2));
        }

        static Texture2D[] Textures(string name, int count)
        {
            Texture2D[] t = new Texture2D[count];
            // The textures are 4×4 and named only so they can be told apart.
            for (int i = 0; i < count; i++) t[i] = new Texture2D(4, 4) { name = name + i };
            return t;
        }
    }
}
