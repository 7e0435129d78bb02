using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Unit type of a clan (clan[c].units[t]): stats, armor slots 0 helmet, 1 body, 2 shoe, 3 shield,
/// 4 melee weapon, 5 bow (each a list of item ids to pick from), body[0] heads and body[1] hairs.
/// </summary>
[System.Serializable]
public class ClassGlobalUnit {
	public string name;
	public int type;
	public int health;
	public int power;
	public int accuracy;
	public int level;
	public bool man;
	public ClassListInt[] armor;
	public ClassListInt[] body = new ClassListInt[0];
	public int[] next_solder = new int[0];
}

/// <summary>
/// Stack of soldiers of one clan unit type inside an army.
/// </summary>
[System.Serializable]
public class ClassGlobalTypeUnit {
	public int clan;
	public int type;
	public int count;
	public int experience;
	public int experience_max = 100;
	public bool lord;
}

/// <summary>
/// Army or town on the world map; index is its key in the save.
/// </summary>
[System.Serializable]
public class ClassGlobalMapUnit {
	public string name;
	public int index;
	public int clan;
	public int king;
	public int type;
	public int recruit;
	public int unit_count;
	// castle: the look of a town's castle in battle (sc_castle type); position: its place on the map.
	public int castle;
	public Vector3 position;
	public List<ClassGlobalTypeUnit> unit = new List<ClassGlobalTypeUnit>();

	public void ColculateSolders () {
		unit_count = 0;
		for (int i = 0; i < unit.Count; i++) {
			unit_count += unit[i].count;
		}
	}
}

[System.Serializable]
public class ClassAutoFightUnit {
	public List<ClassGlobalTypeUnit> unit_0 = new List<ClassGlobalTypeUnit>();
	public List<ClassGlobalTypeUnit> unit_1 = new List<ClassGlobalTypeUnit>();
}

/// <summary>
/// Weapon carried by a fighter: type 0 melee, 1 bow; anim holds its attack animation ids.
/// </summary>
[System.Serializable]
public class ClassWeapon {
	public int type;
	public int index;
	public ClassObject info;
	public Transform temp_object;
	public List<Transform> objects = new List<Transform>();
	public List<int> anim = new List<int>();
}

[System.Serializable]
public class ClassListInt {
	public int[] value;
}

[System.Serializable]
public class ClassInt {
	public int[] value;
}

[System.Serializable]
public class ClassProfit {
	public int type;
	public int money;
}

[System.Serializable]
public class ClassPathPoint {
	public int man;
}

[System.Serializable]
public class ClassTownMan {
	public int clan;
	public int type;
}

[System.Serializable]
public class ClassTeamUnits {
	public List<Transform> _transform = new List<Transform>();
}
