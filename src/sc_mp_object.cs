using UnityEngine;

/// <summary>
/// Minimap marker: stays over its target and turns with it.
/// </summary>
public class sc_mp_object : MonoBehaviour {
	public Transform target;
	
	void Update () {
		if(target){
			transform.position = new Vector3(target.position.x, transform.position.y, target.position.z);
			transform.eulerAngles = new Vector3(0, target.eulerAngles.y, 0);
		}
	}
}
