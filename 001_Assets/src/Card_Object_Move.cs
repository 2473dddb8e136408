/*
 * Moves a card's world position over time with a VectorInTime tween, and Update copies that tween
 * into the target on each frame. MoveTo goes to an absolute point and MoveAs to an offset. The
 * Reaction variants first move by reactionVector, then on to the destination. Coroutines set
 * isRunning and isCompleted around each move. defaultPosition is captured from the target in Awake
 * for use by ToDefault.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Card_Object_Move : MonoBehaviour {
	public Card_Object target;
	private VectorInTime moveInTime;


	/// <summary>
	/// These flags are kept by the coroutines instead of being read from the tween, so they stay
	/// false until the first move and cover both legs of a reaction move.
	/// </summary>
	public bool isRunning { get; private set; }
	public bool isCompleted { get; private set; }

	private Vector3 defaultPosition;

	public void SetDefaultPosition(Vector3 dpos) {
		defaultPosition = dpos;
	}

	public Vector3 GetDefaultPosition() {
		return defaultPosition;
	}
	
	void Awake() {
		moveInTime = ProgressOfTime.Instantiate<VectorInTime> (transform);
		SetDefaultPosition (target.transform.position);
	}

	void Update() {
		if (moveInTime.isRunning) {
			target.transform.position = moveInTime.nowVector;
		}
	}

	public void Stop() {
		moveInTime.Stop ();
	}

	public void MoveTo(Vector3 endPoint, float time) {
		moveInTime.StartProgress (target.transform.position, endPoint, time);
		StartCoroutine (MoveCoroutine ());
	}

	IEnumerator<WaitForSeconds> MoveCoroutine() {
		isRunning = true;
		isCompleted = false;
		while(moveInTime.isRunning) {
			yield return new WaitForSeconds (0);
		}
		isRunning = false;
		isCompleted = true;
	}

	public void MoveToReaction(Vector3 endPoint, float time, Vector3 reactionVector, float reactionTime) {
		StartCoroutine (MoveToReactionCoroutine (endPoint, time, reactionVector, reactionTime));
	}
	
	IEnumerator<WaitForSeconds> MoveToReactionCoroutine(Vector3 endPoint, float time, Vector3 reactionVector, float reactionTime) {
		// basePosition is captured once, so both legs are measured from where the card was when
		// the call started.
		Vector3 basePosition = target.transform.position;
		isRunning = true;
		isCompleted = false;
		// From basePosition (0,0,0) with reactionVector (0,0,-1) and endPoint (0,0,5), the card
		// first goes to z -1 and then to z 5.
		moveInTime.StartProgress (basePosition, basePosition + reactionVector, reactionTime);
		while(moveInTime.isRunning) {
			yield return new WaitForSeconds (0);
		}
		moveInTime.StartProgress (basePosition + reactionVector, endPoint, time);
		while(moveInTime.isRunning) {
			yield return new WaitForSeconds (0);
		}
		isRunning = false;
		isCompleted = true;
	}

	public void MoveAs(Vector3 destination, float time) {
		// The destination is an offset from the current position, so MoveAs((0,1,0), t) from
		// (2,0,0) ends at (2,1,0).
		moveInTime.StartProgress (target.transform.position, target.transform.position + destination, time);
		StartCoroutine (MoveCoroutine ());
	}

	public void MoveAsReaction(Vector3 destination, float time, Vector3 reactionVector, float reactionTime) {
		StartCoroutine (MoveAsReactionCoroutine (destination, time, reactionVector, reactionTime));
	}
	
	IEnumerator<WaitForSeconds> MoveAsReactionCoroutine(Vector3 destination, float time, Vector3 reactionVector, float reactionTime) {
		Vector3 basePosition = target.transform.position;
		isRunning = true;
		isCompleted = false;
		moveInTime.StartProgress (basePosition, basePosition + reactionVector, reactionTime);
		while(moveInTime.isRunning) {
			yield return new WaitForSeconds (0);
		}
		// The final point is relative to the start, not to the reaction point, so destination
		// (0,0,5) with reaction (0,0,-1) from z 0 still ends at z 5.
		moveInTime.StartProgress (basePosition + reactionVector, basePosition + destination, time);
		while(moveInTime.isRunning) {
			yield return new WaitForSeconds (0);
		}
		isRunning = false;
		isCompleted = true;
	}

	public void ToDefault(float time) {
		MoveTo (defaultPosition, time);
	}
}
