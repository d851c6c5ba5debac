// Stand-in for Standard Assets' BlurEffect, a renderer image effect: it keeps its settings and draws nothing.
using UnityEngine;

public class BlurEffect : MonoBehaviour {
	public int iterations;
}
