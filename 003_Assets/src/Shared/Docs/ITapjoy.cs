/*
 * Callbacks for the success or failure of sending a TapjoyEvent.
 */
using UnityEngine;

public interface ITapjoyEvent {
	void SendEventSucceeded(TapjoyEvent tapjoyEvent, bool contentIsAvailable);
	void SendEventFailed(TapjoyEvent tapjoyEvent, string error);
}
