using UnityEngine;

/// <summary>
/// Arrow that turns level toward its target every frame.
/// </summary>
public class sc_exit_arrow : MonoBehaviour {
	public Transform target;
	
	void Update () {
		if(target){
			transform.LookAt(new Vector3(target.position.x, transform.position.y, target.position.z));
		}
	}
}
