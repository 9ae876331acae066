using UnityEngine;

public class MoveSample : MonoBehaviour {

	//  iTween can 
	//  move a target position,
	//  set its location, 
	//  ease its motion over time, 
	//  loop movement and 
	//  provide feedback events
	//  for other scripts to tap into on movement completion
	//  plus much more.

	void Start () {
		// Moves 2 units on x relative to the start, eases, then reverses forever; begins after 0.1 s.
		iTween.MoveBy(gameObject, iTween.Hash("x", 2, "easeType", "easeInOutExpo", "loopType", "pingPong", "delay", .1));
	}
}
