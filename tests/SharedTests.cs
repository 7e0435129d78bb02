/*
 * Checks the units window after a fresh new game. Its count label must match the sum of the army's
 * stacks, and picking a stack must show that unit's armor, recomputed here from the info object's
 * item data. Dispose fails a test that leaves entries in Host.errors.
 */
using Example;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>The shared parts the windows rest on: stack counts and the unit window's armor.</summary>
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
            // The label ends with the total in brackets.
            Assert.EndsWith("(" + all + ")", Build.Get<gui_label>(window, "label_count").text);
            ClassGlobalTypeUnit second = army.unit[1];
            ClassGlobalUnit unit = Info.clan[second.clan].units[second.type];
            TestUtil.Click(unit.name + " (" + second.count + ")");
            Assert.Equal(1, Object.FindObjectOfType<global_windows>().list_index_0);
            // An empty shoe slot (0) counts as item 101. The armor is the truncated sum of info[0]
            // over slots 0, 1 and that shoe, and the bar shows a fifth of it out of 100: armor 37
            // gives 7/100.
            int shoe = unit.armor[2].value[0] == 0 ? 101 : unit.armor[2].value[0];
            float armor = Info.objects[unit.armor[0].value[0]].info[0] + Info.objects[unit.armor[1].value[0]].info[0] + Info.objects[shoe].info[0];
            Assert.Equal((int)armor, window.armor);
            Assert.Equal((int)armor / 5 + "/100", Build.Get<gui_bar[]>(window, "bar")[3].text);
        }
    }
}
