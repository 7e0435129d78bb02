using System.Collections.Generic;
using System.Linq;
using Example;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>The world map (jobs G1-G19) played through its menu and windows, then the rules of the
    /// map's classes: a round's losses, war and peace, and where a meeting leads.</summary>
    public class MapTests : System.IDisposable
    {
        public void Dispose() => Assert.Empty(Host.errors);
        static global_windows Hub => Object.FindObjectOfType<global_windows>();
        static sc_global_game Game => Object.FindObjectOfType<sc_global_game>();
        static sc_info Info => GameObject.Find("Info").GetComponent<sc_info>();
        static bool Open(int window) => Hub.window[window].gameObject.activeSelf;
        static sc_global_unit Unit(string name) => GameObject.Find(name) ? GameObject.Find(name).GetComponent<sc_global_unit>() : null;
        static bool Button(string caption) => Host.drawn.Exists(d => d.kind == "button" && d.text == caption);

        /// <summary>A new game with the first home clan (Aldor: Aldor Keep becomes the player's), back on the map.</summary>
        static void NewGame(int seed = 1)
        {
            TestUtil.Start("Global", seed);
            TestUtil.Click("OK");
            TestUtil.Click("Back");
        }

        /// <summary>Picks a unit in the map window and travels there with the info window's Go.</summary>
        static void Travel(string caption, float seconds = 15)
        {
            TestUtil.Click("Map");
            TestUtil.Click(caption);
            TestUtil.Click("Go to army");
            TestUtil.Wait(seconds);
        }

        static void Fights(int rounds)
        {
            for (int i = 0; i < rounds && Button("Fight") && Open(6); i++) TestUtil.Click("Fight");
        }

        [Fact]
        public void G1_MenuOpensWindowsPausesWalksBackAndSaves()
        {
            NewGame();
            TestUtil.Click("King");
            Assert.True(Open(29));
            Assert.Equal(0, Time.timeScale);
            TestUtil.Click("Declare war");
            Assert.True(Open(23));
            TestUtil.Click("Back");
            Assert.True(Open(29));
            TestUtil.Click("Back");
            Assert.False(Open(29));
            Assert.Equal(1, Time.timeScale);
            TestUtil.Click("Inventory");
            Assert.True(Open(15));
            Assert.Equal(1, Time.timeScale);
            TestUtil.Click("Back");
            TestUtil.Click("Save");
            TestUtil.Wait(0.2f);
            Assert.True(TestUtil.Drawn("Save"));
            Assert.Equal(1, PlayerPrefs.GetInt("save"));
            TestUtil.Key(KeyCode.R);
            Assert.Equal(0, PlayerPrefs.GetInt("save"));
            Hub.Help(2);
            TestUtil.Wait(0.1f);
            Assert.True(TestUtil.Drawn("The inventory is full."));
            TestUtil.Wait(3.5f);
            Assert.False(TestUtil.Drawn("The inventory is full."));
        }

        [Fact]
        public void G2_NewGameNamesThePlayerAndGivesHimTheHomeTown()
        {
            TestUtil.Start("Global");
            Assert.True(Open(27));
            TestUtil.Type("lab_name", "Hero");
            TestUtil.Type("lab_clan_name", "Wolves");
            TestUtil.Click("Vessar");
            TestUtil.Click("OK");
            Assert.True(Open(24));
            Assert.Equal("Hero", Info.global_unit[0].name);
            Assert.Equal("Wolves", Info.clan[0].name);
            Assert.Equal(0, Unit("Vessar Hold").global_unit.clan);
            Assert.Contains(2, Info.clan[0].building);
            Assert.DoesNotContain(2, Info.clan[2].building);
            Assert.True(Vector3.Distance(Unit("Player").transform.position, Unit("Vessar Hold").transform.position) < 4);
        }

        [Fact]
        public void G3_ArmyMarchesAndMeetsItsTarget()
        {
            NewGame();
            Vector3 start = Unit("Player").transform.position;
            TestUtil.Click("Map");
            TestUtil.Click("Raiders (7)");
            TestUtil.Click("Go to army");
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
            Travel("Aldor Keep (11)", 3);
            Assert.True(Open(8));
            TestUtil.Click("Recruit");
            Assert.True(Open(2));
            Assert.True(Hub.unit_price == 5);
            TestUtil.Click("Back");
            Travel("Merovia Gate (9)");
            TestUtil.Click("Oath");
            Assert.True(Open(9));
            TestUtil.Click("OK");
            Assert.Equal(5, Info.global_unit[0].clan);
            Assert.Equal(0, Info.global_unit[0].king);
            TestUtil.Click("Wait");
            Assert.False(Unit("Player").renderer.enabled);
            Assert.False(Open(8));
        }

        [Fact]
        public void G5_UnitsWindowRecruitsForMoneyOrSaysNo()
        {
            NewGame();
            Travel("Aldor Keep (11)", 3);
            TestUtil.Click("Recruit");
            TestUtil.Click("Recruit");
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
            TestUtil.Click("Give");
            Assert.Equal(5, Info.global_unit[0].unit_count);
            TestUtil.Click("Footman (4)");
            TestUtil.Click("Give");
            Assert.Equal(4, Info.global_unit[0].unit_count);
            Assert.Equal(12, Unit("Aldor Keep").global_unit.unit_count);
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
            Unit("Player").HitUnit(Unit("Raiders").transform);
            TestUtil.Frames(2);
            TestUtil.Click("Auto fight");
            Assert.True(Open(6));
            Assert.Contains(Host.log, l => l.Contains("AdMobShow"));
        }

        [Fact]
        public void G9_AutoFightTalliesLossesUntilASideIsGone()
        {
            NewGame();
            Travel("Raiders (7)");
            TestUtil.Click("Auto fight");
            TestUtil.Click("Fight");
            Assert.Equal(-1, Info.clan[0].respect[13]);
            Fights(30);
            Assert.True(Open(12));
            Assert.Null(Unit("Raiders"));
            Assert.True(TestUtil.Drawn("The enemy army is beaten!"));
            TestUtil.Click("Back");
            Assert.True(Open(14));
        }

        [Fact]
        public void G10_BattleSetupStoresItsSettingsAndLoadsTheCastle()
        {
            NewGame();
            Travel("Bandit Camp (9)", 20);
            TestUtil.Click("Fight");
            TestUtil.Type("sla_fight_scale", "40");
            TestUtil.Click("Close combat");
            TestUtil.Click("Fight");
            TestUtil.Frames(3);
            Assert.Equal("Castle", Scenes.Names[Application.loadedLevel]);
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
            Assert.Equal(1000 + booty.money, Info.money);
            Assert.True(booty.objects.Count > 0);
            TestUtil.Click("Take all");
            Assert.Equal(booty.objects.Count, Info.inventory.Count);
            Info.max_inventory = Info.inventory.Count;
            TestUtil.Click("Take");
            Assert.True(TestUtil.Drawn("The inventory is full."));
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
            Travel("Aldor Keep (11)", 3);
            TestUtil.Click("Market");
            TestUtil.Click("Buy");
            TestUtil.Click("Weapons");
            Assert.True(Open(18));
            TestUtil.Click("53");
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
            TestUtil.Click("Sell");
            Assert.Equal(475, Info.money);
            Assert.Empty(Info.inventory);
        }

        [Fact]
        public void G15_IncomeListsTheDaysMoney()
        {
            NewGame();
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
            TestUtil.Click("Back");
            Info.clan[2].building.AddRange(new[] { 7, 8, 9, 10, 11 });
            TestUtil.Click("King");
            TestUtil.Click("Make peace");
            TestUtil.Click("Vessar");
            TestUtil.Click("Make peace");
            Assert.True(TestUtil.Drawn("10000"));
            TestUtil.Click("OK");
            Assert.True(TestUtil.Drawn("Not enough money."));
            Assert.Equal(-1, Info.clan[2].respect[0]);
        }

        [Fact]
        public void G18_RelationsGrid()
        {
            NewGame();
            TestUtil.Click("Kingdom");
            TestUtil.Click("Relations");
            Assert.True(Open(20));
            Assert.True(TestUtil.Drawn("Bandits") && TestUtil.Drawn("War") && TestUtil.Drawn("Union") && TestUtil.Drawn("Peace"));
        }

        [Fact]
        public void G19_NoticesAndSmallWindows()
        {
            NewGame();
            Travel("Aldor Keep (11)", 3);
            TestUtil.Click("Wait");
            Info.clan_ai[13].lords_count = 1;
            Info.clan_ai[13].Attack(Vector3.zero, false, Unit("Aldor Keep"));
            TestUtil.Wait(15);
            Assert.True(Open(10));
            Assert.True(TestUtil.Drawn("Your town is under attack!"));
            TestUtil.Click("Defend");
            Assert.True(Open(5));
            Assert.Contains(Unit("Aldor Keep"), Hub.unit_0);
            Assert.True(Unit("Player").renderer.enabled);
            TestUtil.Click("Back");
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

        [Fact]
        public void GlobalFightKillsOneEntryPerDeadSoldierOnBothSides()
        {
            NewGame(3);
            List<sc_global_unit> a = new List<sc_global_unit> { Unit("Player") }, b = new List<sc_global_unit> { Unit("Raiders") };
            int total = 0;
            for (int round = 0; round < 4; round++)
            {
                int count_0 = a[0].global_unit.unit.Sum(), count_1 = b[0].global_unit.unit.Sum();
                ClassAutoFightUnit dead = Game.GlobalFight(a, b);
                Assert.Equal(count_0 - dead.unit_0.Count, a[0].global_unit.unit.Sum());
                Assert.Equal(count_1 - dead.unit_1.Count, b[0].global_unit.unit.Sum());
                Assert.All(dead.unit_1, d => Assert.Equal(13, d.clan));
                total += dead.unit_0.Count + dead.unit_1.Count;
            }
            Assert.True(total > 0);
            Game.EndFight(a, b, new List<sc_global_unit>(a), new List<sc_global_unit>(b), null, true);
            Assert.All(a.Concat(b), u => Assert.DoesNotContain(u.global_unit.unit, s => s.count <= 0));
            Assert.Null(Unit("Player").fight);
        }

        [Fact]
        public void WarAndPeaceSetRespectBothWaysAndAlliesFollow()
        {
            NewGame();
            Game.DeclareWarSingle(0, 5);
            Assert.Equal(-1, Info.clan[0].respect[5]);
            Assert.Equal(-1, Info.clan[5].respect[0]);
            Assert.Equal(0, Hub.war_index);
            Game.MakesPeaceSingle(0, 5);
            Assert.Equal(0, Info.clan[5].respect[0]);
            Assert.Equal(1, Hub.war_index);
            Game.AddDeclareWar(1, 0);
            Assert.Equal(-1, Info.clan[0].respect[1]);
            Assert.Equal(-1, Info.clan[0].respect[2]);
            Assert.Equal(1, Hub.clan_0);
        }

        [Fact]
        public void MeetingRoutesEnemiesToTheFightAndPeacefulTownsToTheMenu()
        {
            NewGame();
            sc_global_unit player = Unit("Player");
            player.HitUnit(Unit("Bandit Camp").transform);
            Assert.True(Open(5));
            Hub.ActivateWindow(false, 0);
            player.HitUnit(Unit("Merovia Gate").transform);
            Assert.True(Open(8));
            Assert.Equal(Unit("Merovia Gate"), Hub.global_unit_1);
            Assert.Equal(player, Hub.global_unit_0);
            Hub.ActivateWindow(false, 0);
            player.HitUnit(Unit("Sir Edric").transform);
            Assert.False(Open(5) || Open(8));
            Game.DeclareWarSingle(0, 1);
            player.HitUnit(Unit("Sir Edric").transform);
            Assert.True(Open(5));
        }
    }

    static class MapTestExtensions
    {
        public static int Sum(this List<ClassGlobalTypeUnit> stacks)
        {
            int n = 0;
            foreach (ClassGlobalTypeUnit s in stacks) n += s.count;
            return n;
        }
    }
}
