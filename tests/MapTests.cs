/*
 * Drives the world map through its menu buttons and windows, one xUnit test per job, and checks
 * the game state that each click changes. Each test starts a fresh game through NewGame and moves
 * the player with Travel or HitUnit. It then clicks captions through TestUtil and reads the info
 * object, the global_windows hub and PlayerPrefs. The helper properties search for their objects
 * again on every use, so they still work after Restart reloads the scene. Dispose fails any test
 * that leaves an entry in Host.errors.
 */
using System.Collections.Generic;
using System.Linq;
using Example;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>The world map (jobs G1-G19) played through its menu and windows.</summary>
    public class MapTests : System.IDisposable
    {
        /// <summary>
        /// xUnit disposes the class instance after each test, so an entry left in Host.errors fails
        /// that test even when all its asserts passed.
        /// </summary>
        public void Dispose() => Assert.Empty(Host.errors);
        static global_windows Hub => Object.FindObjectOfType<global_windows>();
        static sc_global_game Game => Object.FindObjectOfType<sc_global_game>();
        /// <summary>
        /// Info is found by the object name Info; Restart destroys that object, so every access has
        /// to look it up again.
        /// </summary>
        static sc_info Info => GameObject.Find("Info").GetComponent<sc_info>();
        /// <summary>
        /// Reads the active flag of the hub's window at this index; the tests use it to see which
        /// window a click opened or closed.
        /// </summary>
        static bool Open(int window) => Hub.window[window].gameObject.activeSelf;
        /// <summary>
        /// Returns null instead of throwing when no object has this name, which is what lets G9
        /// assert that the beaten Raiders are gone.
        /// </summary>
        static sc_global_unit Unit(string name) => GameObject.Find(name) ? GameObject.Find(name).GetComponent<sc_global_unit>() : null;
        /// <summary>
        /// Matches the whole caption of a drawn button, unlike TestUtil.Drawn, which also matches
        /// text inside longer strings.
        /// </summary>
        static bool Button(string caption) => Host.drawn.Exists(d => d.kind == "button" && d.text == caption);

        /// <summary>A new game with the first home clan (Aldor: Aldor Keep becomes the player's), back on the map.</summary>
        static void NewGame(int seed = 1)
        {
            // The seed goes to TestUtil.Start, which sets Random.seed before loading, so the same
            // seed gives the same start.
            TestUtil.Start("Global", seed);
            // OK accepts the new-game window with its defaults, which picks the first home clan;
            // Back then closes the window that follows it, leaving the plain map.
            TestUtil.Click("OK");
            TestUtil.Click("Back");
        }

        /// <summary>As a new start of the program: the game's data is read anew, the PlayerPrefs stay.</summary>
        static void Restart()
        {
            // Info is destroyed before the reload so the Global scene builds its data again, from
            // the save when there is one, while PlayerPrefs are left as they are.
            Object.Destroy(GameObject.Find("Info"));
            Application.LoadLevel("Global");
            // Three frames let the reloaded scene run its start-up before the test reads it.
            TestUtil.Frames(3);
        }

        /// <summary>Picks a unit in the map window and travels there with the info window's Go.</summary>
        static void Travel(string caption, float seconds = 15)
        {
            TestUtil.Click("Map");
            // The caption is the map list's entry: the name with the army size in brackets, such
            // as Aldor Keep (11).
            TestUtil.Click(caption);
            TestUtil.Click("Go to army");
            // The default of 15 seconds covers the far targets; the nearby home town passes 3 and
            // the Bandit Camp 20.
            TestUtil.Wait(seconds);
        }

        static void Fights(int rounds)
        {
            // Clicks Fight at most rounds times, stopping as soon as the Fight button is no longer
            // drawn or window 6 has closed, which is how a finished auto fight shows.
            for (int i = 0; i < rounds && Button("Fight") && Open(6); i++) TestUtil.Click("Fight");
        }

        [Fact]
        public void G1_MenuOpensWindowsPausesWalksBackAndSaves()
        {
            NewGame();
            TestUtil.Click("King");
            // The King window pauses the game: timeScale is 0 while it is open.
            Assert.True(Open(29));
            Assert.Equal(0, Time.timeScale);
            TestUtil.Click("Declare war");
            Assert.True(Open(23));
            // Back from the war window returns to the King window, not to the map; a second Back
            // closes it and restores timeScale 1.
            TestUtil.Click("Back");
            Assert.True(Open(29));
            TestUtil.Click("Back");
            Assert.False(Open(29));
            Assert.Equal(1, Time.timeScale);
            // The inventory window, unlike the King window, leaves the game running.
            TestUtil.Click("Inventory");
            Assert.True(Open(15));
            Assert.Equal(1, Time.timeScale);
            TestUtil.Click("Back");
            // The save key is cleared first, so the later check for 1 proves that this Save wrote
            // it.
            PlayerPrefs.DeleteKey("save");
            // Each change below differs from a fresh game: Aldor Mill goes to clan 0, clans 0 and
            // 2 are at war, money is 777, item 53 is carried and the player is moved. The checks
            // after Restart can only pass if Save stored all of them.
            Unit("Aldor Mill").NewClan(0);
            Info.clan[0].respect[2] = Info.clan[2].respect[0] = -1;
            Info.money = 777;
            Info.AddInventory(53);
            Info.global_unit[0].position = new Vector3(5, 0, 7);
            TestUtil.Click("Save");
            // The menu button must not stay held down after the click.
            Assert.False(GameObject.Find("menu4").GetComponent<gui_button2>().down_pressed);
            TestUtil.Wait(0.2f);
            Assert.True(TestUtil.Drawn("Save"));
            Assert.Equal(1, PlayerPrefs.GetInt("save"));
            // A new start continues the saved game.
            Restart();
            // With a save present the new-game window (27) stays closed and the map loads the
            // saved state instead.
            Assert.False(Open(27));
            Assert.Equal(0, Unit("Aldor Mill").global_unit.clan);
            // The clan's building list is saved along with the mill's owner.
            Assert.Contains(5, Info.clan[0].building);
            Assert.Equal(-1, Info.clan[2].respect[0]);
            Assert.Equal(777, Info.money);
            Assert.Equal(new[] { 53 }, Info.inventory);
            Assert.Equal(new Vector3(5, 0, 7), Unit("Player").transform.position);
            // The default clan name and the army size of 5 come back unchanged from the save.
            Assert.Equal("PlayerClan", Info.clan[0].name);
            Assert.Equal(5, Info.global_unit[0].unit_count);
            // The R key clears the save flag to 0, so the next Restart opens the new-game window
            // again and Aldor Mill is back with clan 1.
            TestUtil.Key(KeyCode.R);
            Assert.Equal(0, PlayerPrefs.GetInt("save"));
            Restart();
            Assert.True(Open(27));
            Assert.Equal(1, Unit("Aldor Mill").global_unit.clan);
            TestUtil.Click("OK");
            TestUtil.Click("Back");
            // Help(2) shows its notice only for a limited time: it is drawn 0.1 seconds later and
            // gone after another 3.5 seconds.
            Hub.Help(2);
            TestUtil.Wait(0.1f);
            Assert.True(TestUtil.Drawn("The inventory is full."));
            TestUtil.Wait(3.5f);
            Assert.False(TestUtil.Drawn("The inventory is full."));
        }

        [Fact]
        public void G2_NewGameNamesThePlayerAndGivesHimTheHomeTown()
        {
            // Started without NewGame, so the new-game window is still open for typing.
            TestUtil.Start("Global");
            Assert.True(Open(27));
            TestUtil.Type("lab_name", "Hero");
            TestUtil.Type("lab_clan_name", "Wolves");
            // Choosing Vessar as the home clan makes Vessar Hold the player's: its owner becomes
            // clan 0, and building 2 moves from clan 2's list to clan 0's.
            TestUtil.Click("Vessar");
            TestUtil.Click("OK");
            Assert.True(Open(24));
            Assert.Equal("Hero", Info.global_unit[0].name);
            Assert.Equal("Wolves", Info.clan[0].name);
            Assert.Equal(0, Unit("Vessar Hold").global_unit.clan);
            Assert.Contains(2, Info.clan[0].building);
            Assert.DoesNotContain(2, Info.clan[2].building);
            // The player is placed within 4 units of the new home town.
            Assert.True(Vector3.Distance(Unit("Player").transform.position, Unit("Vessar Hold").transform.position) < 4);
        }

        [Fact]
        public void G3_ArmyMarchesAndMeetsItsTarget()
        {
            NewGame();
            Unit("Player").HitUnit(Unit("Sir Edric").transform);
            Assert.False(Open(5) || Open(8));
            Vector3 start = Unit("Player").transform.position;
            TestUtil.Click("Map");
            TestUtil.Click("Raiders (7)");
            TestUtil.Click("Go to army");
            // After 2 seconds the player has moved more than 5 units. After 14 seconds in all he
            // has reached the Raiders, and window 5 opens with the player on side 0 and the
            // Raiders on side 1.
            TestUtil.Wait(2);
            Assert.True(Vector3.Distance(start, Unit("Player").transform.position) > 5);
            TestUtil.Wait(12);
            Assert.True(Open(5));
            Assert.Equal(Unit("Player"), Hub.unit_0[0]);
            Assert.Equal(Unit("Raiders"), Hub.unit_1[0]);
            Assert.Equal(Unit("Raiders"), Hub.global_unit_1);
        }

        [Fact]
        public void G4_TownMenuRecruitsWaitsAndSwearsTheOath()
        {
            NewGame();
            // Three seconds are enough because the player starts within a few units of the home
            // town.
            Travel("Aldor Keep (11)", 3);
            Assert.True(Open(8));
            TestUtil.Click("Recruit");
            Assert.True(Open(2));
            // The home town recruits at a unit price of 5.
            Assert.True(Hub.unit_price == 5);
            TestUtil.Click("Back");
            Travel("Merovia Gate (9)");
            // The oath at Merovia Gate puts the player into clan 5 under king 0; Wait then hides
            // the player and closes the town window.
            TestUtil.Click("Oath");
            Assert.True(Open(9));
            TestUtil.Click("OK");
            Assert.Equal(5, Info.global_unit[0].clan);
            Assert.Equal(0, Info.global_unit[0].king);
            TestUtil.Click("Wait");
            Assert.False(Unit("Player").renderer.enabled);
            Assert.False(Open(8));
            // Touching the town again reopens its menu, and a second Oath takes the player back to
            // clan 0, now at war.
            Unit("Player").HitUnit(Unit("Merovia Gate").transform);
            TestUtil.Click("Oath");
            TestUtil.Click("OK");
            Assert.Equal(0, Info.global_unit[0].clan);
            Assert.Equal(-1, Info.clan[0].respect[6]); // Sarth, Merovia's ally, goes to war too
        }

        [Fact]
        public void G5_UnitsWindowRecruitsForMoneyOrSaysNo()
        {
            NewGame();
            Travel("Aldor Keep (11)", 3);
            TestUtil.Click("Recruit");
            TestUtil.Click("Recruit");
            // One recruit at the price of 5 takes 1000 down to 995 and adds one type-0 soldier of
            // clan 1. With no money the next click is refused, so the army stays at 5 + 1 = 6.
            Assert.Equal(995, Info.money);
            Assert.Contains(Info.global_unit[0].unit, s => s.clan == 1 && s.type == 0 && s.count == 1);
            Info.money = 0;
            TestUtil.Click("Recruit");
            Assert.True(TestUtil.Drawn("Not enough money."));
            Assert.Equal(6, Info.global_unit[0].unit_count);
        }

        [Fact]
        public void G6_GarrisonTakesSoldiersButKeepsTheLordAndItsRules()
        {
            NewGame();
            Travel("Aldor Keep (11)", 3);
            TestUtil.Click("Market");
            TestUtil.Click("Garrison");
            Assert.True(Open(28));
            // Give with no stack picked moves nobody. After Footman (4) is picked, each Give moves
            // one soldier, taking the army from 5 to 4 and the keep from 11 to 12.
            TestUtil.Click("Give");
            Assert.Equal(5, Info.global_unit[0].unit_count);
            TestUtil.Click("Footman (4)");
            TestUtil.Click("Give");
            Assert.Equal(4, Info.global_unit[0].unit_count);
            Assert.Equal(12, Unit("Aldor Keep").global_unit.unit_count);
            // Take is refused while the town keeps its starting recruit value; with recruit set to
            // 1 it hands a soldier back and the army returns to 5.
            TestUtil.Click("Take");
            Assert.True(TestUtil.Drawn("The town keeps its soldiers"));
            Unit("Aldor Keep").global_unit.recruit = 1;
            TestUtil.Click("Take");
            Assert.Equal(5, Info.global_unit[0].unit_count);
        }

        [Fact]
        public void G7_UnitInfoShowsAnArmyAndItsUnits()
        {
            NewGame();
            TestUtil.Click("Map");
            // Picking an army on the map opens its info window (4); the units button leads to the
            // stack list (2), and Back returns to window 4.
            TestUtil.Click("Sir Edric (8)");
            Assert.True(Open(4));
            TestUtil.Click("button_units");
            Assert.True(Open(2));
            Assert.True(TestUtil.Drawn("Archer (3)"));
            TestUtil.Click("Back");
            Assert.True(Open(4));
        }

        [Fact]
        public void G8_BattlePreviewOpensUnitsSetupAndAutoFight()
        {
            NewGame();
            Travel("Raiders (7)");
            TestUtil.Click("button_units");
            Assert.True(TestUtil.Drawn("Thug (5)"));
            TestUtil.Click("Back");
            Assert.True(Open(5));
            TestUtil.Click("Fight");
            Assert.True(Open(13));
            TestUtil.Click("Back");
            Assert.False(Open(13));
            // Once the setup window is closed, hitting the Raiders again brings the preview back
            // so the Auto fight path can be taken.
            Unit("Player").HitUnit(Unit("Raiders").transform);
            TestUtil.Frames(2);
            TestUtil.Click("Auto fight");
            Assert.True(Open(6));
            // Starting an auto fight writes an AdMobShow line to Host.log.
            Assert.Contains(Host.log, l => l.Contains("AdMobShow"));
        }

        [Fact]
        public void G9_AutoFightTalliesLossesUntilASideIsGone()
        {
            NewGame();
            Travel("Raiders (7)");
            TestUtil.Click("Auto fight");
            // The loss tally is read before any round is fought.
            ClassAutoFightUnit loss = Object.FindObjectOfType<gwn_auto_fight>().loss_unit;
            // ours is the army's head count before the first round, so the soldiers lost can be
            // checked against the tally.
            int ours = Info.global_unit[0].unit.Sum(s => s.count);
            TestUtil.Click("Fight");
            // The first Fight also puts clan 0 at war with clan 13, the Raiders' clan.
            Assert.Equal(-1, Info.clan[0].respect[13]);
            Fights(30);
            // The tally holds exactly the soldiers the player lost and all 7 Raiders, and no empty
            // stack is left in the army.
            Assert.Equal(ours - Info.global_unit[0].unit.Sum(s => s.count), loss.unit_0.Sum(s => s.count));
            Assert.Equal(7, loss.unit_1.Sum(s => s.count));
            Assert.All(loss.unit_1, s => Assert.Equal(13, s.clan));
            Assert.DoesNotContain(Info.global_unit[0].unit, s => s.count <= 0);
            Assert.True(Open(12));
            Assert.Null(Unit("Raiders"));
            Assert.True(TestUtil.Drawn("The enemy army is beaten!"));
            TestUtil.Click("Back");
            // Back from the result opens window 14, and the player's fight reference is cleared.
            Assert.True(Open(14));
            Assert.Null(Unit("Player").fight);
            // A beaten player keeps his lord, as after a lost battle.
            TestUtil.Click("Back");
            // The 11-strong home town beats the army; afterwards a single unit, the lord, is left,
            // and the Units window lists Lord (1).
            Travel("Aldor Keep (11)");
            TestUtil.Click("Fight");
            TestUtil.Click("Auto fight");
            Fights(30);
            Assert.True(TestUtil.Drawn("Your army was beaten."));
            Assert.Equal(1, Info.global_unit[0].unit_count);
            Assert.True(Info.global_unit[0].unit[0].lord);
            TestUtil.Click("Back");
            TestUtil.Click("Units");
            Assert.True(TestUtil.Drawn("Lord (1)"));
        }

        [Fact]
        public void G10_BattleSetupStoresItsSettingsAndLoadsTheCastle()
        {
            NewGame();
            Travel("Bandit Camp (9)", 20);
            Assert.True(Open(5));
            TestUtil.Click("Fight");
            // The slider and the Close combat toggle are stored as fight_scale 40 and near_fight
            // 1, and the game is saved (save 1) before the Castle scene loads.
            TestUtil.Type("sla_fight_scale", "40");
            TestUtil.Click("Close combat");
            TestUtil.Click("Fight");
            TestUtil.Frames(3);
            Assert.Equal("Castle", Scenes.Names[Application.loadedLevel]);
            // FightInfo carries the sides into the Castle scene: the player's army, index 0, on
            // side 0, the Bandit Camp on side 1, and team 0 for the player.
            sc_fight_info fi = GameObject.Find("FightInfo").GetComponent<sc_fight_info>();
            Assert.Equal(0, fi.FU_0[0].index);
            Assert.Equal("Bandit Camp", fi.FU_1[0].name);
            Assert.Equal(0, fi.team);
            Assert.Equal(40, PlayerPrefs.GetInt("fight_scale"));
            Assert.Equal(1, PlayerPrefs.GetInt("near_fight"));
            Assert.Equal(1, PlayerPrefs.GetInt("save"));
        }

        [Fact]
        public void G11_BootyPaysAndFillsTheInventoryUpToItsSize()
        {
            NewGame();
            Travel("Raiders (7)");
            TestUtil.Click("Auto fight");
            Fights(30);
            TestUtil.Click("Back");
            ClassBooty booty = Game.script_fight.booty;
            // The booty's money is added at once, on top of the starting 1000.
            Assert.Equal(1000 + booty.money, Info.money);
            int items = booty.objects.Count;
            Assert.True(items > 0);
            // Two Take all clicks and one Take move every booty item into the inventory.
            TestUtil.Click("Take all");
            TestUtil.Click("Take all");
            TestUtil.Click("Take");
            Assert.Equal(items, Info.inventory.Count);
            Assert.Empty(booty.objects);
            // With the limit set to the current count, one more item is refused and the inventory
            // stays at its size.
            booty.objects.Add(53);
            Info.max_inventory = Info.inventory.Count;
            TestUtil.Click("Take");
            Assert.True(TestUtil.Drawn("The inventory is full."));
            Assert.Equal(Info.max_inventory, Info.inventory.Count);
            TestUtil.Click("Back");
            Assert.False(Open(14));
        }

        [Fact]
        public void G12_TakenTownChoosesItsRecruitModeThenBooty()
        {
            NewGame();
            Travel("Aldor Mill (4)");
            TestUtil.Click("Fight");
            TestUtil.Click("Auto fight");
            Fights(30);
            // Winning against a town first opens window 26, with the town already passed to clan
            // 0. Choosing Hire sets its recruit mode to 2, and Back then leads on to the booty
            // window (14).
            Assert.True(Open(26));
            Assert.Equal(0, Unit("Aldor Mill").global_unit.clan);
            Assert.True(TestUtil.Drawn("Town captured: Aldor Mill"));
            TestUtil.Click("Hire");
            Assert.Equal(2, Unit("Aldor Mill").global_unit.recruit);
            TestUtil.Click("Back");
            Assert.True(Open(14));
        }

        [Fact]
        public void G13_G14_ShopSellsForThePriceAndBuysBackAQuarter()
        {
            NewGame();
            // weapon is the clan soldier's weapon slot, armor[4], before shopping; picking item 53
            // changes only the shop's preview unit, not the clan's own.
            int weapon = Info.clan[0].units[0].armor[4].value[0];
            Travel("Aldor Keep (11)", 3);
            TestUtil.Click("Market");
            TestUtil.Click("Buy");
            TestUtil.Click("Weapons");
            Assert.True(Open(18));
            TestUtil.Click("53");
            Assert.Equal(53, Object.FindObjectOfType<gwn_shop>().unit.armor[4].value[0]);
            Assert.Equal(weapon, Info.clan[0].units[0].armor[4].value[0]);
            Assert.True(TestUtil.Drawn("Greatsword"));
            // With max_inventory 0 the purchase is refused before any money is taken.
            Info.max_inventory = 0;
            TestUtil.Click("Buy");
            Assert.True(TestUtil.Drawn("The inventory is full."));
            Assert.Equal(1000, Info.money);
            Info.max_inventory = 20;
            // Item 53 costs 700, so 1000 becomes 300; a second purchase is then refused for lack
            // of money, leaving one item.
            TestUtil.Click("Buy");
            Assert.Equal(300, Info.money);
            TestUtil.Click("Buy");
            Assert.True(TestUtil.Drawn("Not enough money."));
            Assert.Single(Info.inventory);
            TestUtil.Click("Back");
            TestUtil.Click("Back");
            TestUtil.Click("Sell");
            Assert.True(Open(11));
            TestUtil.Click("53");
            // Selling pays back a quarter of the price: 300 + 700 / 4 = 475.
            TestUtil.Click("Sell");
            Assert.Equal(475, Info.money);
            Assert.Empty(Info.inventory);
        }

        [Fact]
        public void G15_IncomeListsTheDaysMoney()
        {
            NewGame();
            // 10.5 seconds cover one income step: +50 town income and -8 in costs, both listed in
            // the Income window.
            TestUtil.Wait(10.5f);
            Assert.Equal(1000 + 50 - 8, Info.money);
            TestUtil.Click("Kingdom");
            TestUtil.Click("Income");
            Assert.True(TestUtil.Drawn("Town income") && TestUtil.Drawn("+50") && TestUtil.Drawn("-8"));
        }

        [Fact]
        public void G16_ArmyOrdersSendAndRecallTheLords()
        {
            NewGame();
            sc_global_unit wend = Unit("Sir Wend");
            TestUtil.Click("King");
            TestUtil.Click("Army orders");
            TestUtil.Click("Attack town");
            // Attack town sends Sir Wend at the Bandit Camp by setting his move target. Come to me
            // brings him within 2 units of the player in 8 seconds. Defend castle hides him, which
            // shows as hide set and a disabled renderer.
            Assert.Equal(Unit("Bandit Camp").transform, wend.GetComponent<sc_global_move>().target);
            TestUtil.Click("King");
            TestUtil.Click("Army orders");
            TestUtil.Click("Come to me");
            TestUtil.Wait(8);
            Assert.True(Vector3.Distance(wend.transform.position, Unit("Player").transform.position) < 2);
            TestUtil.Click("King");
            TestUtil.Click("Army orders");
            TestUtil.Click("Defend");
            TestUtil.Click("Defend castle");
            TestUtil.Wait(8);
            Assert.True(wend.GetComponent<sc_global_move>().hide);
            Assert.False(wend.renderer.enabled);
        }

        [Fact]
        public void G17_WarAndPaidPeace()
        {
            NewGame();
            TestUtil.Click("King");
            TestUtil.Click("Declare war");
            TestUtil.Click("Vessar");
            TestUtil.Click("Declare war");
            TestUtil.Click("OK");
            Assert.True(Open(7));
            Assert.True(TestUtil.Drawn("declares war on") && TestUtil.Drawn("Vessar"));
            Assert.Equal(-1, Info.clan[0].respect[2]);
            TestUtil.Click("Back");
            // With five more buildings listed for Vessar the peace costs 10000, more than the
            // player's 1000, so the first offer is refused and the war stands.
            Info.clan[2].building.AddRange(new[] { 7, 8, 9, 10, 11 });
            TestUtil.Click("King");
            TestUtil.Click("Make peace");
            TestUtil.Click("Vessar");
            TestUtil.Click("Make peace");
            Assert.True(TestUtil.Drawn("10000"));
            TestUtil.Click("OK");
            Assert.True(TestUtil.Drawn("Not enough money."));
            Assert.Equal(-1, Info.clan[2].respect[0]);
            // With exactly 10000 the peace is bought: money drops to 0, both respects return to 0
            // and war_index is 1.
            Info.money = 10000;
            TestUtil.Click("King");
            TestUtil.Click("Make peace");
            TestUtil.Click("Vessar");
            TestUtil.Click("Make peace");
            TestUtil.Click("OK");
            Assert.Equal(0, Info.money);
            Assert.Equal(0, Info.clan[0].respect[2]);
            Assert.Equal(0, Info.clan[2].respect[0]);
            Assert.Equal(1, Hub.war_index);
        }

        [Fact]
        public void G18_RelationsGrid()
        {
            NewGame();
            TestUtil.Click("Kingdom");
            TestUtil.Click("Relations");
            // The relations grid lists clans such as Bandits together with War, Union and Peace
            // cells.
            Assert.True(Open(20));
            Assert.True(TestUtil.Drawn("Bandits") && TestUtil.Drawn("War") && TestUtil.Drawn("Union") && TestUtil.Drawn("Peace"));
        }

        [Fact]
        public void G19_NoticesAndSmallWindows()
        {
            NewGame();
            Travel("Aldor Keep (11)", 3);
            TestUtil.Click("Wait");
            // Clan 13's AI is given one lord and sent at Aldor Keep; within 15 seconds the attack
            // notice (window 10) appears.
            Info.clan_ai[13].lords_count = 1;
            Info.clan_ai[13].Attack(Vector3.zero, false, Unit("Aldor Keep"));
            TestUtil.Wait(15);
            Assert.True(Open(10));
            Assert.True(TestUtil.Drawn("Your town is under attack!"));
            // Defend opens the battle preview with Aldor Keep on the player's side and shows the
            // player again.
            TestUtil.Click("Defend");
            Assert.True(Open(5));
            Assert.Contains(Unit("Aldor Keep"), Hub.unit_0);
            Assert.True(Unit("Player").renderer.enabled);
            TestUtil.Click("Back");
            // Each menu button opens a window that draws a known entry, and Back closes it before
            // the next one is tried.
            string[] menu = { "Map", "Armies", "Level", "Inventory" };
            string[] shown = { "Bandit Camp (9)", "Sir Wend (4)", "1-level", "Empty slot" };
            for (int i = 0; i < menu.Length; i++)
            {
                TestUtil.Click(menu[i]);
                Assert.True(TestUtil.Drawn(shown[i]), menu[i]);
                TestUtil.Click("Back");
            }
            TestUtil.Click("Kingdom");
            TestUtil.Click("Lord");
            Assert.True(Open(21));
        }
    }
}
