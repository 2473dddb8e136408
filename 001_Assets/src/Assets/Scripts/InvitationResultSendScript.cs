/*
 * Wraps the Metaps component's invitation check and report sending. Start creates the component
 * and its callback object, and nothing is done at all when Numer0nSystem.IsAmazon is set.
 */
using UnityEngine;
using Numer0n.Core;

public class InvitationResultSendScript : MonoBehaviour {
	private Metaps objMetaps;
	private MetapsCallback objMetabsCallback;
	// Use this for initialization
	void Start ()
	{
		if(!Numer0nSystem.IsAmazon)
		{
			objMetabsCallback = new GameObject("MetapsCallback").AddComponent<MetapsCallback>();
			objMetaps = new GameObject("Metaps").AddComponent<Metaps>();
			objMetaps.Initialize(null);
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
	
	public void CallCheckInvitation()
	{
		if(!Numer0nSystem.IsAmazon)
		{
			// Start must have run first; until then objMetaps is still null.
			objMetaps.CheckInvitation();
		}
	}
	
	public void CallSendReport()
	{
		if(!Numer0nSystem.IsAmazon)
		{
			objMetaps.SendReport();
		}
	}
}
