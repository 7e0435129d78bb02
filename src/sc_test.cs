/*
 * Test agent that colours its renderer green while its NavMeshAgent holds a computed path and red
 * otherwise, and sends the agent to whatever point a mouse click or new touch hits.
 */
using UnityEngine;

public class sc_test : MonoBehaviour {
	public Transform target;
	private NavMeshAgent nma;
	public int index = 50000;
	
	void Start () {
		nma = GetComponent<NavMeshAgent>();
	}

	void Update () {
		if(!nma.pathPending && nma.hasPath){
			renderer.material.color = Color.green;
		}else{
			renderer.material.color = Color.red;
		}
		
		// Holding the mouse sets a new destination every frame; a touch replaces the mouse ray. A
		// touch exactly at (0,0) reads as no touch.
		if(Input.GetKey(KeyCode.Mouse0) || Touch().magnitude > 0){
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			if(Touch().magnitude > 0){
				ray = Camera.main.ScreenPointToRay(Touch());
			}
			RaycastHit hit;
			if(Physics.Raycast(ray, out hit, 5000)){
				nma.SetDestination(hit.point);
			}
		}
	}
	
	/// <summary>
	/// Returns the last touch that began this frame, in screen coordinates; zero when there is none.
	/// </summary>
	private Vector3 Touch(){
		Vector3 v3 = Vector3.zero;
		foreach(Touch touch in Input.touches){
			Vector2 pos = touch.position;
			if(touch.phase == TouchPhase.Began){
				v3 = pos;
			}
		}
		
		return v3;
	}
}
