using UnityEngine;

namespace Example
{
    /// <summary>The town scenes: the interiors (Home, ArmorMan, Doctor, Goodsman), the hunting grounds (Forest,
    /// Forest2), the Street with its townsfolk markers and the NavMesh Test.
    /// Interiors: the player spawns at the origin facing +z; the hit area of the keeper lies 5-15 m ahead
    /// (`axis Vertical 1`, `wait 3` walks into it), the keeper stands at 17 m.</summary>
    public static class SceneTown
    {
        /// <summary>What every town scene shares: ground, camera, "Game" (sc_game + sc_player), the scene input
        /// with the HUD, the window hub, the weather.</summary>
        class Town
        {
            public sc_game game;
            public sc_player player;
            public windows hub;
            public Transform input, cam;
        }

        public static void Home()
        {
            Town t = Base("", 17);
            sc_home home = Build.Add<sc_home>(Build.Obj("Home"));
            Build.Set(home, "spawn_player", new[] { Point("spawn_player0", 0, 0, 0), Point("spawn_player1", 0, -2, 0) });
            Build.Set(home, "spawn_work", Point("spawn_work", 17, 0, -90));
            Build.Set(home, "spawn_man", new[] { Point("spawn_man0", -6, 6, 90), Point("spawn_man1", -6, 12, 90) });
            // Area 0 (ahead) is the bed: Rest opens window 9; area 1 (to the right) the worker: Talk opens window 16.
            Build.Set(home, "hit_area", new[] { Area("hit_bed", new Vector3(0, 0, 10), new Vector3(6, 3, 10)),
                Area("hit_work", new Vector3(10, 0, 0), new Vector3(10, 3, 6)) });
            Build.Set(home, "button", Build.Widgets<gui_button2>(t.input, "button", 2));
            Build.Wire(home);
            Windows(t, 9, 16);
            Art("bed", new Vector3(0, 0, 16));
        }

        public static void ArmorMan()
        {
            Town t = Base("", 19);
            sc_armor_man armor = Build.Add<sc_armor_man>(Build.Obj("ArmorMan"));
            Build.Set(armor, "window", 18);
            Build.Set(armor, "spawn_player", Point("spawn_player", 0, 0, 0));
            Build.Set(armor, "spawn_point", new[] { Point("spawn_armorer", 0, 17, 180) });
            Build.Set(armor, "hit_area", Area("hit_area", new Vector3(0, 0, 10), new Vector3(6, 3, 10)));
            Build.Set(armor, "button", Build.Add<gui_button2>(Build.Obj("button", t.input)));
            Build.Wire(armor);
            Windows(t, 18);
            Art("anvil", new Vector3(3, 0, 17));
        }

        public static void Doctor()
        {
            Town t = Base("", 18);
            sc_doctor doctor = Build.Add<sc_doctor>(Build.Obj("Doctor"));
            Build.Set(doctor, "spawn_player", new[] { Point("spawn_player", 0, 0, 0) });
            Build.Set(doctor, "spawn_pints", new[] { Point("spawn_doctor", 0, 17, 180) });
            Build.Set(doctor, "hit_area", Area("hit_area", new Vector3(0, 0, 10), new Vector3(6, 3, 10)));
            Build.Set(doctor, "button", Build.Add<gui_button2>(Build.Obj("button", t.input)));
            // The side room behind the door: the body lies on its bed while the player rests.
            GameObject body = Art("body", new Vector3(10, 0.5f, 12));
            body.SetActive(false);
            Build.Set(doctor, "body", body.transform);
            GameObject door = Build.Obj("door");
            door.transform.position = new Vector3(5, 0, 12);
            BoxCollider box = Build.Add<BoxCollider>(door);
            box.isTrigger = true;
            box.size = new Vector3(4, 3, 4);
            box.center = new Vector3(0, 1.5f, 0);
            sc_door script_door = Build.Add<sc_door>(door);
            Build.Set(script_door, "door", Art("door_leaf", door.transform.position).transform);
            Build.Set(doctor, "door", script_door);
            Build.Wire(doctor);
            win_doctor window = Build.Add<win_doctor>(t.hub.window[17].gameObject);
            Build.Wire(window);
            t.hub.window[17].gameObject.SetActive(false);
        }

        public static void Goodsman()
        {
            Town t = Base("", 21);
            sc_goodsman goods = Build.Add<sc_goodsman>(Build.Obj("Goodsman"));
            Build.Set(goods, "spawn_player", new[] { Point("spawn_player", 0, 0, 0) });
            Build.Set(goods, "spawn_pints", new[] { Point("spawn_trader", 0, 17, 180) });
            Build.Set(goods, "hit_area", Area("hit_area", new Vector3(0, 0, 10), new Vector3(6, 3, 10)));
            Build.Set(goods, "button", Build.Add<gui_button2>(Build.Obj("button", t.input)));
            Build.Wire(goods);
            Windows(t, 20);
            Art("counter", new Vector3(0, 0, 15.5f));
        }

