/*
 * Builds the world map scene in code. Global needs an "Info" object with sc_info already in the
 * scene and fills its clan AI list if that list is missing. It puts the map controllers on a
 * "Game" object and makes one object per map.json entry; type 1 entries get sc_global_build, the
 * others sc_global_move, and entry 0 becomes the player. Next come the menu bar, the camera and a
 * preview rig, and then one window per Windows entry, each set up by Window and hidden. Build.Wire
 * passes run only after every object exists. Loading makes a single sc_loading object.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Example
{
    /// <summary>The world map (scene Global: "Game" with the map's controllers, the towns and armies of
    /// data/map.json, the menu, camera and the 33 windows) and the scene Loading.</summary>
    public static class SceneGlobal
    {
        /// <summary>global_windows.window by index; null is an empty window.</summary>
        static readonly Type[] Windows = {
            typeof(gwn_map), typeof(gwn_many_units), typeof(gwn_units), typeof(gwn_open_window), typeof(gwn_unit_info),
            typeof(gwn_fight), typeof(gwn_auto_fight), typeof(gwn_war), typeof(gwn_menu_town), typeof(gwn_help),
            typeof(gwn_defence_town), typeof(gwn_sale), typeof(gwn_help), typeof(gwn_fight_set), typeof(gwn_booty),
            typeof(gwn_inventory), typeof(gwn_open_window), typeof(gwn_shop_objects), typeof(gwn_shop), typeof(gwn_profit),
            typeof(gwn_unions), typeof(gwn_self_lord), typeof(gwn_army), typeof(gwn_war_peace), typeof(gwn_level),
            typeof(gwn_war_peace), typeof(gwn_town_loss), typeof(gwn_player_menu), typeof(gwn_units_town), typeof(gwn_open_window),
            null, null, typeof(gwn_wp_aply) };

        /// <summary>The menus of gwn_open_window: window index → (text table, windows its buttons open).</summary>
        static readonly Dictionary<int, int[]> Menus = new Dictionary<int, int[]> {
            { 3, new[] { 0, 19, 20, 21 } }, { 16, new[] { 2, 17, 11, 28 } }, { 29, new[] { 1, 22, 23, 25 } } };

        public static void Global()
        {
            sc_info info = GameObject.Find("Info").GetComponent<sc_info>();
            // Info is kept across scene loads, so the clan AI list is built only on the first
            // visit, one entry per clan with its index.
            if (info.clan_ai == null)
            {
                info.clan_ai = new ClassClanAI[info.clan.Length];
                for (int i = 0; i < info.clan.Length; i++) info.clan_ai[i] = new ClassClanAI { clan = i };
            }
            GameObject game = Build.Obj("Game");
            sc_global_game script_game = Build.Add<sc_global_game>(game);
            global_windows gw = Build.Add<global_windows>(game);
            sc_global_player script_player = Build.Add<sc_global_player>(game);
            Build.Add<AdMobShow>(game);

            // The list order sets each map unit's index in script_game.unit.
            List<ClassGlobalMapUnit> map = Data.Load<List<ClassGlobalMapUnit>>("map.json");
            script_game.unit = new Transform[map.Count];
            for (int i = 0; i < map.Count; i++)
            {
                GameObject go = Build.Obj(map[i].name);
                go.transform.position = map[i].position;
                Build.Add<MeshRenderer>(go);
                Build.Add<sc_global_unit>(go).global_unit = map[i];
                // Type 1 entries stand still as buildings; every other type moves.
                if (map[i].type == 1) Build.Add<sc_global_build>(go);
                else Build.Add<sc_global_move>(go);
                script_game.unit[i] = go.transform;
            }
            script_player.player = script_game.unit[0];

            // The menu bar stays on screen; the map's input layer, hidden while a window is open, is apart.
            Transform menu = Build.Obj("menu").transform;
            // The eight menu buttons are named menu0 to menu7 under the menu bar.
            Build.Set(gw, "button", Build.Widgets<gui_button2>(menu, "menu", 8));
            gui_button2 king = Build.Add<gui_button2>(Build.Obj("button_king", menu));
            king.text = "King";
            Build.Set(gw, "button_king", king);
            Build.Set(gw, "input", Build.Obj("input").transform);
            GameObject cam = Build.Obj("camera");
            cam.tag = "MainCamera";
            Build.Add<Camera>(cam);
            // The camera sits 80 m up and 60 m back and looks at the origin.
            cam.transform.position = new Vector3(0, 80, -60);
            cam.transform.LookAt(Vector3.zero);
            Build.Set(gw, "camera_transform", cam.transform);
            Build.Wire(script_game);
            // lab_help exists only after Build.Wire(script_game) has created it, so this line has
            // to follow that call.
            Build.Set(gw, "help_simple", Build.Get<gui_label>(script_game, "lab_help").transform);
            gw.icons_profit = new Texture2D[4];
            for (int i = 0; i < 4; i++) gw.icons_profit[i] = new Texture2D(16, 16) { name = "profit" + i };

            // The unit preview of the units, shop and garrison windows: a bare rig with the bones it dresses.
            GameObject rig = Build.Obj("body");
            // Host.Prefab registers the rig, so it serves as a template for the body screen.
            foreach (string bone in new[] { "head", "calf.L", "calf.R", "forearm.L", "item.L", "item.R" }) Build.Obj(bone, rig.transform);
            Host.Prefab(rig);
            sc_body_screen body_screen = Build.Add<sc_body_screen>(Build.Obj("body_screen"));
            Build.Set(body_screen, "body", rig.transform);
            body_screen.gui = Build.Obj("gui", body_screen.transform).transform;

            Transform root = Build.Obj("windows").transform;
            gw.window = new Transform[Windows.Length];
            for (int i = 0; i < Windows.Length; i++)
            {
                // A window is named by its type and index, such as "gwn_map_0"; a null entry is
                // named only by index, such as "window30".
                GameObject w = Build.Obj(Windows[i] == null ? "window" + i : Windows[i].Name + "_" + i, root);
                gw.window[i] = w.transform;
                if (Windows[i] != null) Window(w.AddComponent(Windows[i]), i, info);
                // Window sets a window up while it is still active, and only then is the window
                // hidden.
                w.SetActive(false);
            }
            body_screen.gameObject.SetActive(false);
            // The true argument includes inactive objects. Wiring waits until this point because
            // Wire looks up non-widget field types among the scene's existing objects.
            foreach (MonoBehaviour b in game.GetComponentsInChildren<MonoBehaviour>(true)) Build.Wire(b);
            foreach (MonoBehaviour b in root.gameObject.GetComponentsInChildren<MonoBehaviour>(true)) Build.Wire(b);
            foreach (Transform u in script_game.unit) Build.Wire(u.GetComponent<sc_global_unit>());
            // Only town units carry sc_global_build.
            foreach (Transform u in script_game.unit) if (u.GetComponent<sc_global_build>()) Build.Wire(u.GetComponent<sc_global_build>());
            Build.Wire(body_screen);
            // Window 12 is the help text without OK (window 9 has it).
            Object.Destroy(Build.Get<gui_button2>(gw.window[12].GetComponent<gwn_help>(), "button_ok").gameObject);
            Build.Set(gw.window[12].GetComponent<gwn_help>(), "button_ok", null);
        }

        /// <summary>The inspector values of window i: widget arrays, menus and the fields only that window has.</summary>
        static void Window(Component c, int i, sc_info info)
        {
            Transform t = c.transform;
            // For i = 16, the index is 2, the windows are {17, 11, 28} and three buttons, button0
            // to button2, are made; menu[1..] drops the table index.
            if (Menus.TryGetValue(i, out int[] menu))
            {
                Build.Set(c, "index", menu[0]);
                Build.Set(c, "window", menu[1..]);
                Build.Set(c, "button", Build.Widgets<gui_button2>(t, "button", menu.Length - 1));
            }
            if (c is gwn_units)
            {
                GameObject upgrade = Build.Obj("upgrade", t);
                Build.Set(c, "upgrade", upgrade.transform);
                // The upgrade list gets index 1 and is stored in list_upgrade through the next
                // call.
                Build.Set(Build.Add<gui_list>(Build.Obj("list_upgrade", upgrade.transform)), "index", 1);
                Build.Set(c, "list_upgrade", upgrade.GetComponentInChildren<gui_list>());
                Build.Set(c, "button_back_upgrade", Build.Add<gui_button2>(Build.Obj("button_back_upgrade", upgrade.transform)));
                Build.Set(c, "label", Build.Widgets<gui_text>(t, "label", 4));
                Build.Set(c, "bar", Build.Widgets<gui_bar>(t, "bar", 4));
                // The upgrade panel starts hidden inside the units window.
                upgrade.SetActive(false);
            }
            if (c is gwn_sale) Build.Set(c, "label", Build.Widgets<gui_label>(t, "label", 8));
            if (c is gwn_shop) Build.Set(c, "label", Build.Widgets<gui_label>(t, "label", 4));
            if (c is gwn_sale || c is gwn_profit) Build.Add<AudioSource>(c.gameObject);
            if (c is gwn_auto_fight) Build.Set(c, "loss_unit", new ClassAutoFightUnit());
            // Windows 23 and 25 are both gwn_war_peace, and only window 23 gets war = true.
            if (c is gwn_war_peace) ((gwn_war_peace)c).war = i == 23;
            if (c is gwn_player_menu) Build.Set(c, "clan", new[] { 1, 2, 3, 5 });
            if (c is gwn_town_loss)
            {
                Build.Set(c, "tumb_recruit", Build.Widgets<gui_tumbler>(t, "tumb_recruit", 3));
                Build.Set(c, "lab_recruit", Build.Widgets<gui_label>(t, "lab_recruit", 3));
            }
            if (c is gwn_shop_objects)
            {
                Build.Set(c, "button", Build.Widgets<gui_button2>(t, "button", 4));
                // There are four groups of item ids, one for each of the four buttons made above.
                int[][] goods = { new[] { 1, 2, 3, 4 }, new[] { 30, 31, 32 }, new[] { 50, 51, 52, 53, 54, 55, 56 }, new[] { 70, 71, 72 } };
                Build.Set(c, "objects", Array.ConvertAll(goods, g => new ClassListInt { value = g }));
            }
            if (c is gwn_unions)
            {
                int[] clans = { 0, 1, 2, 3, 13 };
                Build.Set(c, "clan", clans);
                // Five clans give a 5 × 5 grid of 25 labels, plus one header row and one header
                // column of 5 labels each.
                Build.Set(c, "label", Build.Widgets<gui_label>(t, "label", clans.Length * clans.Length));
                Build.Set(c, "lab_clan_0", Build.Widgets<gui_label>(t, "lab_clan_0_", clans.Length));
                Build.Set(c, "lab_clan_1", Build.Widgets<gui_label>(t, "lab_clan_1_", clans.Length));
            }
            if (c is gwn_units_town)
            {
                gui_units list_1 = Build.Add<gui_units>(Build.Obj("list_1", t));
                Build.Set(list_1, "index", 1);
                Build.Set(c, "list_1", list_1);
            }
            // Wire runs after the fields set above, so it fills only the window's remaining null
            // widget fields.
            Build.Wire(c);
            if (c is gwn_army)
            {
                // slider_count is one of the widgets Wire just created, so the slider can be set
                // up only after that call; it is limited to 1–10 and starts at 1.
                gui_slider lords = Build.Get<gui_slider>(c, "slider_count");
                Build.Set(lords, "min", 1);
                Build.Set(lords, "max", 10);
                lords.value = 1;
            }
        }

        public static void Loading()
        {
            Build.Add<sc_loading>(Build.Obj("Loading"));
        }
    }
}
