using UnityEngine;

public class DoNotDestroyYouFucker : MonoBehaviour {

	// Use this for initialization
	void Awake () {
		// Keeps this object alive across scene loads, including level reloads.
		DontDestroyOnLoad(gameObject);
	}
	
	// Update is called once per frame
	void Update () {
		DontDestroyOnLoad(gameObject);
	}
}
