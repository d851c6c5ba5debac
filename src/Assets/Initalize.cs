using UnityEngine;

public class Initalize : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Clears the restart flag so the first level plays its intro.
		PlayerPrefs.SetInt("restart",0);
		Application.LoadLevel(1);
	}
}
