using UnityEngine;
using System.Collections.Generic;

public static class Functions
{
	/// <summary>
	/// Brings an angle into -180..180, e.g. 270 gives -90.
	/// </summary>
	public static float AngleSingle180 (float _angle)
	{
		_angle = _angle % 360;
		
		if (_angle > 180)
		{
			_angle -= 360;
		}
		else if (_angle < -180)
		{
			_angle += 360;
		}
		
		return _angle;
	}

	public static float AngleSingle180Abs (float _angle)
	{
		return Mathf.Abs(AngleSingle180(_angle));
	}

	/// <summary>
	/// Deep copy: the armor and body lists are new, so dressing the copy leaves the clan's unit as it is.
	/// </summary>
	public static ClassGlobalUnit CopyCGU (ClassGlobalUnit _unit)
	{
		ClassGlobalUnit unit = new ClassGlobalUnit();
		unit.name = _unit.name;
		unit.type = _unit.type;
		unit.health = _unit.health;
		unit.power = _unit.power;
		unit.accuracy = _unit.accuracy;
		unit.level = _unit.level;
		unit.man = _unit.man;
		unit.armor = CopyListInt(_unit.armor);
		unit.body = CopyListInt(_unit.body);
		unit.next_solder = (int[])_unit.next_solder.Clone();
		
		return unit;
	}

	static ClassListInt[] CopyListInt (ClassListInt[] _list)
	{
		ClassListInt[] list = new ClassListInt[_list.Length];
		
		for (int i = 0; i < _list.Length; i++)
		{
			list[i] = new ClassListInt();
			list[i].value = (int[])_list[i].value.Clone();
		}
		
		return list;
	}

	public static List<int> ReturnList (int[] _array)
	{
		return new List<int>(_array);
	}
}
