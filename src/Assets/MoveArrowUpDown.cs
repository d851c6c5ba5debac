/*
 * Bobs the object along local y forever: moveUp shifts it by -1 and moveDown by +1, and each
 * tween's oncomplete starts the other.
 */
using UnityEngine;

public class MoveArrowUpDown : MonoBehaviour {
	// Use this for initialization
	void Start () {
		moveUp(	);
	}
	
	public void moveUp(){
		iTween.MoveBy(gameObject,iTween.Hash("y",-1f,"oncomplete","moveDown","islocal",true,"easetype",iTween.EaseType.easeOutCubic));
	}

	public void moveDown(){
		iTween.MoveBy(gameObject,iTween.Hash("y",1f,"oncomplete","moveUp","islocal",true,"easetype",iTween.EaseType.easeOutCubic));
	}
}
