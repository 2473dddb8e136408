/*
 * Runs a MonoBehaviour through phases made of coroutines and lets plain code drive it.
 * ActivityBehaviour sets status, then runs Starting, Running and Ending in that order and destroys
 * its own GameObject. ActivityBehaviourManager creates the component by type name on demand and
 * forwards Run and End to it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public abstract class ActivityBehaviour : MonoBehaviour
{
	public enum Status
	{
		Created,
		Starting,
		Running,
		Ending,
		Finished,
		Null
	}

	public Status status;

	/// <summary>
	/// Stopping first cancels any chain already in progress, so a repeated Run restarts at Starting
	/// instead of running two chains.
	/// </summary>
	public virtual void Run() {
		StopAllCoroutines();
		StartCoroutine(StartRoutine());
	}

	/// <summary>
	/// This also stops a running StartRoutine, so End called midway jumps straight to Ending.
	/// </summary>
	public virtual void End() {
		StopAllCoroutines();
		StartCoroutine(EndRoutine());
	}

	protected virtual IEnumerator Starting() { yield return 0; }
	protected virtual IEnumerator Running() { yield return 0; }
	protected virtual IEnumerator Ending() { yield return 0; }

	IEnumerator StartRoutine() {
		status = Status.Starting;
		yield return StartCoroutine(Starting());

		status = Status.Running;
		yield return StartCoroutine(Running());

		status = Status.Ending;
		yield return StartCoroutine(Ending());

		status = Status.Finished;

		// After this, Unity's null comparison makes the manager's isRunning false.
		Destroy(gameObject);
	}

	IEnumerator EndRoutine() {
		status = Status.Ending;
		yield return StartCoroutine(Ending());

		status = Status.Finished;

		Destroy(gameObject);
	}
}

public class ActivityBehaviourManager
{
	private string myBehaviourName;
	private ActivityBehaviour myBehaviour;

	private ActivityBehaviourManager() { }

	public static ActivityBehaviourManager Create<T>() where T : ActivityBehaviour {
		return new ActivityBehaviourManager() {
			myBehaviourName = typeof(T).Name,
		};
	}

	private void PrepareAccess() {
		if (myBehaviour == null) {
			// Once the previous object is destroyed, the next Run or End builds a new one whose
			// status starts at Created.
			myBehaviour = new GameObject().AddComponent(myBehaviourName) as ActivityBehaviour;
			myBehaviour.name = myBehaviourName;
		}
	}

	public void Run() {
		PrepareAccess();
		myBehaviour.Run();
	}

	/// <summary>
	/// Run fires on the first MoveNext, not on this call; each later step returns true until the
	/// object is destroyed, then false once.
	/// </summary>
	public IEnumerator<bool> Running() {
		Run();
		while (isRunning) {
			yield return true;
		}

		yield return false;
	}

	public void End() {
		PrepareAccess();
		myBehaviour.End();
	}

	public IEnumerator<bool> Ending() {
		End();

		while (isRunning) {
			yield return true;
		}

		yield return false;
	}

	protected IEnumerator<bool> Starting() {
		Run();

		while (status == ActivityBehaviour.Status.Starting) {
			yield return true;
		}

		yield return false;
	}

	public bool isRunning { get { return myBehaviour != null; } }

	public ActivityBehaviour.Status status {
		get {
			if (myBehaviour != null) {
				return myBehaviour.status;
			} else {
				return ActivityBehaviour.Status.Null;
			}
		}
	}
}
