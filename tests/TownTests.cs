/*
 * Plays the town scenes through simulated input and single frames and checks how their scripts
 * react, then places units far from the street's walkers to test how the older bot AI picks
 * enemies. Walk holds an axis and waits for the unit to stop. Open and Button read the active
 * windows and the drawn buttons, and Spawn builds a unit from a chosen prefab. Unlike the map
 * tests, this class does not check Host.errors after each test.
 */
using Example;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>The town scenes (jobs T1-T6) played through their input, then the rules the older AI rests on.</summary>
    public class TownTests
    {
        static T Find<T>() where T : Object => Object.FindObjectOfType<T>();

        /// <summary>Holds an axis for the given time, then lets go and lets the unit come to rest.</summary>
        static void Walk(string axis, float seconds)
        {
            Input.SetAxis(axis, 1);
            TestUtil.Wait(seconds);
            Input.SetAxis(axis, 0);
            // The extra 1.5 seconds let the unit come to rest after the axis is released, so the
            // next check sees where it stopped.
            TestUtil.Wait(1.5f);
        }

        /// <summary>
        /// Reads the town scenes' windows object, not the map's hub.
        /// </summary>
        static bool Open(int window) => Find<windows>().window[window].gameObject.activeSelf;

        /// <summary>Whether the last frame drew a button with exactly this caption ("Rest" is also in "Restart").</summary>
        static bool Button(string caption) => Host.drawn.Exists(d => d.kind == "button" && d.text == caption);

        [Fact]
        public void T1_KeeperButtonShowsInTheAreaAndOpensTheWindow()
        {
            // The three arrays pair up by index: Home shows Rest and opens window 9, Goodsman
            // shows Talk and opens 20, ArmorMan shows Talk and opens 18.
            string[] scenes = { "Home", "Goodsman", "ArmorMan" };
            string[] captions = { "Rest", "Talk", "Talk" };
            int[] windows = { 9, 20, 18 };
            for (int i = 0; i < scenes.Length; i++)
            {
                TestUtil.Start(scenes[i]);
                // The button is missing at the start and appears after 2.5 seconds of walking
                // forward into the keeper's area. Opening the window pauses the game and hides the
                // button; Back restores timeScale 1.
                Assert.False(Button(captions[i]));
                Walk("Vertical", 2.5f);
                Assert.True(Button(captions[i]), scenes[i]);
                TestUtil.Click(captions[i]);
                Assert.True(Open(windows[i]), scenes[i]);
                Assert.Equal(0, Time.timeScale);
                Assert.False(Button(captions[i]));
                TestUtil.Click("Back");
                Assert.False(Open(windows[i]), scenes[i]);
                Assert.Equal(1, Time.timeScale);
            }
            // Walking on past the keeper's area takes the button away again.
            TestUtil.Start("Goodsman");
            Walk("Vertical", 2.5f);
            Assert.True(Button("Talk"));
            Walk("Vertical", 3);
            Assert.False(Button("Talk"));
            // The home's second area, to the right, is the worker's.
            TestUtil.Start("Home");
            Walk("Horizontal", 2.5f);
            TestUtil.Click("Talk");
            Assert.True(Open(16));
        }

        [Fact]
        public void T2_DoctorRestsThePlayerThenHeals()
        {
            TestUtil.Start("Doctor");
            Walk("Vertical", 2.5f);
            sc_man_new man = Find<sc_player>().script_man;
            // The player starts with 500 health; it is set to 100 so that the healing can be
            // measured.
            Assert.Equal(500, man.health);
            man.health = 100;
            // Back closes the doctor's window without healing.
            TestUtil.Click("Talk");
            Assert.True(Open(17));
            TestUtil.Click("Back");
            Assert.False(Open(17));
            Assert.Equal(1, Time.timeScale);
            TestUtil.Click("Talk");
            TestUtil.Click("Rest");
            Assert.False(Open(17));
            // While resting, the player is hidden and a body object is shown; 1 second in, health
            // is still 100 and the door is open.
            Assert.False(man.gameObject.activeSelf);
            Assert.True(GameObject.Find("body") != null);
            TestUtil.Wait(1);
            Assert.True(GameObject.Find("door_leaf").transform.localEulerAngles.y > 80, "the door is held open");
            Assert.Equal(100, man.health);
            TestUtil.Wait(4.5f);
            Assert.True(man.gameObject.activeSelf);
            Assert.True(GameObject.Find("body") == null);
            // 60% of 500 at once, 40% into the medicament pool, which heals over time up to the maximum.
            Assert.InRange(man.health, 400, 420);
            // 60% of 500 is 300, so health becomes about 100 + 300 = 400 and the pool gets 200.
            // Their sum of 600 stays fixed while the pool feeds health, so once health reaches 500
            // the last 100 stays in the pool.
            Assert.Equal(600, man.health + Find<sc_player>().medicament);
            TestUtil.Wait(2);
            Assert.True(GameObject.Find("door_leaf").transform.localEulerAngles.y < 5, "the door closed again");
            TestUtil.Wait(20);
            Assert.Equal(500, man.health);
            Assert.Equal(100, Find<sc_player>().medicament);
        }

        [Fact]
        public void T3_ForestTargetPaysAtFiveHits()
        {
            TestUtil.Start("Forest");
            // A game saved with 1040, then a new start of the program: the scene begins from the save.
            Find<sc_info>().money = 1040;
            // Save stores the money in PlayerPrefs; destroying Info and reloading makes the scene
            // read it back.
            Find<sc_info>().Save();
            Object.Destroy(GameObject.Find("Info"));
            Application.LoadLevel("Forest");
            TestUtil.Frames(3);
            sc_player player = Find<sc_player>();
            sc_object_score target = Find<sc_object_score>();
            TestUtil.Wait(0.5f);
            Assert.Equal(1, player.script_man.weapon_current.type);
            for (int i = 0; i < 5; i++)
            {
                // Each hit adds one to the score. The fifth pays 300, taking 1040 to 1340 in the
                // player, in Info and in PlayerPrefs alike.
                Assert.Equal(i, target.score);
                TestUtil.Key(KeyCode.Mouse0);
                TestUtil.Wait(1);
            }
            Assert.Equal(1340, player.money);
            Assert.Equal(1340, Find<sc_info>().money);
            Assert.Equal(1340, PlayerPrefs.GetInt("money"));
            // The next hit starts a new round of five.
            TestUtil.Key(KeyCode.Mouse0);
            TestUtil.Wait(1);
            // The score starts again, so one more hit leaves it at 1 and pays nothing.
            Assert.Equal(1, target.score);
            Assert.Equal(1340, player.money);
            // Restart reloads the scene with 1000 and the save cleared.
            TestUtil.Click("Restart");
            Assert.Equal(1000, Find<sc_player>().money);
            Assert.Equal(0, PlayerPrefs.GetInt("save"));
        }

        [Fact]
        public void T3_AnimalsComeAroundTheCameraAreHuntedAndGoWhenFar()
        {
            TestUtil.Start("Forest2", 3);
            sc_game game = Find<sc_game>();
            sc_forest2 forest = Find<sc_forest2>();
            sc_player player = Find<sc_player>();
            sc_info info = Find<sc_info>();
            // The inventory is emptied so the hunted item is the only one to look for.
            info.inventory.Clear();
            // Waits up to 60 seconds for the first animal; it must appear 25 to 40 units from the
            // camera and also be in the forest's own list.
            for (int i = 0; i < 60 && game.animals.Count == 0; i++) TestUtil.Wait(1);
            Transform animal = game.animals[0];
            Assert.Contains(animal, forest.animals);
            Assert.InRange(Vector3.Distance(animal.position, Camera.main.transform.position), 25, 40);
            TestUtil.Click("Next weapon");
            Assert.Equal(1, player.script_man.weapon_current.type);
            Transform cam = player._camera;
            // Shift holds the over-the-shoulder view, so the aim passes beside the player's own body.
            for (int i = 0; i < 1500 && game.animals.Contains(animal); i++)
            {
                // Turn the view onto the animal, walk up to 8 m of it and shoot at its middle.
                Vector3 to = animal.position + new Vector3(0, 0.5f, 0) - cam.position;
                // rotate_y is the pitch: 90 minus the angle from straight down, so a target level
                // with the camera gives 0 and one straight below gives 90.
                player.script_camera.rotate_y = 90 - Vector3.Angle(to, Vector3.down);
                cam.eulerAngles = new Vector3(player.script_camera.rotate_y, Quaternion.LookRotation(to).eulerAngles.y, 0);
                // The player walks forward only while more than 8 units away; each frame repeats
                // the aim, Shift and fire, for at most 1500 frames.
                Input.SetAxis("Vertical", Vector3.Distance(player.player.position, animal.position) > 8 ? 1 : 0);
                Input.Press(KeyCode.LeftShift);
                Input.Press(KeyCode.Mouse0);
                Host.Frame();
            }
            Input.SetAxis("Vertical", 0);
            Assert.DoesNotContain(animal, game.animals);
            // The kill adds item 300 to the inventory and draws a Meat notice, which OK dismisses.
            Assert.Contains(300, info.inventory);
            TestUtil.Frames(2);
            Assert.True(TestUtil.Drawn("Meat"));
            TestUtil.Click("OK");
            Assert.False(TestUtil.Drawn("Meat"));
            // At the animal cap far animals still go.
            for (int i = 0; i < 60 && game.animals.Count == 0; i++) TestUtil.Wait(1);
            Transform far = game.animals[0];
            // max_animals 0 stops new animals, then the first one is moved 500 units away; within
            // 40 seconds it must leave both lists and be destroyed.
            Build.Set(forest, "max_animals", 0);
            TestUtil.Wait(1.5f);
            far.position += new Vector3(500, 0, 0);
            for (int i = 0; i < 40 && game.animals.Contains(far); i++) TestUtil.Wait(1);
            Assert.DoesNotContain(far, forest.animals);
            Assert.True(far == null);
        }

        [Fact]
        public void T4_MarkersSpawnWalkersByThePathWeights()
        {
            TestUtil.Start("Street");
            // The marker at the player's feet overlaps the player: it is dropped before it spawns.
            Assert.True(GameObject.Find("marker_player") == null);
            TestUtil.Wait(1.5f);
            Assert.Empty(Object.FindObjectsOfType<sc_man_collider>());
            sc_path path = Find<sc_path>();
            int walkers = 0;
            foreach (sc_bot bot in Object.FindObjectsOfType<sc_bot>())
            {
                // Only walking bots count, and warders are skipped. Each walker's unit must be one
                // of the path's man entries, resolved through its clan and type, and none may
                // stand within 5 units of the origin.
                if (!bot.walk || bot.GetComponent<sc_warder>()) continue;
                walkers++;
                ClassGlobalUnit unit = bot.GetComponent<sc_man_new>().unit;
                Assert.Contains(path.man, m => Find<sc_info>().clan[m.clan].units[m.type] == unit);
                Assert.True(bot.transform.position.magnitude > 5, "no walker at the player's feet");
            }
            // The markers give ten walkers in all.
            Assert.Equal(10, walkers);
        }

        [Fact]
        public void T5_WarderClosesInOnTheWantedThief()
        {
            TestUtil.Start("Street");
            Transform thief = GameObject.Find("thief").transform;
            sc_bot warder = GameObject.Find("warder").GetComponent<sc_bot>();
            sc_man_new man = warder.GetComponent<sc_man_new>();
            Assert.True(thief.GetComponent<sc_man_new>().wanted);
            // Seen to 100 m it is chased, within 50 m fought.
            thief.position = warder.transform.position + new Vector3(0, 0, 80);
            TestUtil.Wait(1.5f);
            // At 80 m only the man's enemy is set and he runs. The bot's own enemy stays empty
            // until 40 m, where the warder also turns to within 30 degrees of the thief.
            Assert.Equal(thief, man.enemy);
            Assert.True(warder.enemy == null);
            Assert.True(man.runing);
            thief.position = warder.transform.position + new Vector3(0, 0, 40);
            TestUtil.Wait(1);
            Assert.Equal(thief, warder.enemy);
            Assert.Equal(thief, man.enemy);
            Assert.True(Vector3.Angle(warder.transform.forward, thief.position - warder.transform.position) < 30, "the warder turns to the thief");
            // A thief that got away is chased again; one out of sight is given up.
            thief.position = warder.transform.position + new Vector3(0, 0, 80);
            TestUtil.Wait(1);
            Assert.Equal(thief, man.enemy);
            Assert.True(man.runing);
            // At 150 m, out of sight, both the chase and the running stop.
            thief.position = warder.transform.position + new Vector3(0, 0, 150);
            TestUtil.Wait(1);
            Assert.True(man.enemy == null);
            Assert.False(man.runing);
        }

        [Fact]
        public void T6_AgentGoesWhereClickedAndIsGreenWithAPath()
        {
            TestUtil.Start("Test");
            GameObject agent = GameObject.Find("agent");
            Assert.True(agent.renderer.material.color == Color.red);
            // A click above the horizon of the plane finds no point: the agent stays.
            Input.mousePosition = new Vector3(Screen.width / 2, Screen.height, 0);
            TestUtil.Key(KeyCode.Mouse0);
            Assert.True(agent.renderer.material.color == Color.red);
            Input.mousePosition = new Vector3(Screen.width / 2, Screen.height / 2, 0);
            TestUtil.Key(KeyCode.Mouse0);
            Assert.True(agent.renderer.material.color == Color.green);
            TestUtil.Wait(3);
            // The agent ends within 0.5 units of the origin, the point under the screen centre.
            Assert.True(agent.transform.position.magnitude < 0.5f);
        }

        // ---- the rules of the older AI, with units placed far from the street's life ----

        static Transform Spawn(string bot, int clan, int type, Vector3 position, int team)
        {
            sc_game game = Find<sc_game>();
            Transform keep = Build.Get<Transform>(game, "man");
            // The game's man prefab is swapped for the named prefab only around this CreateUnit
            // call and then put back, so later spawns by the scene itself use the prefab the game
            // had before.
            Build.Set(game, "man", Units.Prefab(bot));
            Transform unit = game.CreateUnit(null, clan, type, position, Vector3.zero, false, team);
            Build.Set(game, "man", keep);
            return unit;
        }

        static void Wall(Vector3 position)
        {
            // A 2 by 4 by 0.5 box, wide along x and thin along z, whose centre is raised by 2 so
            // that it stands on the ground.
            BoxCollider box = Build.Add<BoxCollider>(Build.Obj("wall"));
            box.transform.position = position;
            box.size = new Vector3(2, 4, 0.5f);
            box.center = new Vector3(0, 2, 0);
        }

        [Fact]
        public void Soldier_TakesTheNearestEnemyItCanSee()
        {
            TestUtil.Start("Street");
            // A soldier busy with another order stays where it is and looks no further than 10 m.
            sc_bot guard = Spawn("solder", 4, 0, new Vector3(200, 0, 0), 1).GetComponent<sc_bot>();
            guard.other_doing = true;
            // Seen from the guard at (200,0,0): the first target is 4 away but behind the wall at
            // z 2; seen is about 6.0 away at (4, 4.5); the next about 7.8 at (-6, 5); the last 12
            // away, past 10 m. So seen is the nearest one in view.
            Spawn("", 4, 5, new Vector3(200, 0, 4), 0);
            Wall(new Vector3(200, 0, 2));
            Transform seen = Spawn("", 4, 5, new Vector3(204, 0, 4.5f), 0);
            Spawn("", 4, 5, new Vector3(194, 0, 5), 0);
            Spawn("", 4, 5, new Vector3(200, 0, -12), 0);
            for (int i = 0; i < 300 && !guard.enemy; i++) Host.Frame();
            Assert.Equal(seen, guard.enemy);
        }

        [Fact]
        public void Archer_AimsAtTheHeadOfTheNearestAndHits()
        {
            TestUtil.Start("Street");
            sc_bot archer = Spawn("solder", 4, 1, new Vector3(500, 0, 0), 1).GetComponent<sc_bot>();
            archer.other_doing = true;
            // The near target is 20 away and the other about 31.6 at (10, 30). The archer must aim
            // at near's head, and the loop ends on the first loss of health or after 500 frames.
            sc_man_new near = Spawn("", 4, 5, new Vector3(500, 0, 20), 0).GetComponent<sc_man_new>();
            Spawn("", 4, 5, new Vector3(510, 0, 30), 0);
            for (int i = 0; i < 500 && near.health == 100; i++) Host.Frame();
            Assert.Equal(near.head, archer.enemy);
            Assert.True(near.health < 100, "an arrow hit");
        }

        [Fact]
        public void Fighter_TurnsOnUnitsItsTeamLeavesAlone()
        {
            TestUtil.Start("Street", 2);
            Transform target = Spawn("", 4, 5, new Vector3(400, 0, 0), 1);
            // Nineteen team-0 soldiers, all busy with other orders, stand one unit apart from x
            // 391 to 409, 4 units from a team-1 target at x 400.
            sc_solder[] crowd = new sc_solder[19];
            for (int i = 0; i < crowd.Length; i++)
            {
                crowd[i] = Spawn("solder", 4, 7, new Vector3(391 + i, 0, 4), 0).GetComponent<sc_solder>();
                crowd[i].GetComponent<sc_bot>().other_doing = true;
            }
            bool attacked = false;
            for (int f = 0; f < 700; f++)
            {
                Host.Frame();
                foreach (sc_solder s in crowd)
                {
                    sc_bot bot = s.GetComponent<sc_bot>();
                    // Over 700 frames a soldier without the fighter flag must keep no enemy, while
                    // one with the flag may take the target.
                    if (!s.fighter) Assert.True(bot.enemy == null, "team 0 soldiers wait to be given an enemy");
                    else if (bot.enemy == target) attacked = true;
                }
            }
            int fighters = 0;
            // Every fighter has moved to team 2, and between 1 and 6 of the 19 soldiers became
            // fighters.
            foreach (sc_solder s in crowd) if (s.fighter) { fighters++; Assert.Equal(2, s.GetComponent<sc_man_new>().team); }
            Assert.InRange(fighters, 1, 6);
            Assert.True(attacked);
        }
    }
}
