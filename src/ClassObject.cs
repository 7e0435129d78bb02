using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Item (sc_info.objects[id]). type is the armor slot it is worn in (0 helmet, 1 body, 2 shoe,
/// 3 shield, 4 melee weapon, 5 bow; 6 and up are not worn); type2 the weapon kind (index into
/// sc_info.weapon_anim). info[0] is armor, shield strength or damage, info[1] reach or range.
/// value[0]: a helmet that shows the head, a body that covers the whole figure.
/// </summary>
[System.Serializable]
public class ClassObject {
	public int type;
	public int type2;
	public int price;
	public int name_index;
	public int physic_material;
	public float[] info = new float[2];
	public bool[] value = new bool[1];
	public Transform[] objects;
}

/// <summary>
/// Clan: respect[c] toward clan c is 1 union, 0 peace, -1 war; building holds its towns.
/// </summary>
[System.Serializable]
public class ClassClan {
	public string name;
	public Color color;
	public int[] respect;
	public List<int> building = new List<int>();
	public ClassGlobalUnit[] units;
}

[System.Serializable]
public class ClassBooty {
	public bool active;
	public int money;
	public List<int> objects = new List<int>();
}

[System.Serializable]
public class ClassSound {
	public List<AudioClip> sound = new List<AudioClip>();
}

[System.Serializable]
public class ClassMail {
}
