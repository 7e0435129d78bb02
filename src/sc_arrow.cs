using UnityEngine;

/// <summary>
/// Arrow made by sc_game.AttackArcher. At 65 m/s with gravity it drops d*d/870 over a distance d,
/// the drop the archers aim above their target. It hands the first thing it meets to its shooter.
/// </summary>
public class sc_arrow : MonoBehaviour {
	public sc_man_new shooter;
	public int power;
	public float speed = 65;
	Vector3 velocity;
	float timer;
	
	void Start () {
		velocity = transform.forward * speed;
	}
	
	void Update () {
		Vector3 last_position = transform.position;
		velocity += Vector3.down * 9.81f * Time.deltaTime;
		transform.position += velocity * Time.deltaTime;
		transform.rotation = Quaternion.LookRotation(velocity);
		
		RaycastHit hit;
		if(Physics.Linecast(last_position, transform.position, out hit)){
			transform.position = hit.point;
			if(shooter){
				shooter.HitTarget(transform, hit.transform);
			}else{
				Destroy(gameObject);
			}
		}
		
		timer += Time.deltaTime;
		if(timer > 5){
			Destroy(gameObject);
		}
	}
}
