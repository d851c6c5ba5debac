/*
 * Toggles between stop (red) and go (green) through Switch. While red, it halts cars on layer 9
 * that carry SetDestination, and the Chaser, when they enter its trigger. It remembers them so
 * that going green, their exit or DestroyEverything sends them on again. A tied light switches
 * with it, and fromTied stops the two from calling each other endlessly.
 */
using UnityEngine;

public class TrafficLight : MonoBehaviour {

	public Light myLight;
	private float timer;
	public GameObject targetLight;
	public GameObject tiedLight;
	public bool CanSwitch;

	public bool stop=true;


	private System.Collections.Generic.List<GameObject> inside=new System.Collections.Generic.List<GameObject>();

	private GameObject chaser;

	
	// Use this for initialization
	void Start () {
		
		// Two toggles leave stop true with the red colour set, and toggle the tied light twice as
		// well.
		Switch();
		Switch();
	}
	
	void OnTriggerEnter(Collider collider) 
	{
		if(stop){

			if(collider.gameObject.name=="Chaser" && chaser==null){
				collider.gameObject.GetComponent<FollowPlayer>().enabled=false;
				collider.gameObject.GetComponent<NavMeshAgent>().SetDestination(transform.position);
				chaser=collider.gameObject;
			}
			if(collider.gameObject.layer==9 && collider.gameObject.name!="Chaser"){
				// Crashed cars are ignored; inTheArray keeps a car already stopped by a light from
				// being stopped again.
				if(!collider.gameObject.GetComponent<SetDestination>().notCrashed)return;
				inside.Add(collider.gameObject);
				if(!collider.gameObject.GetComponent<SetDestination>().inTheArray)
			{
				collider.gameObject.GetComponent<SetDestination>().stop(transform);
				collider.gameObject.GetComponent<SetDestination>().inTheArray=true;
			}
			
			}
		}
	}
	void OnTriggerExit(Collider collider)
	{
		if(chaser && collider.gameObject==chaser)
		{
			collider.gameObject.GetComponent<FollowPlayer>().enabled=true;
			chaser=null;
			
		}
		if(collider.gameObject.layer==9){
		collider.gameObject.GetComponent<SetDestination>().restart();
		collider.gameObject.GetComponent<SetDestination>().inTheArray=false;
		inside.Remove(collider.gameObject);
		}
	}
	// Update is called once per frame
	void Update () {
	}
	
	
	public void DestroyEverything(){
	
			while(inside.Count>0){
			
			GameObject val=inside[0];
			inside.Remove(val);
			// Crashed cars leave the list but are not sent back on their route.
			if(val.GetComponent<SetDestination>().notCrashed)
				val.GetComponent<SetDestination>().restart();
			val.GetComponent<SetDestination>().inTheArray=false;
		}
		
		if(chaser){
			chaser.GetComponent<FollowPlayer>().enabled=true;
			chaser.GetComponent<FollowPlayer>().Reset();
			chaser=null;
		}

		Destroy(gameObject);
	}
	
	
	
	public void Switch(bool fromTied=false)
	{
		stop=!stop;
		if(!stop)
			myLight.color=new Color(152f,255f,0);
		else
			myLight.color=new Color(255,0,0);
		
		if(!stop)
		{
			
			while(inside.Count>0)
			{
				GameObject val=inside[0];
				inside.Remove(val);
				val.GetComponent<SetDestination>().restart();
				val.GetComponent<SetDestination>().inTheArray=false;
			}
			
			
			if(chaser)
			{
				chaser.GetComponent<FollowPlayer>().enabled=true;
				chaser=null;
			}
		}
		if(tiedLight!=null && !fromTied){
			tiedLight.GetComponent<TrafficLight>().Switch(true);
		}
		
	}


}
