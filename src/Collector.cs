/*
 * Tracks what the player's collider picks up during a run and checks the selected mission against
 * those counts. SetColParent moves the collider under the plane's craft, picks the mission from
 * the saved mission id, then tells the craft to reset. From then on, trigger hits, TakeRing and
 * ShootATrap raise counters and update the coin and mission labels. They also send pickup effects
 * by SendMessage to the craft, the upper bar, the main camera and the scene root. A met counted
 * target is reported once, and SetStatistics or Successfulled hands distance and coins to the main
 * camera at the end.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

public class Collector: MonoBehaviour
{
	public Sprite[] images;
	/// <summary>
	/// Two coin labels kept in step; every write sets both to the same string.
	/// </summary>
	public Text[] coins = new Text[2];
	/// <summary>
	/// Coins collected this run with the multiplier applied; reported by SetStatistics and
	/// Successfulled.
	/// </summary>
	private int coincnt;
	public AudioSource coinse;
	public AudioSource bonusse;
	public Image power;
	// missions val---------------------
	public Image mimage;
	public RectTransform uppbar;
	/// <summary>
	/// Coins added per coin pickup: 1 from Start, 2 after a gx2box, back to 1 through NotGx2.
	/// </summary>
	private int coinmux;
	/// <summary>
	/// Latest progress copied from the counter the current mission watches; shown in the mission
	/// labels and sent with the pause params.
	/// </summary>
	private int mission;
	/// <summary>
	/// Two mission progress labels, always written with the same text.
	/// </summary>
	public Text[] mistexts = new Text[2];
	// ---------var for statistic
	private int giftcount;
	private int shieldcount;
	private int bulletcount;
	private int pluscount;
	private int nitrocount;
	private int ringcount;
	//-------- mission type & result
	private int mistype;
	/// <summary>
	/// Target for counted missions (types 1 and 4 to 9); meter and time targets go to the scene
	/// root instead and leave this unchanged.
	/// </summary>
	private int misresult;
	/// <summary>
	/// Traps shot, counted by ShootATrap whatever the mission type.
	/// </summary>
	private int trapcount;
	/// <summary>
	/// Frames left before the plane object is hidden; 0 means no countdown is running.
	/// </summary>
	private int destroytime;
	
	void Start()
	{
		coinmux = 1;
	}

	void Update()
	{
		// Counts down one per frame after SetStatistics sets 32. On reaching 0 it hides
		// transform.parent.parent, which after SetColParent is the plane holding the craft.
		if (destroytime > 0)
		{
			destroytime--;
			if (destroytime == 0)
			{
				transform.parent.parent.gameObject.SetActive(false);
			}
		}
	}
	/*
	 * craft type:
	 * 0: no type
	 * 1: bullet
	 * 2: gas
	 * 3: shield
	 */
	public void SetCraftPower(int type)
	{
		Image img;
		// Types 1 to 3 make the power icon visible and show images[0], [1] or [2]; any other
		// value, 0 included, hides it, so images needs at least three sprites.
		switch(type)
		{
			case 1: //bullet
				if (!power.gameObject.activeSelf)
					power.gameObject.SetActive(true);
				img = power.gameObject.GetComponent<Image>();
				img.sprite = images[0];
				break;
			case 2: //gas
				if (!power.gameObject.activeSelf)
					power.gameObject.SetActive(true);
				img = power.gameObject.GetComponent<Image>();
				img.sprite = images[1];
				break;
			case 3: //shield
				if (!power.gameObject.activeSelf)
					power.gameObject.SetActive(true);
				img = power.gameObject.GetComponent<Image>();
				img.sprite = images[2];
				break;
			default:
				power.gameObject.SetActive(false);
				break;
		}
	}
	/* 
	 * mission params:
	 * 1: get N coins
	 * 2: go to meter x
	 * 3: time limit y
	 * 4: shoot down n traps
	 * 5: acquire n rings
	 * 6: use nitro n times
	 * 7: use shield n times
	 * 8: use bullets n times
	 * 9: get n health bonuses
	 */
	private void SetColParent()
	{
		// Moves this collider under the craft found at plane/craft beneath its current parent, so
		// later transform.parent messages (TakedBullet, SetShibox, AddHealthBar, SetDefaults)
		// reach the craft; mission setup then runs before the craft resets.
		transform.parent = transform.parent.Find("plane").transform.Find("craft").transform;
		MissionTester();
		transform.parent.SendMessage("SetDefaults");
		
	}
	
	/// <summary>
	/// Maps the saved mission id to a type and target. Counted missions store the target in
	/// misresult, while meter and time missions send theirs to the scene root through SetMeterType
	/// or SetTimeType. Coin missions also write coincnt / target to both coin labels, e.g. "0 / 50"
	/// for id 0 before any coin. Any id above 59 gets a 240 time mission.
	/// </summary>
	private void MissionTester()
	{
		mistype = 0;
		// The id is zero based; SendPauseParams shows it plus 1.
		int mid = PlayerPrefs.GetInt("missionid");
		switch (mid)
		{
			case 0:
				mistype = 1;
				misresult = 50;
				coins[0].text = coincnt + " / " + misresult;
				coins[1].text = coincnt + " / " + misresult;
				break;
			case 1:
				mistype = 2;
				transform.root.SendMessage("SetMeterType",50000);
				break;
			case 2:
				mistype = 3;
				transform.root.SendMessage("SetTimeType",60);
				break;
			case 3:
				mistype = 4;
				misresult = 10;
				break;
			case 4:
				mistype = 5;
				misresult = 5;
				break;
			case 5:
				mistype = 6;
				misresult = 2;
				break;
			case 6:
				mistype = 7;
				misresult = 2;
				break;
			case 7:
				// Several ids share a type with rising targets, e.g. ids 3, 7 and 12 are trap
				// missions of 10, 20 and 25.
				mistype = 4;
				misresult = 20;
				break;
			case 8:
				mistype = 8;
				misresult = 2;
				break;
			case 9:
				mistype = 9;
				misresult = 1;
				break;
			case 10:
				mistype = 2;
				transform.root.SendMessage("SetMeterType",100000);
				break;
			case 11:
				mistype = 5;
				misresult = 8;
				break;
			case 12:
				mistype = 4;
				misresult = 25;
				break;
			case 13:
				mistype = 1;
				misresult = 250;
		coins[0].text = coincnt + " / " + misresult;
		coins[1].text = coincnt + " / " + misresult;
				break;
			case 14:
				mistype = 7;
				misresult = 3;
				break;
			case 15:
				mistype = 3;
				transform.root.SendMessage("SetTimeType",120);
				break;
			case 16:
				mistype = 6;
				misresult = 5;
				break;
			case 17:
				mistype = 2;
				transform.root.SendMessage("SetMeterType",150000);
				break;
			case 18:
				mistype = 8;
				misresult = 6;
				break;
			case 19:
				mistype = 4;
				misresult = 30;
				break;
			case 20:
				mistype = 1;
				misresult = 300;
				coins[0].text = coincnt + " / " + misresult;
				coins[1].text = coincnt + " / " + misresult;
				break;
			case 21:
				mistype = 5;
				misresult = 10;
				break;
			case 22:
				mistype = 4;
				misresult = 40;
				break;
			case 23:
				mistype = 9;
				misresult = 4;
				break;
			case 24:
				mistype = 6;
				misresult = 6;
				break;
			case 25:
				mistype = 3;
				transform.root.SendMessage("SetTimeType",200);
				break;
			case 26:
				mistype = 7;
				misresult = 7;
				break;
			case 27:
				mistype = 4;
				misresult = 50;
				break;
			case 28:
				mistype = 2;
				transform.root.SendMessage("SetMeterType",200000);
				break;
			case 29:
				mistype = 5;
				misresult = 12;
				break;
			case 30:
				mistype = 6;
				misresult = 8;
				break;
			case 31:
				mistype = 4;
				misresult = 60;
				break;
			case 32:
				mistype = 1;
				misresult = 400;
				coins[0].text = coincnt + " / " + misresult;
				coins[1].text = coincnt + " / " + misresult;
				break;
			case 33:
				mistype = 3;
				transform.root.SendMessage("SetTimeType",240);
				break;
			case 34:
				mistype = 6;
				misresult = 8;
				break;
			case 35:
				mistype = 4;
				misresult = 65;
				break;
			case 36:
				mistype = 2;
				transform.root.SendMessage("SetMeterType",250000);
				break;
			case 37:
				mistype = 5;
				misresult = 15;
				break;
			case 38:
				mistype = 7;
				misresult = 8;
				break;
			case 39:
				mistype = 3;
				transform.root.SendMessage("SetTimeType",280);
				break;
			case 40:
				mistype = 1;
				misresult = 440;
				coins[0].text = coincnt + " / " + misresult;
				coins[1].text = coincnt + " / " + misresult;
				break;
			case 41:
				mistype = 4;
				misresult = 70;
				break;
			case 42:
				mistype = 2;
				transform.root.SendMessage("SetMeterType",300000);
				break;
			case 43:
				mistype = 4;
				misresult = 75;
				break;
			case 44:
				mistype = 5;
				misresult = 20;
				break;
			case 45:
				mistype = 6;
				misresult = 10;
				break;
			case 46:
				mistype = 3;
				transform.root.SendMessage("SetTimeType",300);
				break;
			case 47:
				mistype = 4;
				misresult = 80;
				break;
			case 48:
				mistype = 2;
				transform.root.SendMessage("SetMeterType",320000);
				break;
			case 49:
				mistype = 7;
				misresult = 10;
				break;
			case 50:
				mistype = 3;
				transform.root.SendMessage("SetTimeType",320);
				break;
			case 51:
				mistype = 4;
				misresult = 85;
				break;
			case 52:
				mistype = 1;
				misresult = 480;
				coins[0].text = coincnt + " / " + misresult;
				coins[1].text = coincnt + " / " + misresult;
				break;
			case 53:
				mistype = 2;
				transform.root.SendMessage("SetMeterType",350000);
				break;
			case 54:
				mistype = 5;
				misresult = 25;
				break;
			case 55:
				mistype = 4;
				misresult = 90;
				break;
			case 56:
				mistype = 3;
				transform.root.SendMessage("SetTimeType",360);
				break;
			case 57:
				mistype = 2;
				transform.root.SendMessage("SetMeterType",400000);
				break;
			case 58:
				mistype = 3;
				transform.root.SendMessage("SetTimeType",500);
				break;
			case 59:
				mistype = 4;
				misresult = 100;
				break;
			default:
				mistype = 3;
				transform.root.SendMessage("SetTimeType",240);
				break;
		}
		// Runs after the switch so mistype is set before choosing which mission panel and icon to
		// show.
		SetMissTextEnable();
	}

	/// <summary>
	/// Handles one tagged pickup per trigger, deactivating the picked object, then runs the mission
	/// check for any collider while a mission is active.
	/// </summary>
	void OnTriggerEnter(Collider other)
	{
		if (other.tag.Equals("coin"))
		{
			other.transform.eulerAngles = Vector3.zero;
			other.gameObject.SetActive(false);
			// Adds the multiplier, so while a gx2box is active 10 coins give 20.
			this.coincnt += this.coinmux;
			// Coin missions show progress against the target, e.g. "12 / 50". Other missions show
			// only the count, and so do coin missions after completion, since mistype is then -9.
			if (mistype == 1)
			{
				coins[0].text = coincnt + " / " + misresult;
				coins[1].text = coincnt + " / " + misresult;
			}
			else
			{
				coins[0].text = "" + coincnt;
				coins[1].text = "" + coincnt;
			}
			this.coinse.Play();
		}
		else if (other.tag.Equals("bullbox"))
		{
			giftcount++;
			bulletcount++;
			other.gameObject.SetActive(false);
			// Bullet time grows with the saved bultime level: level 0 gives 10, level 2 gives 30.
			int bultime = (PlayerPrefs.GetInt("bultime") + 1) * 10;
			transform.parent.SendMessage("TakedBullet",bultime);
			this.bonusse.Play();
		}
		else if (other.tag.Equals("nitrobox"))
		{
			giftcount++;
			nitrocount++;
			other.gameObject.SetActive(false);
			uppbar.SendMessage("SetNitroBar");
			// Nitro is passed to the camera's root and to the camera itself, besides the upper bar
			// and the craft.
			Camera.main.transform.root.SendMessage("GetNitro");
			Camera.main.transform.SendMessage("SetFow");
			this.bonusse.Play();
			transform.parent.SendMessage("SetShibox");
		}
		else if (other.tag.Equals("shibox"))
		{
			giftcount++;
			shieldcount++;
			other.gameObject.SetActive(false);
			uppbar.SendMessage("SetShieldBar");
			transform.parent.SendMessage("SetShibox");
			this.bonusse.Play();
		}
		else if (other.tag.Equals("dx2box"))
		{
			giftcount++;
			other.gameObject.SetActive(false);
			uppbar.SendMessage("SetDx2Bar");
			Camera.main.transform.root.SendMessage("GetDx2");
			this.bonusse.Play();
		}
		else if (other.tag.Equals("gx2box"))
		{
			giftcount++;
			other.gameObject.SetActive(false);
			uppbar.SendMessage("SetGx2Bar");
			// Sets rather than multiplies, so further gx2boxes keep the value at 2 instead of
			// stacking.
			coinmux = 2;
			this.bonusse.Play();
		}
		else if (other.tag.Equals("plusbox"))
		{
			giftcount++;
			pluscount++;
			other.gameObject.SetActive(false);
			transform.parent.SendMessage("AddHealthBar");
			this.bonusse.Play();
		}
		// Runs on every trigger, not only pickups, so the labels refresh from the current counts.
		if (mistype > 0) ControllMission();
	}

	/// <summary>
	/// Rings arrive through this public call rather than a trigger tag; after completion the check
	/// finds no case for -9 and does nothing.
	/// </summary>
	public void TakeRing()
	{
		this.bonusse.Play();
		ringcount++;
		ControllMission();
	}

	/// <summary>
	/// Compares the counter for the current type with misresult. On reaching it the type becomes
	/// -9, the craft gets SetShibox and the root gets MissionCompleted. Meter and time types have
	/// no case, so their completion is not decided here. Example: with a target of 5 rings, the
	/// fifth ring sends MissionCompleted and the label reads "5 / 5".
	/// </summary>
	private void ControllMission()
	{
		switch (mistype)
		{
			case 1:
				if (coincnt >= misresult)
				{
					mistype = -9;
					transform.parent.SendMessage("SetShibox");
					transform.root.SendMessage("MissionCompleted");
				}
				// Coin progress is stored but not written to mistexts, because coin missions show
				// it on the coin labels and their mission panel is hidden.
				mission = coincnt;
				break;
			case 4:
				if (trapcount >= misresult)
				{
					mistype = -9;
					transform.parent.SendMessage("SetShibox");
					transform.root.SendMessage("MissionCompleted");
				}
				mission = trapcount;
				SetMissionText();
				break;
			case 5:
				if (ringcount >= misresult)
				{
					mistype = -9;
					transform.parent.SendMessage("SetShibox");
					transform.root.SendMessage("MissionCompleted");
				}
				mission = ringcount;
				SetMissionText();
				break;
			case 6:
				if (nitrocount >= misresult)
				{
					mistype = -9;
					transform.parent.SendMessage("SetShibox");
					transform.root.SendMessage("MissionCompleted");
				}
				mission = nitrocount;
				SetMissionText();
				break;
			case 7:
				if (shieldcount >= misresult)
				{
					mistype = -9;
					transform.parent.SendMessage("SetShibox");
					transform.root.SendMessage("MissionCompleted");
				}
				mission = shieldcount;
				SetMissionText();
				break;
			case 8:
				if (bulletcount >= misresult)
				{
					mistype = -9;
					transform.parent.SendMessage("SetShibox");
					transform.root.SendMessage("MissionCompleted");
				}
				mission = bulletcount;
				SetMissionText();
				break;
			case 9:
				if (pluscount >= misresult)
				{
					mistype = -9;
					transform.parent.SendMessage("SetShibox");
					transform.root.SendMessage("MissionCompleted");
				}
				mission = pluscount;
				SetMissionText();
				break;
		}
	}

	public void ShootATrap()
	{
		// Traps are counted during any mission, but only trap missions check the target on each
		// shot.
		trapcount++;
		if (mistype == 4)
		{
			ControllMission ();
		}
	}

	public void NotGx2()
	{
		coinmux = 1;
	}

	/// <summary>
	/// Sends [distance, coins] to the main camera as GameFinished and starts the 32-frame countdown
	/// in Update that hides the plane.
	/// </summary>
	public void SetStatistics(int dis)
	{
		int[] dat = new int[2];
		dat[0] = dis;
		dat[1] = coincnt;
		Camera.main.SendMessage("GameFinished",dat);
		destroytime = 32;
	}
	/// <summary>
	/// Sends the same data as SetStatistics, but as GameSuccessfully and without the hide
	/// countdown.
	/// </summary>
	public void Successfulled(int dis)
	{
		int[] dat = new int[2];
		dat[0] = dis;
		dat[1] = coincnt;
		Camera.main.SendMessage("GameSuccessfully",dat);
	}

	/**
	 * params for pause:
	 * 0: mission number
	 * 1: current value
	 * 2: target value
	 * 3: mission type
	 */
	public void SendPauseParams(int[] prs)
	{
		// Builds [mission number, current, target, type] for the pause screen.
		int[] vals = new int[4];
		vals[0] = PlayerPrefs.GetInt("missionid") + 1;
		// Meter and time progress is kept outside this class, so the caller's prs[0] and prs[1]
		// are used as current and target; prs must then hold at least two values.
		if (mistype == 2 || mistype == 3)
		{
			vals[1] = prs[0];
			vals[2] = prs[1];
		}else
		{
			vals[1] = mission;
			vals[2] = misresult;
		}
		vals[3] = mistype;
		Camera.main.SendMessage("SendPaused",vals);
	}

	private void SetMissionText()
	{
		mistexts[0].text = mission + " / " + misresult;
		mistexts[1].text =mission + " / " + misresult;
	}

	/// <summary>
	/// Coin, meter and time missions hide the mission panel, the parent of the first label. Counted
	/// missions keep it and load an icon from textures/mimage/ numbered per type, e.g. type 5 loads
	/// textures/mimage/14; the icon is skipped when mimage is unset.
	/// </summary>
	private void SetMissTextEnable()
	{
		switch (mistype)
		{
			case 1: case 2: case 3:
				mistexts[0].transform.parent.gameObject.SetActive(false);
				break;
			
			case 4:
				if (mimage != null)
				{
					Image img = mimage.GetComponent<Image>();
					img.sprite = Resources.Load<Sprite>("textures/mimage/" + 3);
				}
				break;
			case 5:
				if (mimage != null)
				{
					Image img = mimage.GetComponent<Image>();
					img.sprite = Resources.Load<Sprite>("textures/mimage/" + 14);
				}
				break;
			case 6:
				if (mimage != null)
				{
					Image img = mimage.GetComponent<Image>();
					img.sprite = Resources.Load<Sprite>("textures/mimage/" + 5);
				}
				break;
			case 7:
				if (mimage != null)
				{
					Image img = mimage.GetComponent<Image>();
					img.sprite = Resources.Load<Sprite>("textures/mimage/" + 6);
				}
				break;
			case 8:
				if (mimage != null)
				{
					Image img = mimage.GetComponent<Image>();
					img.sprite = Resources.Load<Sprite>("textures/mimage/" + 7);
				}
				break;
			case 9:
				if (mimage != null)
				{
					Image img = mimage.GetComponent<Image>();
					img.sprite = Resources.Load<Sprite>("textures/mimage/" + 8);
				}
				break;
			default:
				mistexts[0].text = mission + " / " + misresult;
				mistexts[1].text =mission + " / " + misresult;
				break;
		}
	}
	
}
