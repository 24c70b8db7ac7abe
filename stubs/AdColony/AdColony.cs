// Stand-in for the AdColony plugin: a plain stand-in with no ads here. Configure is accepted, no
// rewarded video (V4VC) is ever available and ShowV4VC shows nothing; OnV4VCResult and
// OnAdAvailabilityChange are there for the game to subscribe to (only a test ever calls them).
using UnityEngine;

public class AdColony : MonoBehaviour
{
	public delegate void V4VCResultDelegate(bool success, string name, int amount);
	public delegate void AdAvailabilityChangeDelegate(bool available, string zoneId);

	public static V4VCResultDelegate OnV4VCResult;
	public static AdAvailabilityChangeDelegate OnAdAvailabilityChange;

	public static void Configure(string appVersion, string appId, params string[] zoneIds)
	{
	}

	public static bool IsV4VCAvailable(string zoneId)
	{
		return false;
	}

	public static bool ShowV4VC(bool popupResult)
	{
		return false;
	}
}
