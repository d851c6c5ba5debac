/*
 * Holds the game-over texts and clips that GameOverScript reads. The same index selects a text and
 * its clip, so the two arrays must line up.
 */
using UnityEngine;

public class GameOverTextList : MonoBehaviour {

	public GameObject[] Text3D;
	public AudioClip[] Clips;

	public GameObject denied;
	public AudioClip deniedClip;

	// Use this for initialization
	void Start () {
	}

	public GameObject getRandomText3D(int index){
		return Text3D[index];
	}

	public AudioClip getRandomClip(int index){
		return Clips[index];
	}

	public GameObject getDenied(){
		return denied;
	}

	public AudioClip getDeniedClip(){
		return deniedClip;
	}
}
