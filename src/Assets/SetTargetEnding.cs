/*
 * Plays the ending at time scale 7. The object drives to target, and within 1 unit it stops its
 * agent, plays a clip, spawns an explosion and pushes its rigidbody. One scaled second later, the
 * denial object slides in with its clip and the script disables itself.
 */
using UnityEngine;

public class SetTargetEnding : MonoBehaviour {
	public GameObject target;
	private float timer;
	private Vector3 targetPosition;
	private bool once=true;
	private bool once2=true;
	public GameObject denial;
	public AudioClip denialClip;

	public AudioClip merdaccia;
	public GameObject explosion;
	// Use this for initialization
	void Start () {
		Time.timeScale=7f;
		GetComponent<NavMeshAgent>().SetDestination(target.transform.position);
		targetPosition=target.transform.position;

		GameObject ost = GameObject.Find("Ost");
		if(ost!=null)Destroy(ost);
		
	}
	
	// Update is called once per frame
	void Update () {
		if(Vector3.Distance(targetPosition,transform.position)<1f && once){
			once=false;
			GetComponent<NavMeshAgent>().enabled=false;
			AudioSource.PlayClipAtPoint(merdaccia,Camera.main.transform.position,.4f);
			Instantiate(explosion,gameObject.transform.position,new Quaternion(0,0,0,0));
			gameObject.rigidbody.AddExplosionForce(4,gameObject.transform.position,4f);
		}

		if(!once && once2){
			timer+=Time.deltaTime;
			// Time.deltaTime is scaled, so at time scale 7 this is about 0.14 real seconds.
			if(timer>1f){
				once2=false;
				denial.SetActive(true);


				float OldZ=denial.transform.position.z;
				// Subtracting -z/3 adds a third, e.g. z=6 becomes 8, before tweening back to 6.
				denial.transform.position-=new Vector3(0,0,-denial.transform.position.z/3f);
				iTween.MoveTo(denial,iTween.Hash("z",OldZ,"time",1f));
				AudioSource.PlayClipAtPoint(denialClip,Camera.main.transform.position);
				enabled=false;
				
			}
		}
	}
}
