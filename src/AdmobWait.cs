/*
 * Requests an interstitial on Start and checks up to 16 times, once a second, whether it is ready.
 * It is shown only after ShowAdd is called, and then only once.
 */
using UnityEngine;
using System.Collections;

public class AdmobWait : MonoBehaviour {

	/// <summary>
	/// 0 until ShowAdd is called. 1 means show the ad as soon as it is ready. Set to 2 just before
	/// this component is removed.
	/// </summary>
	int showid;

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

		while (wait && cnt < 16)
		{

			wait = !AdMob.isInterstitalReady ();

			yield return new WaitForSeconds(1f);

			cnt++;

		}
	}

	void Update()
	{

		if(showid == 1 && AdMob.isInterstitalReady())
		{

			SendMessage("SetBtns");

			AdMob.displayInterstital();

			showid = 2;

			// Removing this component stops Update, so the ad is shown once.
			Destroy(GetComponent("AdmobWait"));

		}

	}

	public void ShowAdd()
	{
		showid = 1;
	}
	
}
