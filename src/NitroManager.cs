/*
 * Shows a four-segment nitro upgrade bar whose count of bought segments is saved as nitrotime.
 * Start fills the bought segments, moves the take button beside the next one and shows its price.
 * TakedNitro spends money, fills the next segment, saves the new count and repositions the button.
 * At four segments it removes the button and the price label instead.
 */
using UnityEngine;
using UnityEngine.UI;

public class NitroManager : MonoBehaviour 
{
	/// <summary>
	/// Segment n lights up as the (n+1)th purchase.
	/// </summary>
	public RectTransform[] liquids=new RectTransform[4];
	public RectTransform take;
	public AudioSource filing;
	public Text mymny;
	public Text[] prices=new Text[2];

	private int secid;

	private int price;
	// Use this for initialization
	void Start () 
	{
		secid=PlayerPrefs.GetInt("nitrotime");
		SetBars();
	}
	private void SetBars()
	{
		// Expects nitrotime between 0 and 4. Segments bought earlier get FullInBar, while a new
		// purchase gets FillInBar.
		for(int n=0; n<secid; n++)
		{
			liquids[n].gameObject.SetActive(true);
			liquids[n].SendMessage("FullInBar");
		}
		if(secid==4)
		{
			Destroy(take.gameObject);
			Destroy(prices[0].gameObject);
		}
		else
		{
			SetTakePos();
		}
	}
	private void SetTakePos()
	{
		// The button steps 95 units right per segment: 110, 205, 300, 395.
		switch(secid)
		{
		case 1:
			take.anchoredPosition=new Vector2(205f,-16f);
			break;
		case 2:
			take.anchoredPosition=new Vector2(300f,-16f);
			break;
		case 3:
			take.anchoredPosition=new Vector2(395f,-16f);
			break;
		default:
			take.anchoredPosition=new Vector2(110f,-16f);
			break;
		}
		SetPrices();
	}
	private void SetPrices()
	{
		// The price rises with segments owned: 10000, 20000, 30000, then 50000.
		switch(secid)
		{
				case 1:
			prices[0].text="20.000";
			prices[1].text="20.000";
			price=20000;
			break;
				case 2:
			prices[0].text="30.000";
			prices[1].text="30.000";
			price=30000;
			break;
				case 3:
			prices[0].text="50.000";
			prices[1].text="50.000";
			price=50000;
			break;
		default:
			prices[0].text="10.000";
			prices[1].text="10.000";
			price=10000;
			break;
		}
	}

	public void TakedNitro()
	{
		int mymny=PlayerPrefs.GetInt("money");
		if((mymny>=price) && (secid<4))
		{
			mymny-=price;
			PlayerPrefs.SetInt("money",mymny);
			// this.mymny is the Text field, hidden here by the local int of the same name.
			this.mymny.SendMessage("SetUi",mymny);
			liquids[secid].gameObject.SetActive(true);
			liquids[secid].SendMessage("FillInBar");
			filing.Play();
			secid++;
			PlayerPrefs.SetInt("nitrotime",secid);
			if(secid==4)
			{
				Destroy(take.gameObject);
				Destroy(prices[0].gameObject);
			}
			else
				SetTakePos();
		}
	}
}
