using Example;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>The shared parts the windows rest on: stack counts, the unit window's armor, the shop's
    /// dressed copy, the inventory's size and a button press lasting one Update.</summary>
    public class SharedTests : System.IDisposable
    {
        public void Dispose() => Assert.Empty(Host.errors);
        static sc_info Info => GameObject.Find("Info").GetComponent<sc_info>();

        static void NewGame()
        {
            TestUtil.Start("Global");
            TestUtil.Click("OK");
            TestUtil.Click("Back");
        }

        [Fact]
        public void UnitsWindowCountsTheStacksAndShowsThePickedUnitsArmor()
        {
            NewGame();
            ClassGlobalMapUnit army = Info.global_unit[0];
            TestUtil.Click("Units");
            gwn_units window = Object.FindObjectOfType<gwn_units>();
            int all = 0;
            foreach (ClassGlobalTypeUnit stack in army.unit) all += stack.count;
            Assert.Equal(all, army.unit_count);
            Assert.EndsWith("(" + all + ")", Build.Get<gui_label>(window, "label_count").text);
            ClassGlobalTypeUnit second = army.unit[1];
            ClassGlobalUnit unit = Info.clan[second.clan].units[second.type];
            TestUtil.Click(unit.name + " (" + second.count + ")");
            Assert.Equal(1, Object.FindObjectOfType<global_windows>().list_index_0);
            int shoe = unit.armor[2].value[0] == 0 ? 101 : unit.armor[2].value[0];
            float armor = Info.objects[unit.armor[0].value[0]].info[0] + Info.objects[unit.armor[1].value[0]].info[0] + Info.objects[shoe].info[0];
            Assert.Equal((int)armor, window.armor);
            Assert.Equal((int)armor / 5 + "/100", Build.Get<gui_bar[]>(window, "bar")[3].text);
        }

        [Fact]
        public void ShopPreviewDressesACopyNotTheClansUnit()
        {
            NewGame();
            int weapon = Info.clan[0].units[0].armor[4].value[0];
            TestUtil.Click("Map");
            TestUtil.Click("Aldor Keep (11)");
            TestUtil.Click("Go to army");
            TestUtil.Wait(3);
            TestUtil.Click("Market");
            TestUtil.Click("Buy");
            TestUtil.Click("Weapons");
            TestUtil.Click("53");
            Assert.Equal(53, Object.FindObjectOfType<gwn_shop>().unit.armor[4].value[0]);
            Assert.Equal(weapon, Info.clan[0].units[0].armor[4].value[0]);
        }

        [Fact]
        public void InventoryTakesNoMoreThanItsSize()
        {
            NewGame();
            Info.max_inventory = 2;
            Info.AddInventory(51);
            Info.AddInventory(52);
            Info.AddInventory(53);
            Assert.Equal(new[] { 51, 52 }, Info.inventory.ToArray());
        }

        [Fact]
        public void AButtonPressLastsOneUpdate()
        {
            NewGame();
            gui_button2 save = GameObject.Find("menu4").GetComponent<gui_button2>();
            PlayerPrefs.DeleteKey("save");
            Host.Click("Save");
            Host.Frame();
            Assert.True(save.down_pressed);
            Host.Frame();
            Assert.False(save.down_pressed);
            TestUtil.Wait(0.2f);
            Assert.Equal(1, PlayerPrefs.GetInt("save"));
        }
    }
}
