/*
 * Scrolls a horizontal mission strip with touch drags, easing the motion and pulling it back when
 * released past either bound. SetDef sets the left limit and starts at the saved mission. It then
 * checks whether that mission is a gift milestone not yet rewarded. A pending gift counts down in
 * Update and ends in Congrulations, which shows the congratulation panel, adds 10000 to the saved
 * money and asks manager to refresh its money text. Pressing "v" also runs Congrulations.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MisScroller : MonoBehaviour 
{
	public RectTransform manager;
	public RectTransform misscvs;
	public RectTransform congrins;

	private float hors;
	private int statetype;
	private int scrollstate;	
	private Vector2 current=new Vector2(0f,0f);
	private float rate;
	private int scrlim;
	private int gtime;
	private int gifid;

	public void SetDef()
	{		
		scrollstate=1;
		// The strip may scroll left until its x reaches -8960.
		scrlim=8960;
		SetMisScroll();

	}

	// Update is called once per frame
	void Update () 
	{
		if(Input.GetKeyDown("v"))
		{
			Congrulations();
		}


		if(Input.touchCount>0)
		{
			if(Input.GetTouch(0).phase==TouchPhase.Began)
			{
				statetype=1;
				rate=16f;
			}
			if(Input.GetTouch(0).phase==TouchPhase.Moved)
			{
				// Drag movement is multiplied by 8 and builds up in hors, which the easing below
				// then works off.
				hors+=Input.GetTouch(0).deltaPosition.x*8f;
			}
			if(Input.GetTouch(0).phase==TouchPhase.Ended ||
				Input.GetTouch(0).phase==TouchPhase.Canceled)
			{
				rate=16f;
				statetype=-1;
			}
		}

		if(statetype==-1)
		{

			// After release, past the left bound (-scrlim plus a quarter screen) hors becomes the
			// gap back. Example: scrlim 8960, width 800 gives a bound of -8760, so x = -8800 sets
			// hors to 40.
			if(misscvs.anchoredPosition.x < -scrlim+(Screen.width/4))
			{
				hors=-(misscvs.anchoredPosition.x-(-scrlim+(Screen.width/4)));
			}
			if(misscvs.anchoredPosition.x > 0f)
			{
				hors=-misscvs.anchoredPosition.x;
			}
		}

		// Each frame moves 1/rate of the pending distance and keeps the rest. With rate 16 and
		// hors 160 the step is 10 and 150 remains. Motion stops once |hors| is 4 or less.
		if(Mathf.Abs(hors)>4f)
		{
			current.x=hors/rate;
			hors-=(hors/rate);

			if((current.x < 0f) && (misscvs.anchoredPosition.x>-scrlim))
			{
				misscvs.anchoredPosition+=current;
			}
			else if((current.x > 0f) && (misscvs.anchoredPosition.x < Screen.width/4))
			{
				misscvs.anchoredPosition+=current;
			}
		}

		if(gtime>0)
		{
			gtime--;
			// gtime starts at 16, so the reward fires 12 frames after the gift check.
			if(gtime==4)
			{
				Congrulations();
			}
		}
	}

	private void SetMisScroll()
	{
		// Missions past the fourth shift the strip 160 units each. Mission 10 puts it at x = -960.
		int misid=PlayerPrefs.GetInt("missionid")-4;
		if(misid>0)
		{
			misscvs.anchoredPosition=new Vector2(-(misid*160),0f);
		}
		GiftControll();
	}
	private void GiftControll()
	{
		int cmisid=PlayerPrefs.GetInt("missionid");
		int last=PlayerPrefs.GetInt("giftid");
		// giftid holds the highest milestone already paid, so each of 5, 13, 22, 38, 48 and 60
		// starts a gift only once.
		switch(cmisid)
		{
		case 5:
			if(last<5)
			{
				PlayerPrefs.SetInt("giftid",5);
				gtime=16;
				gifid=0;
			}
			break;
		case 13:
			if(last<13)
			{
				PlayerPrefs.SetInt("giftid",13);
				gtime=16;
				gifid=0;
			}
			break;
		case 22:
			if(last<22)
			{
				PlayerPrefs.SetInt("giftid",22);
				gtime=16;
				gifid=0;
			}
			break;
		case 38:
			if(last<38)
			{
				PlayerPrefs.SetInt("giftid",38);
				gtime=16;
				gifid=0;
			}
			break;
		case 48:
			if(last<48)
			{
				PlayerPrefs.SetInt("giftid",48);
				gtime=16;
				gifid=0;
			}
			break;
		case 60:
			if(last<60)
			{
				PlayerPrefs.SetInt("giftid",60);
				gtime=16;
				gifid=0;
			}
			break;
		}
	}
	private void Congrulations()
	{
		congrins.gameObject.SetActive(true);
		Transform liness=congrins.Find("liness");
		// The panel is removed 5 seconds after it is shown.
		Destroy(congrins.gameObject,5f);

		int money=PlayerPrefs.GetInt("money");
		money+=10000;
		PlayerPrefs.SetInt("money",money);
		manager.SendMessage("SetMoneyText");
	}
}