        /// <summary>The shooting range: the target stands 7 m ahead of the player, where the centre of the
        /// screen falls (`key Mouse0` shoots).</summary>
        public static void Forest()
        {
            Town t = Base("", 1);
            GameObject target = Art("target", new Vector3(0, 0, 7));
            BoxCollider box = Build.Add<BoxCollider>(target);
            box.size = new Vector3(3, 3, 0.3f);
            box.center = new Vector3(0, 1.5f, 0);
            sc_forest forest = Build.Add<sc_forest>(Build.Obj("Forest"));
            Build.Set(forest, "spawn_player", Point("spawn_player", 0, 0, 0));
            Build.Set(forest, "script_score", Build.Add<sc_object_score>(target));
            Fill(forest, t);
            Trees();
        }

        /// <summary>The hunt: deer and boars come around the camera; a killed one fills the spoils window.</summary>
        public static void Forest2()
        {
            Town t = Base("", 1);
            GameObject spoils = Build.Obj("win_addtoinventory");
            win_addtoinventory add = Build.Add<win_addtoinventory>(spoils);
            Build.Wire(add);
            spoils.SetActive(false);
            sc_forest2 forest = Build.Add<sc_forest2>(Build.Obj("Forest2"));
            Build.Set(forest, "spawn_player", Point("spawn_player", 0, 0, 0));
            Build.Set(forest, "camera_transform", t.cam);
            Build.Set(forest, "animals_ob", new[] { Animal("deer", 30, 1.2f, new[] { 300, 301 }), Animal("boar", 50, 0.8f, new[] { 300 }) });
            Build.Set(forest, "create_distance", 100);
            Build.Set(forest, "script_addinv", add);
            Fill(forest, t);
            Trees();
        }

        /// <summary>A street: markers along both sides spawn townsfolk drawn from the path's weights (the one under
        /// the player is dropped); a warder walks it, and a wanted thief.</summary>
        public static void Street()
        {
            Town t = Base("solder", 1);
            sc_path path = Build.Add<sc_path>(Build.Obj("path"));
            // 0 townsman, 1 townswoman, 2 craftsman (type 2: may turn fighter), 3 town guard.
            path.man = new[] { Man(4, 5), Man(4, 6), Man(4, 7), Man(4, 0) };
            path.procent.AddRange(new[] { 0, 0, 0, 1, 1, 1, 2, 2, 3 });
            for (int i = 0; i < 10; i++)
            {
                Transform m = Point("marker" + i, i % 2 == 0 ? -6 : 6, 10 * (i / 2) - 20, i % 2 == 0 ? 90 : -90);
                Marker(m.gameObject, path, t.game, 0);
            }
            // A marker right at the player's spawn point: it overlaps the player and is dropped.
            Marker(Point("marker_player", 0, 0, 0).gameObject, path, t.game, 3);
            t.game.CreateUnit(null, 0, 0, Vector3.zero, Vector3.zero, true, 1);
            Transform solder = Build.Get<Transform>(t.game, "man");
            Build.Set(t.game, "man", Units.Prefab("warder"));
            t.game.CreateUnit(null, 4, 0, new Vector3(0, 0, 30), new Vector3(0, 180, 0), false, 0).name = "warder";
            Build.Set(t.game, "man", Units.Prefab("old"));
            Transform thief = t.game.CreateUnit(null, 4, 3, new Vector3(3, 0, 60), new Vector3(0, 180, 0), false, 0);
            thief.name = "thief";
            thief.GetComponent<sc_man_new>().wanted = true;
            Build.Set(t.game, "man", solder);
            for (int i = 0; i < 4; i++) Art("house" + i, new Vector3(i % 2 == 0 ? -12 : 12, 0, 20 * (i / 2) - 10)).transform.localScale = new Vector3(8, 6, 16);
        }

        /// <summary>The NavMesh test: a plane, a camera looking down at it, the agent 5 m off its centre. The host's
        /// mouse rests at the screen centre, so `key Mouse0` sends the agent to the plane's centre.</summary>
        public static void Test()
        {
            BoxCollider plane = Build.Add<BoxCollider>(Build.Obj("plane"));
            plane.size = new Vector3(100, 0.1f, 100);
            plane.center = new Vector3(0, -0.05f, 0);
            GameObject cam = Build.Obj("camera");
            cam.tag = "MainCamera";
            Build.Add<UnityEngine.Camera>(cam);
            cam.transform.position = new Vector3(0, 20, -20);
            cam.transform.LookAt(Vector3.zero);
            GameObject agent = Art("agent", new Vector3(-5, 0, -5));
            Build.Add<NavMeshAgent>(agent);
            Build.Add<sc_test>(agent);
            Input.mousePosition = new Vector3(Screen.width / 2, Screen.height / 2, 0);
        }

        // ---- shared parts ----

