/*
 * Drives the mission briefing panel. Awake locks the play button for 80 frames and asks
 * mainmanager to ShowAdd partway through. SetMissionId reads the saved mission id and shows its
 * task text and one-based level. It shows the money with dot separators and tells addnitor
 * TakeAble. It loads the image for the task type, then runs the same one-time gift check as the
 * scroller. A pending gift pays 10000 after a 12-frame countdown.
 */
using UnityEngine;
using UnityEngine.UI;

public class MissionTexts : MonoBehaviour 
{
	public Transform mainmanager;
	public RectTransform congrins;
	public RectTransform manager;
	public RectTransform addnitor;
	public RectTransform tabela;
	public Sprite[] images;
	public Text mission;
	public Text level;
	public Text money;	
	public Button play;
	private int playtime;
	private int gtime;
	private int gifid;

	void Awake()
	{
		Button mbut=play.gameObject.GetComponent<Button>();
		mbut.enabled=false;
		// Counted in frames, not seconds.
		playtime=80;
	}

	// Update is called once per frame
	void Update () 
	{
		if(gtime>0)
		{
			gtime--;
			if(gtime==4)
			{
				// Fires 12 frames after GiftControll sets gtime to 16.
				Congrulations();
			}
		}

		if(playtime>0)
		{
			playtime--;
			// 80 minus 32: ShowAdd is sent on the 48th frame, before the button unlocks.
			if(playtime==32)
			{
				mainmanager.SendMessage("ShowAdd");
			}
			else if(playtime==0)
			{
				Button mbut=play.gameObject.GetComponent<Button>();
				mbut.enabled=true;
			}
		}
	}
	public void SetMissionId()
	{
		int cmisid=PlayerPrefs.GetInt("missionid");
		// mid is the task type used as the image name, and missions share types. For example 3, 7,
		// 12 and 19 all use type 3.
		int mid=0;		
		switch(cmisid)
		{
		case 0:
			mission.text="Collect 50 Coins";
			mid=0;
			break;
				case 1:
			mission.text="50.000 Miles Go";
			mid=1;
			break;
				case 2:
			mission.text="Time Attack 60 \nSeconds";
			mid=2;
			break;
				case 3:
			mission.text="Shoot 10 Traps";
			mid=3;
			break;
				case 4:
			mission.text="Pass Through 5 Rings";
			mid=4;
			break;
				case 5:
			mission.text="Take 2 Nitro Boxs";
			mid=5;
			break;
				case 6:
			mission.text="Take 2 Shields";
			mid=6;
			break;
				case 7:
			mission.text="Shoot 20 Traps";
			mid=3;
			break;
				case 8:
			mission.text="Take 2 Bullet Boxs";
			mid=7;
			break;
				case 9:
			mission.text="Take 1 Health Box";
			mid=8;
			break;
				case 10:
			mission.text="100.000 Miles Go";
			mid=1;
			break;
				case 11:
			mission.text="Pass Through 8 Rings";
			mid=4;
			break;
				case 12:
			mission.text="Shoot 25 Traps";
			mid=3;
			break;
				case 13:
			mission.text="Collect 250 Coins";
			mid=0;
			break;
				case 14:
			mission.text="Take 3 Shields";
			mid=6;
			break;
				case 15:
			mission.text="Time Attack 120 \nSeconds";
			mid=2;
			break;
				case 16:
			mission.text="Take 5 Nitro Boxs";
			mid=5;
			break;
				case 17:
			mission.text="150.000 Miles Go";
			mid=1;
			break;
				case 18:
			mission.text="Take 6 Bullet Boxs";
			mid=7;
			break;
				case 19:
			mission.text="Shoot 30 Traps";
			mid=3;
			break;
				case 20:
			mission.text="Collect 300 Coins";
			mid=0;
			break;
				case 21:
			mission.text="Pass Through 10 Rings";
			mid=4;
			break;
				case 22:
			mission.text="Shoot 40 Traps";
			mid=3;
			break;
				case 23:
			mission.text="Take 4 Health Box";
			mid=8;
			break;
				case 24:
			mission.text="Take 6 Nitro Boxs";
			mid=5;
			break;
				case 25:
			mission.text="Time Attack 200 \nSeconds";
			mid=2;
			break;
				case 26:
			mission.text="Take 7 Shields";
			mid=6;
			break;
				case 27:
			mission.text="Shoot 50 Traps";
			mid=3;
			break;
				case 28:
			mission.text="200.000 Miles Go";
			mid=1;
			break;
				case 29:
			mission.text="Pass Through 12 Rings";
			mid=4;
			break;
				case 30:
			mission.text="Take 8 Nitro Boxs";
			mid=5;
			break;
				case 31:
			mission.text="Shoot 60 Traps";
			mid=3;
			break;
				case 32:
			mission.text="Collect 400 Coins";
			mid=0;
			break;
				case 33:
			mission.text="Time Attack 240 \nSeconds";
			mid=2;
			break;
				case 34:
			mission.text="Take 8 Nitro Boxs";
			mid=5;
			break;
				case 35:
			mission.text="Shoot 65 Traps";
			mid=3;
			break;
				case 36:
			mission.text="250.000 Miles Go";
			mid=1;
			break;
				case 37:
			mission.text="Pass Through 15 Rings";
			mid=4;
			break;
				case 38:
			mission.text="Take 8 Shields";
			mid=6;
			break;
				case 39:
			mission.text="Time Attack 280 \nSeconds";
			mid=2;
			break;
				case 40:
			mission.text="Collect 440 Coins";
			mid=0;
			break;
				case 41:
			mission.text="Shoot 70 Traps";
			mid=3;
			break;
				case 42:
			mission.text="300.000 Miles Go";
			mid=1;
			break;
				case 43:
			mission.text="Shoot 75 Traps";
			mid=3;
			break;
				case 44:
			mission.text="Pass Through 20 Rings";
			mid=4;
			break;
				case 45:
			mission.text="Take 10 Nitro Boxs";
			mid=5;
			break;
				case 46:
			mission.text="Time Attack 300 \nSeconds";
			mid=2;
			break;
				case 47:
			mission.text="Shoot 80 Traps";
			mid=3;
			break;
				case 48:
			mission.text="320.000 Miles Go";
			mid=1;
			break;
				case 49:
			mission.text="Take 10 Shields";
			mid=6;
			break;
				case 50:
			mission.text="Time Attack 320 \nSeconds";
			mid=2;
			break;
				case 51:
			mission.text="Shoot 85 Traps";
			mid=3;
			break;
				case 52:
			mission.text="Collect 480 Coins";
			mid=0;
			break;
				case 53:
			mission.text="350.000 Miles Go";
			mid=1;
			break;
				case 54:
			mission.text="Pass Through 25 Rings";
			mid=4;
			break;
				case 55:
			mission.text="Shoot 90 Traps";
			mid=3;
			break;
				case 56:
			mission.text="Time Attack 360 \nSeconds";
			mid=2;
			break;
				case 57:
			mission.text="400.000 Miles Go";
			mid=1;
			break;
				case 58:
			mission.text="Time Attack 500 \nSeconds";
			mid=2;
			break;
				case 59:
			mission.text="Shoot 100 Traps";
			mid=3;
			break;
		// Mission ids outside 0 to 59 show a 240-second time attack.
		default:
			mission.text="Time Attack 240 \nSeconds";
			mid=2;
			break;
		}
		level.text="Level "+(cmisid+1);
		int mymoney=PlayerPrefs.GetInt("money");
		// Concatenating with the empty string adds nothing here, since SetIntText already returns
		// a string.
		money.text=""+SetIntText(mymoney);
		addnitor.SendMessage("TakeAble");

		SetMisimage(mid);
	}
	private void SetMisimage(int type)
	{
		Image mimage=tabela.gameObject.GetComponent<Image>();
		// Type 3 loads "textures/mimage/3" from Resources.
		mimage.sprite=Resources.Load<Sprite>("textures/mimage/"+type);

		GiftControll();
	}
	private void GiftControll()
	{
		// Same milestone rule as the scroller: giftid keeps the highest milestone paid, so each
		// pays once.
		int cmisid=PlayerPrefs.GetInt("missionid");
		int last=PlayerPrefs.GetInt("giftid");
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
		// The lines child goes after 0.8 seconds, the whole panel after 2.
		Destroy(liness.gameObject,0.8f);
		Destroy(congrins.gameObject,2f);

		int mymoney=PlayerPrefs.GetInt("money");
		mymoney+=10000;
		PlayerPrefs.SetInt("money",mymoney);
		money.text=SetIntText(mymoney);
	}
	/// <summary>
	/// Formats a count with dots every three digits. 1234567 becomes "1.234.567", 45067 becomes
	/// "45.067" and 999 stays "999".
	/// </summary>
	private string SetIntText(int num)
	{
		string text=string.Empty;
		string digits=string.Empty+num;

		int millions=num/1000000;
		int thousands=(num%1000000)/1000;
		int units=num%1000;

		// The lower groups come from the digit string so inner zeros survive. 1005000 gives
		// "1.005.000", where the int 5 would have lost its zeros.
		if(millions>0)
			text+=millions+"."+digits.Substring(digits.Length-6,3)+"."+digits.Substring(digits.Length-3,3);
		else if(thousands>0)
			text+=thousands+"."+digits.Substring(digits.Length-3,3);
		else
			text+=units;
		return text;
	}
}
