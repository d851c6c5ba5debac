/*
 * Steers this object's NavMeshAgent toward the player's current position every frame; Start also
 * sets the global time scale to 3.
 */
using UnityEngine;

public class FollowPlayer : MonoBehaviour {

	public GameObject player;

	private float timer;
	
	void Start () {
		Time.timeScale=3f;
		GetComponent<NavMeshAgent>().SetDestination(player.transform.position);
	}
	
	// Update is called once per frame
	void Update () {
		GetComponent<NavMeshAgent>().SetDestination(player.transform.position);
	}

	public void Reset(){
		GetComponent<NavMeshAgent>().SetDestination(player.transform.position);
	}
}
