using UnityEngine;

/// <summary>
/// Unit preview: a copy of the body rig dressed in the first item of the unit's armor slots; gui
/// is the panel shown beside it.
/// </summary>
public class sc_body_screen : MonoBehaviour {
	public Transform gui;
	[SerializeField]
	Transform body;
	[SerializeField]
	sc_info script_info;
	Transform current;

	/// <summary>
	/// The flags choose what is worn: helmet, shoes, shield, and the weapons, which only the shop
	/// shows so that a weapon on sale can be seen in hand.
	/// </summary>
	public void CreateUnit (ClassGlobalUnit _unit, bool _helmet, bool _shoe, bool _shield, bool _weapon) {
		if (current) {
			Destroy(current.gameObject);
		}
		current = Instantiate(body) as Transform;
		current.parent = transform;
		current.localPosition = Vector3.zero;
		current.localEulerAngles = Vector3.zero;
		if (_helmet) {
			Dress(_unit.armor[0].value[0], 0, "head");
		}
		if (_shoe) {
			// No shoe shows item 101, as sc_man_new dresses it.
			int shoe = _unit.armor[2].value[0];
			if (shoe == 0) {
				shoe = 101;
			}
			Dress(shoe, 0, "calf.L");
			Dress(shoe, 1, "calf.R");
		}
		if (_shield) {
			Dress(_unit.armor[3].value[0], 0, "forearm.L");
		}
		if (_weapon) {
			Dress(_unit.armor[4].value[0], 0, "item.R");
			Dress(_unit.armor[5].value[0], 0, "item.L");
		}
	}
	void Dress (int _index, int _part, string _bone) {
		Transform[] models = script_info.objects[_index].objects;
		if (_index > 0 && models != null && _part < models.Length && models[_part]) {
			Transform temp = Instantiate(models[_part]) as Transform;
			temp.parent = FindBone(current, _bone);
			temp.localPosition = Vector3.zero;
			temp.localEulerAngles = Vector3.zero;
		}
	}
	Transform FindBone (Transform _parent, string _name) {
		for (int i = 0; i < _parent.childCount; i++) {
			Transform bone = _parent.GetChild(i);
			if (bone.name != _name) {
				bone = FindBone(bone, _name);
			}
			if (bone) {
				return bone;
			}
		}
		return null;
	}
}
