/*
 * Holds the level at its intro until a click, or starts at once when the stored restart flag is 1.
 * It then tilts the main camera down, enables the player, its agent and the group, plays the
 * engine clip and fades the logo. The tween's oncomplete enables traffic-light clicks and the
 * arrow.
 */
using UnityEngine;

public class RotateCameraAtTheStart : MonoBehaviour {
	public GameObject groupToEnable;
	public NavMeshAgent playerNavMeshAgent;
	public PlayerScript playerScript;
	public GameObject PlayerArrow;
	public AudioClip startCar;

	public float delay=3;
	public float time=5;

	public SpawnTrafficLightsOnClick spawnClick;

	private GameObject logo;

	public bool startImmediatly=false;

	private bool once=true;

	// Use this for initialization
	void Start () {
		// The flag is read before level 1 sets it to 1, so the first visit after Initalize shows
		// the intro and later loads skip it.
		int restart = PlayerPrefs.GetInt("restart");

		if(Application.loadedLevel==1){
			PlayerPrefs.SetInt("restart",1);
		}

		if(restart==1){//restart
			startImmediatly=true;
			logo = GameObject.FindGameObjectWithTag("LOGO");
			if(logo)logo.SetActive(false);

		}else{
			logo=GameObject.FindGameObjectWithTag("LOGO");
		}

	}
	
	// Update is called once per frame
	void Update () {
		if(startImmediatly || Input.GetMouseButtonDown(0)){
			if(once){
				once=false;
				iTween.RotateTo(Camera.main.gameObject,iTween.Hash("rotation",new Vector3(90,0,0),"delay",delay,"time",time,"easetype",iTween.EaseType.easeInQuint,"ignoretimescale",true,"oncomplete","setArrowActive"));
				if(groupToEnable)groupToEnable.SetActive(true);
				if(playerNavMeshAgent)playerNavMeshAgent.enabled=true;
				if(playerScript)playerScript.enabled=true;
				AudioSource.PlayClipAtPoint(startCar,Camera.main.transform.position,.7f);
			}
		}

		if(!once && logo){
			logo.guiTexture.color=new Color(logo.guiTexture.color.r,logo.guiTexture.color.g,logo.guiTexture.color.b,logo.guiTexture.color.a-Time.deltaTime/3.5f);
		}
	}

	public void setArrowActive(){
		if(spawnClick)spawnClick.enabled=true;
		if(PlayerArrow)PlayerArrow.SetActive(true);
	}
}
