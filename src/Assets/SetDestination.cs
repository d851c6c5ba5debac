/*
 * Loops an NPC car through its targets with its NavMeshAgent and snaps it back to its starting
 * pose after the last one. TrafficLight calls stop to send it to the light and restart to resume
 * the current target. When it hits a car that also has this script and hasn't crashed, both cars
 * halt and are marked crashed.
 */
using UnityEngine;

public class SetDestination : MonoBehaviour {
	
	public Transform[] targets;
	public int length;
	
	private Transform currentTarget;
	private Vector3 oldPosition;
	private Quaternion oldRotation;
	public bool inTheArray;

	private int index=0;

	private Transform oldTarget;

	private bool trafLight;

	public bool notCrashed=true;

	// Use this for initialization
	void Start () {
		Time.timeScale=3f;
		// This pose is what reset restores after the last target.
		oldPosition=transform.position;
		oldRotation=transform.rotation;
		getTarget();
	}
	
	// Update is called once per frame
	void Update () {
		// trafLight blocks advancing while the car waits at a light, since the agent is then
		// heading to the light and not to currentTarget.
		if (!trafLight && currentTarget && Vector3.Distance(transform.position,currentTarget.position)<3f )
		{ 
			if (index<length-1)
			{			
				index+=1;
				getTarget();					
			}
			else
			{
				reset();
				getTarget();
			}
		}
	}
	
	
	private void getTarget(){
		
		currentTarget=targets[index];
		GetComponent<NavMeshAgent>().SetDestination(currentTarget.position);
	}
	
	private void reset(){
		index=0;
		transform.position=oldPosition;
		transform.rotation=oldRotation;
		getTarget();
	}
	
	public void stop(Transform trafficLightTarget)
	{
		GetComponent<NavMeshAgent>().SetDestination(trafficLightTarget.position);
		trafLight=true;
	}
	
	public void restart()
	{

		getTarget();		
		trafLight=false;
	}


	
	void OnCollisionEnter(Collision collision){
		// Marking both cars as not notCrashed keeps the pair's second collision callback from
		// handling the crash again.
		if(!notCrashed)return;
		if(collision.gameObject.name!=gameObject.name){
			if(collision.gameObject.name=="Player" || collision.gameObject.name=="WalkingCubeUp1" || collision.gameObject.name=="WalkingCubeUp2" || collision.gameObject.name=="WalkingCubeRight3"){
				if(collision.gameObject.GetComponent<SetDestination>()!=null && collision.gameObject.GetComponent<SetDestination>().notCrashed){
					GetComponent<NavMeshAgent>().SetDestination(transform.position);
					enabled=false;
					
					collision.gameObject.GetComponent<NavMeshAgent>().SetDestination(collision.gameObject.transform.position);
					collision.gameObject.GetComponent<SetDestination>().enabled=false;
					notCrashed=false;
					collision.gameObject.GetComponent<SetDestination>().notCrashed=false;

				}

			}
		}

	}
	
}
