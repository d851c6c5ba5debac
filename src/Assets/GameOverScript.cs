/*
 * Runs the game-over sequence once added to a camera. It shows a random text object and clip from
 * the GameOverTextList on the camera tagged Second Camera. When that clip ends, it slides in the
 * denied object, plays its clip after a short delay, and reloads the level on click.
 */
using UnityEngine;

public class GameOverScript : MonoBehaviour {

	private GameObject theText;
	private GameObject denied;

	
	private int count=10;
	private AudioSource theSource;

	private GameObject secondCamera;
	private GameObject deniedObj;

	private float OldZ;
	private float timer;
	private bool once=true;

	// Use this for initialization
	void Start () {
		// The index runs from 0 to 9 because the integer upper bound is exclusive, so both lists
		// need ten entries.
		int index = Random.Range(0,count);
		secondCamera=GameObject.FindGameObjectWithTag("Second Camera");

		secondCamera.camera.enabled=true;

		theText= secondCamera.GetComponent<GameOverTextList>().getRandomText3D(index);
		theText.SetActive(true);

		OldZ=theText.transform.position.z;
		// Pulls the text a third closer in z, e.g. z=9 becomes 6, then tweens it back to 9 over
		// 0.4 s.
		theText.transform.position+=new Vector3(0,0,-theText.transform.position.z/3f);
		iTween.MoveTo(theText,iTween.Hash("z",OldZ,"time",.4f));

		AudioClip clip= secondCamera.GetComponent<GameOverTextList>().getRandomClip(index);

		theSource= GameObject.FindGameObjectWithTag("SecondCameraAudioSource").audio;
		theSource.clip=clip;
		theSource.Play();

		Camera.main.gameObject.GetComponent<SpawnTrafficLightsOnClick>().enabled=false;
	}
	
	// Update is called once per frame
	void Update () {
		if(deniedObj==null){
			if(theSource && !theSource.isPlaying){ 
				deniedObj = secondCamera.GetComponent<GameOverTextList>().getDenied();

				float OldZ=deniedObj.transform.position.z;
				deniedObj.SetActive(true);
				deniedObj.transform.position+=new Vector3(0,0,-deniedObj.transform.position.z/3f);
				iTween.MoveTo(deniedObj,iTween.Hash("z",OldZ,"time",.4f));

				theSource.clip=secondCamera.GetComponent<GameOverTextList>().getDeniedClip();
			}

		}else{
			timer+=Time.deltaTime;
			// Starts the denied clip 0.12 s after the denied object appears, and only once.
			if(timer>.12f && once){
				once=false;
				theSource.Play();
			}
			if(Input.GetMouseButtonDown(0)){
				Application.LoadLevel(Application.loadedLevel);
			}
		}
	}
}