        static Town Base(string bot, int window_count)
        {
            Town t = new Town();
            SceneFight.Ground();
            t.cam = SceneFight.Camera();
            Build.Add<sc_weather>(Build.Obj("Weather"));
            t.input = Build.Obj("input").transform;
            t.game = SceneFight.Game(t.cam, false, bot);
            t.game.input = t.input;
            t.hub = SceneFight.Hub(window_count);
            Build.Wire(t.hub);

            // sc_player reads the battle's settings (castle, tactic team, first formation); the town holds a
            // battle controller that never wakes: its object is inactive, so no battle starts.
            GameObject fight_ob = Build.Obj("Fight");
            fight_ob.SetActive(false);
            sc_fight fight = Build.Add<sc_fight>(fight_ob);
            fight.fight_sit = new[] { new ClassFS(), new ClassFS() };
            fight.unit_loss = new ClassAutoFightUnit();

            GameObject go = t.game.gameObject;
            t.player = Build.Add<sc_player>(go);
            t.player._camera = t.cam;
            t.player.camera_child = t.cam;
            t.player.cameras = new[] { 2, 0 };
            Build.Set(t.player, "script_fight", fight);
            Build.Wire(t.player);
            // No armies in town: the battle's "0 VS 0" counter is left out.
            Object.Destroy(Build.Get<gui_label>(t.player, "lab_solders").gameObject);
            SceneFight.Hud(t.player, t.input);
            for (int i = 0; i < window_count; i++) t.hub.window[i].gameObject.SetActive(false);
            return t;
        }

        /// <summary>The windows whose content the code does not name: a Back that closes them (win_town).</summary>
        static void Windows(Town t, params int[] index)
        {
            foreach (int i in index)
            {
                win_town w = Build.Add<win_town>(t.hub.window[i].gameObject);
                Build.Set(w, "window", i);
                Build.Wire(w);
            }
        }

        /// <summary>The forests' inspector references (their hit_area, button and spawn_point are not used by their code).</summary>
        static void Fill(MonoBehaviour forest, Town t)
        {
            Build.Set(forest, "script_game", t.game);
            Build.Set(forest, "script_windows", t.hub);
            Build.Set(forest, "script_player", t.player);
            Build.Set(forest, "script_info", Object.FindObjectOfType<sc_info>());
            Build.Set(forest, "language", Object.FindObjectOfType<sc_language>());
        }

        static Transform Point(string name, float x, float z, float yaw)
        {
            Transform p = Build.Obj(name).transform;
            p.position = new Vector3(x, 0, z);
            p.eulerAngles = new Vector3(0, yaw, 0);
            return p;
        }

        static sc_hitarea Area(string name, Vector3 position, Vector3 size)
        {
            GameObject go = Build.Obj(name);
            go.transform.position = position;
            BoxCollider box = Build.Add<BoxCollider>(go);
            box.isTrigger = true;
            box.size = size;
            box.center = new Vector3(0, size.y / 2, 0);
            return Build.Add<sc_hitarea>(go);
        }

        /// <summary>Placeholder art: an object with a MeshRenderer.</summary>
        static GameObject Art(string name, Vector3 position)
        {
            GameObject go = Build.Obj(name);
            go.transform.position = position;
            Build.Add<MeshRenderer>(go);
            return go;
        }

        static void Trees()
        {
            for (int i = 0; i < 6; i++)
            {
                GameObject tree = Art("tree" + i, new Vector3(i % 2 == 0 ? -15 : 15, 0, 12 * i - 10));
                tree.tag = "tree";
                CapsuleCollider c = Build.Add<CapsuleCollider>(tree);
                c.radius = 0.4f;
                c.height = 8;
                c.center = new Vector3(0, 4, 0);
            }
        }

        /// <summary>An animal prefab: body collider, a neck bone to aim at, health and the items it leaves.</summary>
        static Transform Animal(string name, int health, float height, int[] objects)
        {
            GameObject go = Build.Obj(name);
            Build.Add<MeshRenderer>(go);
            BoxCollider box = Build.Add<BoxCollider>(go);
            box.size = new Vector3(0.6f, height, 1.6f);
            box.center = new Vector3(0, height / 2, 0);
            sc_animal animal = Build.Add<sc_animal>(go);
            Transform neck = Build.Obj("neck", go.transform).transform;
            neck.localPosition = new Vector3(0, height, 0.7f);
            animal.target_bone = neck;
            Build.Set(animal, "health", health);
            Build.Set(animal, "objects", objects);
            Host.Prefab(go);
            return go.transform;
        }

        static ClassTownMan Man(int clan, int type) => new ClassTownMan { clan = clan, type = type };

        static void Marker(GameObject go, sc_path path, sc_game game, int man)
        {
            SphereCollider s = Build.Add<SphereCollider>(go);
            s.isTrigger = true;
            s.radius = 0.5f;
            s.center = new Vector3(0, 1, 0);
            sc_man_collider marker = Build.Add<sc_man_collider>(go);
            marker.point = new ClassPathPoint { man = man };
            marker.script_game = game;
            marker.script_path = path;
        }
    }
}
