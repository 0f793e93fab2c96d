/*
 * Asks the persistent AdsManager, when one exists, for the ad set by loc as this object starts.
 */
using UnityEngine;

public class AdsRunAtStart : MonoBehaviour {
	
	public Location loc;

	private void Start () {
		if (AdsManager.Instance) AdsManager.Instance.ShowAds(loc);
	}
	
}
