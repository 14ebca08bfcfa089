// Stand-in for the ad service (not its code): a request is logged, and no ad is shown.
using UnityEngine;

public class AdManager
{
	public static AdManager Instance = new AdManager();

	public void Start()
	{
	}

	public void Update()
	{
	}

	public void CreateAndRequestInterstitial()
	{
		Debug.Log("AdManager: interstitial requested");
	}
}
