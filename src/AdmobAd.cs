/*
 * Initializes AdMob on Start and requests an interstitial. A coroutine then checks once a second,
 * up to 8 times, whether the ad is ready, and displays it if so.
 */
using UnityEngine;
using System.Collections;

public class AdmobAd : MonoBehaviour {

    void Start()
    {

        AdMob.init("YOUR_ADMOB_PUBLISHER_ID", "YOUR_ADMOB_PUBLISHER_ID");

		StartCoroutine (WantAddver ());

    }

	IEnumerator WantAddver()
	{
		bool wait = true;

		int cnt = 0;

		AdMob.requestInterstital("YOUR_ADMOB_INTERSTITIAL_UNIT_ID", "YOUR_ADMOB_INTERSTITIAL_UNIT_ID");

		while (wait && cnt < 8)
		{

			wait = !AdMob.isInterstitalReady ();

			yield return new WaitForSeconds(1f);

			cnt++;

		}

		 // wait is false only if one of the 8 checks found the ad ready. The display then comes
		 // one second after that check.
		 if (!wait)
		{
			AdMob.displayInterstital();
		}

	}

	void ShowOnMission()
	{
		if(AdMob.isInterstitalReady())
		{
			AdMob.displayInterstital();
		}
	}
}
