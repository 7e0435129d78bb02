/*
 * Xunit tests drive the battle scenes through TestUtil helpers that start a scene, advance
 * simulated time or frames, press keys, set input axes and click drawn buttons, then assert on
 * objects looked up in the running scene. The Game, Fight and Player accessors search the scene
 * anew on every use, so they follow whichever scene is loaded at that moment. FromMap imitates a
 * launch from the map: it builds a FightInfo object that survives level loads, fills both armies,
 * sets the fight_scale preference, loads the scene and waits four seconds. The tests then read
 * unit counts, positions, health, money and results, and several finish by expecting Host.errors
 * to be empty.
 */
using System.Collections.Generic;
using System.Linq;
using Example;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>The battle (jobs B1-B6) through the scenes the example builds, and the rules they rest on.</summary>
    public class FightTests
    {
        /// <summary>
        /// Expression-bodied, so each access searches again; after LoadLevel or Start these return
        /// the new scene's objects rather than ones captured earlier.
        /// </summary>
        static sc_game Game => Object.FindObjectOfType<sc_game>();
        static sc_fight Fight => Object.FindObjectOfType<sc_fight>();
        static sc_man_new Player => Game.player.GetComponent<sc_man_new>();
        /// <summary>
        /// The live transform list of team t held by the game; its count is expected to fall as
        /// soldiers are removed, which B1 relies on when it presses U until team 1 is empty.
        /// </summary>
        static List<Transform> Team(int t) => Game.team_units[t]._transform;

        /// <summary>
        /// With lord set, a one-strong clan 0 lord stack comes first and the soldier stack gets
        /// count - 1, so the army totals count; Army(7, 1, 90, true) gives a lord of 1 plus 89 of
        /// type 1, and Army(8, 0, 4, false) a single stack of 4.
        /// </summary>
        static ClassGlobalMapUnit Army(int index, int type, int count, bool lord)
        {
            ClassGlobalMapUnit a = new ClassGlobalMapUnit { index = index, clan = 1 };
            if (lord) a.unit.Add(new ClassGlobalTypeUnit { clan = 0, count = 1, lord = true });
            a.unit.Add(new ClassGlobalTypeUnit { clan = 1, type = type, count = lord ? count - 1 : count });
            return a;
        }

        /// <summary>As the map launches a battle: a kept FightInfo with both armies (the player's led by
        /// its lord), then the scene.</summary>
        static sc_fight_info FromMap(string scene, int count_0, int count_1, int type_castle = 0)
        {
            TestUtil.Start("Fight");
            GameObject go = new GameObject("FightInfo");
            // Kept across LoadLevel so the loaded scene can read the armies and the test can still
            // inspect what the fight wrote back into fi afterwards.
            Object.DontDestroyOnLoad(go);
            sc_fight_info fi = go.AddComponent<sc_fight_info>();
            fi.FU_0.Add(Army(7, 1, count_0, true));
            fi.FU_1.Add(Army(8, 0, count_1, false));
            fi.type_castle = type_castle;
            PlayerPrefs.SetInt("fight_scale", 20);
            Application.LoadLevel(scene);
            TestUtil.Wait(4);
            return fi;
        }

        /// <summary>
        /// Only p's height is dropped, so a post in the list matches only if it lies at y 0; the
        /// tolerance is 1 cm on that flattened distance.
        /// </summary>
        static bool Near(Vector3 p, List<Vector3> points)
        {
            foreach (Vector3 v in points) if (Vector3.Distance(new Vector3(p.x, 0, p.z), v) < 0.01f) return true;
            return false;
        }

        [Fact]
        public void B1_TestBattleSpawnsTenAgainstTen()
        {
            TestUtil.Start("Fight");
            // Right after Start no soldier exists yet; the 10 against 10 appear during the
            // four-second wait.
            Assert.Empty(Game.units);
            TestUtil.Wait(4);
            Assert.Equal(10, Team(0).Count);
            Assert.Equal(10, Team(1).Count);
            Assert.True(Player.player);
            Assert.Null(Player.GetComponent<sc_bot_new>());
            Assert.True(TestUtil.Drawn("10 VS 10"));
            // Knights wear either of their two bodies.
            int[] bodies = Team(0).Select(t => t.GetComponent<sc_man_new>().body_random).ToArray();
            Assert.Contains(233, bodies);
            Assert.Contains(234, bodies);
            Assert.Empty(Host.errors);
        }

        [Fact]
        public void B1_BattleFromMapEndsInResultWindowAndSavesBack()
        {
            sc_fight_info fi = FromMap("Fight", 90, 4);
            // fight_scale 20 split 19:1 by size, then the small side raised to a fifth: 16 and 4.
            Assert.Equal(16, Fight.unit_0_scale);
            Assert.Equal(4, Fight.unit_1_scale);
            Assert.Equal(16, Team(0).Count);
            Assert.Equal(4, Team(1).Count);
            // 16 soldiers: rows of scr_count + 1 = 5 cells, the 16th opens row 3 at x 1.
            Assert.Equal(4, Fight.fight_sit[0].scr_count);
            Assert.Equal(new Vector2(1, 3), Fight.fight_sit[0].pos);
            // Every soldier of team 0 is expected in a box around the player's fight point: within
            // 5 m either way in x, and from 5 m below to 3 m above it in z.
            Vector3 point = Player.fight_unit.point.position;
            foreach (Transform t in Team(0))
            {
                Assert.InRange(t.position.x - point.x, -5f, 5f);
                Assert.InRange(t.position.z - point.z, -5f, 3f);
            }
            // The player's death, reported twice, is one loss and leaves the lord's stack as it is.
            Player.Damage(100000, Player.transform.position, 0, null);
            Fight.DeathUnit(Player.fight_unit);
            Assert.Single(Fight.unit_loss.unit_0);
            Assert.Equal(1, fi.FU_0[0].unit[0].count);
            while (Team(1).Count > 0) TestUtil.Key(KeyCode.U); // debug key: half of team 1 falls
            Assert.True(Fight.winner);
            // Winning is expected to pause the game for the result window; clicking Fight below
            // brings timeScale back to 1.
            Assert.Equal(0f, Time.timeScale);
            Assert.True(TestUtil.Drawn("The enemy army is beaten!"));
            Assert.True(TestUtil.Drawn("Enemy losses (4)"));
            // All four enemy losses are expected to be taken off the enemy army's stacks, leaving
            // it with none.
            Assert.Empty(fi.FU_1[0].unit);
            // Fight again: the enemy army is gone, so only our side is queued.
            TestUtil.Click("Fight");
            Assert.Equal(1f, Time.timeScale);
            Assert.Empty(Game.death_units);
            TestUtil.Wait(2);
            Assert.Empty(Team(1));
            TestUtil.Click("Back");
            Assert.True(fi.booty.active);
            // The key carries the enemy army's index 8 from Army(8, ...); with every enemy fallen,
            // its saved entry is expected to be empty.
            Assert.Equal("", PlayerPrefs.GetString("unit8"));
            // Three frames let the pending level change finish before the loaded scene's name is
            // checked.
            TestUtil.Frames(3);
            Assert.Equal("Global", Scenes.Names[Application.loadedLevel]);
        }

        [Fact]
        public void B2_CastleDefendersTakeTheirPosts()
        {
            // Castle type 2 is expected to show in the 40 archer posts and in the castle's wall2
            // texture and active roof2 child.
            FromMap("Castle", 8, 8, 2);
            Assert.Equal(40, Fight.points_archer.Count);
            TestUtil.Wait(2);
            foreach (Transform t in Team(1))
            {
                sc_bot_new bot = t.GetComponent<sc_bot_new>();
                // Every defender is expected to hold the defence tactic and head for one of the
                // swordsman or archer posts.
                Assert.True(bot.tactic_defence);
                Assert.True(Near(bot.target_position, Fight.points_sworder) || Near(bot.target_position, Fight.points_archer));
            }
            // The team 0 soldier at index 1 is expected to head for one of the attack points.
            Assert.True(Near(Team(0)[1].GetComponent<sc_bot_new>().target_position, Fight.points_attack));
            GameObject castle = GameObject.Find("castle");
            Assert.Equal("wall2", castle.renderer.material.mainTexture.name);
            Assert.True(castle.transform.FindChild("roof2").gameObject.activeSelf);
            // The castle's test battle, too, has its defenders (team 1) come from the castle side.
            TestUtil.Start("Castle");
            TestUtil.Wait(4);
            Assert.All(Team(1), t => Assert.True(t.position.x > 10));
            Assert.All(Team(0), t => Assert.True(t.position.x < -10));
        }

        [Fact]
        public void B3_SoldiersFindEachOtherAndFight()
        {
            TestUtil.Start("Fight", 3);
            // Thirty simulated seconds with no input: at least one death is expected, leaving
            // fewer than the 20 spawned.
            TestUtil.Wait(30);
            Assert.NotEmpty(Game.death_units);
            Assert.True(Team(0).Count + Team(1).Count < 20);
            Assert.Empty(Host.errors);
        }

        [Fact]
        public void B4_ArrowDamageShieldAndAKill()
        {
            TestUtil.Start("Fight");
            TestUtil.Wait(4);
            sc_man_new enemy = Team(1)[0].GetComponent<sc_man_new>(), me = Player;
            // The shot starts 40 m toward -z from the enemy, whose health is raised to 1000 so one
            // arrow cannot kill it.
            Vector3 from = enemy.transform.position + new Vector3(0, 0, -40);
            enemy.health = enemy.health_max = 1000;
            // Aim as the archers do: 1.5 m up plus d*d/870, and the arrow hits at 40 m.
            Vector3 aim = enemy.transform.position + new Vector3(0, 1.5f + 40 * 40 / 870f, 0);
            // The arrow leaves 1.5 m above from along the line to aim, which for 40 m sits 1.5 +
            // 1600 / 870, about 3.34 m, above the enemy's position.
            Game.AttackArcher(me, from + Vector3.up * 1.5f, Quaternion.LookRotation(aim - from - Vector3.up * 1.5f).eulerAngles, 50, 10000);
            TestUtil.Wait(1);
            Assert.True(enemy.health < 1000);
            // The arrow object is expected to be gone once it has struck.
            Assert.Null(GameObject.Find("arrow"));
            // Damage falls with armor and with lower hits.
            enemy.armor = 50;
            enemy.health = 1000;
            enemy.Damage(20, enemy.transform.position + Vector3.up * 1.9f, 0, null);
            Assert.InRange(1000 - enemy.health, 10, 15); // 20..30 halved by armor 50
            enemy.health = 1000;
            // Taking the 10..15 left after armor and dividing by 2.9 gives about 3.4..5.2, hence
            // the expected range 3..5.
            enemy.Damage(20, enemy.transform.position, 0, null);
            Assert.InRange(1000 - enemy.health, 3, 5); // at the feet: divided by 2.9 more
            // The shield blocks only from the front.
            enemy.transform.position = me.transform.position + me.transform.forward * 2;
            me.Shield(1);
            Assert.Equal(1, me.shield_index);
            int health = me.health;
            me.Hit(40, me.transform.position + Vector3.up, 0, enemy, 1);
            Assert.Equal(health, me.health);
            me.transform.eulerAngles += new Vector3(0, 180, 0);
            me.Hit(40, me.transform.position + Vector3.up, 0, enemy, 1);
            Assert.True(me.health < health);
            // The player's blow with no locked target reaches a foe ahead within the weapon's reach.
            enemy.transform.position = me.transform.position + me.transform.forward * 2;
            enemy.health = 1000;
            // Clearing enemy leaves the blow with no locked target, so it must find the foe 2 m
            // ahead by itself.
            me.enemy = null;
            me.SendMessage("HitEnemy", 1);
            Assert.True(enemy.health < 1000);
            // A kill by the player pays money, into the game's money, and experience.
            sc_player player = Game.GetComponent<sc_player>();
            sc_info info = Object.FindObjectOfType<sc_info>();
            int money = player.money, exp = info.experience;
            Assert.Equal(info.money, money);
            enemy.health = 1;
            enemy.armor = 0;
            // Health 1 and armor 0 make this head hit lethal, and passing Player as the source
            // credits the kill to the player.
            enemy.Damage(5, enemy.transform.position + Vector3.up * 1.9f, 0, Player);
            Assert.True(enemy.death);
            // The pay is expected at 50 to 59 per enemy level with 7 experience per level; a level
            // 2 enemy would pay 100 to 118 and give 14 experience.
            Assert.InRange(player.money - money, 50 * enemy.level, 59 * enemy.level);
            Assert.Equal(player.money, info.money);
            Assert.Equal(exp + enemy.level * 7, info.experience);
        }

        [Fact]
        public void B5_PlayerMovesAttacksBlocksSwitchesAndLevelsUp()
        {
            TestUtil.Start("Fight");
            TestUtil.Wait(4);
            sc_man_new me = Player;
            Vector3 start = me.transform.position;
            // One second of full forward input is expected to move the player more than 1 m.
            Input.SetAxis("Vertical", 1);
            TestUtil.Wait(1);
            Input.SetAxis("Vertical", 0);
            Assert.True(Vector3.Distance(start, me.transform.position) > 1);
            // Pressing the left button starts an attack, seen on the next frame as a non-zero
            // kick.
            Input.Press(KeyCode.Mouse0);
            TestUtil.Frames(1);
            Assert.NotEqual(0, me.kick);
            TestUtil.Wait(1);
            // The right button toggles the shield: the first press raises it to index 1, the
            // second lowers it again.
            TestUtil.Key(KeyCode.Mouse1);
            Assert.Equal(1, me.shield_index);
            TestUtil.Key(KeyCode.Mouse1);
            // After AddWeapon(70, 1), one frame of scroll-wheel input is expected to switch the
            // current weapon to type 1.
            me.AddWeapon(70, 1);
            Input.SetAxis("Mouse ScrollWheel", 1);
            TestUtil.Frames(1);
            Input.SetAxis("Mouse ScrollWheel", 0);
            Assert.Equal(1, me.weapon_current.type);
            int level = me.level;
            // L raises the level by one and is expected to flag and draw the new-level notice.
            TestUtil.Key(KeyCode.L);
            Assert.Equal(level + 1, me.level);
            Assert.True(Object.FindObjectOfType<sc_info>().add_level);
            Assert.True(TestUtil.Drawn("New level!"));
            TestUtil.Key(KeyCode.V);
            Assert.Equal(0, Game.GetComponent<sc_player>().script_camera.index);
            TestUtil.Key(KeyCode.LeftControl);
            Assert.Equal(0.5f, me.speed);
            // Ordering the squad to follow is expected to give the soldier at index 1 a squad
            // target within 5 m of the player; Alpha1 clears it.
            TestUtil.Click("Squad");
            TestUtil.Click("Follow me");
            sc_bot_new bot = Team(0)[1].GetComponent<sc_bot_new>();
            Assert.NotNull(bot.squad_target);
            Assert.True(Vector3.Distance(bot.squad_target.position, Game.player.position) < 5);
            TestUtil.Key(KeyCode.Alpha1);
            Assert.Null(bot.squad_target);
            // Killing the player and waiting 3.5 s is expected to log an AdMobShow call.
            me.Damage(100000, me.transform.position, 0, null);
            TestUtil.Wait(3.5f);
            Assert.Contains(Host.log, l => l.Contains("AdMobShow"));
            Assert.Empty(Host.errors);
        }

        [Fact]
        public void B6_SimpleControllerMovesAndStrikes()
        {
            // The Simple scene is tested without an initial wait, and movement is measured along
            // world +z rather than as a distance.
            TestUtil.Start("Simple");
            sc_man_new me = Player;
            Vector3 start = me.transform.position;
            Input.SetAxis("Vertical", 1);
            TestUtil.Wait(1);
            Input.SetAxis("Vertical", 0);
            Assert.True(me.transform.position.z - start.z > 1);
            Input.Press(KeyCode.Mouse0);
            TestUtil.Frames(1);
            Assert.NotEqual(0, me.kick);
            Assert.Empty(Host.errors);
        }
    }
}
