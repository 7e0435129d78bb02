using Example; using UnityEngine; using Xunit; using Xunit.Abstractions;
namespace Tests {
public class DbgTests {
  readonly ITestOutputHelper o; public DbgTests(ITestOutputHelper o){this.o=o;}
  [Fact] public void Dbg(){
    TestUtil.Start("Fight", 3);
    sc_game g = Object.FindObjectOfType<sc_game>();
    TestUtil.Wait(4);
    o.WriteLine("input " + g.input.gameObject.activeSelf);
    Host.Click("Squad"); Host.Frame();
    o.WriteLine("input " + g.input.gameObject.activeSelf + " menu " + Host.FindAny("squad_menu").activeSelf);
    for (int i = 0; i < 3; i++) { Host.Frame(); o.WriteLine("input " + g.input.gameObject.activeSelf + " menu " + Host.FindAny("squad_menu").activeSelf); }
    foreach (string e in Host.errors) o.WriteLine(e);
  }
}}
