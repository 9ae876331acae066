using UnityEngine;

public class RotateSample : MonoBehaviour {

	//  iTween can 
	//  rotate a target,
	//  set its location, 
	//  spin on an axis for easy looping, 
	//  ease its motion over time,
	//  provide feedback events
	//  for other scripts to know when it is done rotating 
	//  plus much more.

	void Start () {
		// RotateBy amounts are fractions of a full turn, so 0.25 swings a quarter turn and back,
		// starting after 0.4 s.
		iTween.RotateBy(gameObject, iTween.Hash("x", .25, "easeType", "easeInOutBack", "loopType", "pingPong", "delay", .4));
	}
}
