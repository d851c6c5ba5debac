/*
 * Drives the player car through targets in order with its NavMeshAgent, then fades the camera and
 * loads the next level. Traffic lights pause it through stop and resume it through restart.
 * Hitting a named obstacle ends the run: the car halts, fire spawns, time slows, the camera closes
 * in with blur, and a GameOverScript is added to the main camera.
 */
using UnityEngine;

public class PlayerScript : MonoBehaviour {
	
	public Transform[] targets;
	public int length;
	
	private Transform currentTarget;

	public AudioClip winClip;

	private bool isFading=false;

	public bool inTheArray;

	private bool trafLight;

	private BlurEffect blur;

	private int index;
	public GameObject firePrefab;
	public AudioSource carCrash;

	private bool  hasNotPlayedSound=true;
	// Use this for initialization
	void Start () {
		getTarget();
	}
	
	// Update is called once per frame
	void Update () {
		// Advances within 3 units of the current target; only the first length targets are used,
		// so with length 4 the last is index 3.
		if (trafLight==false && Vector3.Distance(transform.position,currentTarget.position)<3f )
		{ 
			if (index<length-1)
			{			
				index+=1;
				getTarget();					
			}
			else
				{
				if(!isFading){
					isFading=true;
					iTween.CameraFadeAdd();
					iTween.CameraFadeTo(iTween.Hash("amount",1f,"time",1f,"oncompletetarget",gameObject,"oncomplete","nextLevel"));
					AudioSource.PlayClipAtPoint(winClip,Camera.main.transform.position);
				}
			}
		}
	}

	public void nextLevel(){
		Application.LoadLevel(Application.loadedLevel+1);
	}


	private void getTarget(){
		currentTarget=targets[index];
		GetComponent<NavMeshAgent>().SetDestination(currentTarget.position);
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
	
		if(collision.gameObject.name=="WalkingCubeUp1" || collision.gameObject.name=="WalkingCubeUp2" || collision.gameObject.name=="WalkingCubeRight3" || collision.gameObject.name=="Chaser"){
			// hasNotPlayedSound is cleared by the first crash, so later collisions return here.
			if(!hasNotPlayedSound)return;
			GetComponent<NavMeshAgent>().SetDestination(transform.position);
			enabled=false;
			Instantiate(firePrefab,gameObject.transform.position,gameObject.transform.rotation);
			// At time scale 0.25, the camera and blur tweens ignore time scale so they run at
			// normal speed.
			Time.timeScale=0.25f;

			iTween.MoveTo(Camera.main.gameObject,iTween.Hash("position",transform,"time",9f,"easetype",iTween.EaseType.easeOutCirc,"ignoretimescale",true));
			
			blur=Camera.main.GetComponent<BlurEffect>();
			blur.enabled=true;

			iTween.ValueTo(gameObject,iTween.Hash("from",0f,"to",30f,"time",2f,"onupdate","changeBlurSpread","ignoretimescale",true));	
			
			if(hasNotPlayedSound){
				hasNotPlayedSound=false;
				carCrash.Play ();
			}

			Camera.main.gameObject.AddComponent<GameOverScript>();
		}
	}
	public void changeBlurSpread(float value){
		blur.iterations=(int) value;
	}
}
