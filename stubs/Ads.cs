// Stand-in for the two ad SDKs the scripts call (AdMob's static plug-in class; AdColony with ADCVideoZoneType)
// and for two outside assets: the Detonator explosion effect and the car sample's Wheel. No ads are served:
// the calls print what they would show.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class AdMob
	{
		internal static bool ready;
		public static void init(string publisherId, string testId) { }
		public static void requestInterstital(string unitId, string testUnitId) => ready = true;
		public static bool isInterstitalReady() => ready;
		public static void displayInterstital() { ready = false; Debug.Log("AdMob interstitial shown"); }
	}
}

public enum ADCVideoZoneType { None }

public static class AdColony
{
	static readonly List<string> zones = new List<string>();
	public static Action<bool> OnVideoFinished;

	public static void Configure(string version, string appId, params string[] zoneIds)
	{
		zones.Clear();
		zones.AddRange(zoneIds);
	}

	public static bool IsVideoAvailable(string zoneId) => zones.Contains(zoneId);

	public static void ShowVideoAd(string zoneId)
	{
		UnityEngine.Debug.Log("AdColony video shown in zone " + zoneId);
		OnVideoFinished?.Invoke(true);
	}
}

public class Detonator : UnityEngine.MonoBehaviour
{
	public float size = 10;
	public float detail = 1;
}

public class Wheel : UnityEngine.MonoBehaviour
{
	public float compression;
	public float suspensionForceInput;
}
