/*
 * Handles clicks on the level. Clicking a TrafficLight removes it; clicking the Plane removes
 * every light and places one at the hit point, so at most one remains. While a light exists,
 * random horns play back to back. Space skips to the next level.
 */
using UnityEngine;

public class SpawnTrafficLightsOnClick : MonoBehaviour {

	public GameObject trafficLightPrefab;

	private bool isThereTraffic=false;

	public AudioSource placeS;
	public AudioSource removeS;

	public AudioClip[] horns;
	public int hornsNumber;
	public AudioSource hornAudioSource;
	public LayerMask mask;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	public void Update () {
		if (Input.GetKeyDown(KeyCode.Space))
		{
			if(!Application.isLoadingLevel)
				Application.LoadLevel(Application.loadedLevel+1);
			
		}

		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		RaycastHit hit;
		


		// The raycast only hits layers in mask, up to 1000 units away.
		if (Input.GetMouseButtonDown(0) && Physics.Raycast(ray,out hit, 1000f,mask.value) && hit.collider !=null) 
		{
			if(hit.collider.gameObject.tag=="TrafficLight"){
				hit.collider.gameObject.GetComponent<TrafficLight>().DestroyEverything();
				removeS.Play();
				isThereTraffic=false;
				return;
			}
			if(hit.collider.gameObject.name=="Plane"){
				GameObject[] TrafficLights=GameObject.FindGameObjectsWithTag("TrafficLight");
				foreach(GameObject traf in TrafficLights){
					traf.GetComponent<TrafficLight>().DestroyEverything();
				}
				placeS.Play();
				Instantiate(trafficLightPrefab,hit.point,new Quaternion(0,0,0,0));
				isThereTraffic=true;		


			}
		}

		if(isThereTraffic && !hornAudioSource.isPlaying){
			// hornsNumber bounds the random pick and must not exceed the length of horns.
			int number=Random.Range(0,hornsNumber);
			hornAudioSource.clip=horns[number];
			hornAudioSource.Play();
		}
	}

}
