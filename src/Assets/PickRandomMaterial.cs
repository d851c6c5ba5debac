/*
 * Assigns a random material at start; quantity must not exceed the length of materials.
 */
using UnityEngine;

public class PickRandomMaterial : MonoBehaviour {

	
	public Material[] materials;
	public int quantity;
	// Use this for initialization
	void Start () {
		int number=Random.Range(0,quantity);
		renderer.material=materials[number];
	}
}
