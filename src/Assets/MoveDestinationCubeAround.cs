/*
 * Oscillates the object along the iTween axis key in axis by amount each way, with each move's
 * oncomplete starting the opposite move.
 */
using UnityEngine;

public class MoveDestinationCubeAround : MonoBehaviour {
	
	public string axis;
	public float amount;

	// Use this for initialization
	void Start () {
		moveDown();
	}
	
	public void moveUp(){
		iTween.MoveBy(gameObject,iTween.Hash(axis,amount,"oncomplete","moveDown"));
	}

	public void moveDown(){
		iTween.MoveBy(gameObject,iTween.Hash(axis,-amount,"oncomplete","moveUp"));
	}
}
