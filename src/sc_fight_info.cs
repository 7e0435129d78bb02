using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Carries a battle from the map into the battle scene and back on the "FightInfo" object: the two
/// armies, the side of the castle battle, the castle type and the booty.
/// </summary>
public class sc_fight_info : MonoBehaviour {
	public List<ClassGlobalMapUnit> FU_0 = new List<ClassGlobalMapUnit>();
	public List<ClassGlobalMapUnit> FU_1 = new List<ClassGlobalMapUnit>();
	public int team;
	public int type_castle;
	public ClassBooty booty = new ClassBooty();
}
