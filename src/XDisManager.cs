/*
 * Sells four x-dis upgrade levels and saves the count as xdistime. Start fills the bars for levels
 * already bought, then places the buy button and shows the price for the next level. TakedxDis
 * spends saved money, fills the next bar and advances the count. At four levels the button and one
 * price label are destroyed.
 */
using UnityEngine;
using UnityEngine.UI;

public class XDisManager : MonoBehaviour {

	public AudioSource filing;
	public RectTransform take;
	public RectTransform[] liquids=new RectTransform[4];
	public Text[] prices=new Text[2];
	public Text mymny;
	
	int secid;
	int price;

	void Start () {
		secid=PlayerPrefs.GetInt("xdistime");
		SetBars();
	}
	
	void SetBars(){
		// Bars already bought are shown full at once with FullInBar, while a purchase animates its
		// bar with FillInBar.
		for (int i=0;i<secid;i++){
			liquids[i].gameObject.SetActive(true);
			liquids[i].SendMessage("FullInBar");
		}
		if (secid==4){
			Destroy(take.gameObject);
			Destroy(prices[0].gameObject);
		}else{
			SetTakePos();
		}
	}
	
	void SetTakePos(){
		switch (secid){
		case 1 : take.anchoredPosition=new Vector2(205,-16); break;
		case 2 : take.anchoredPosition=new Vector2(300,-16); break;
		case 3 : take.anchoredPosition=new Vector2(395,-16); break;
		default : take.anchoredPosition=new Vector2(110,-16); break;
		}
		SetPrices();
	}
	
	void SetPrices(){
		switch (secid){
		// The price rises with the level: 10000, 20000, 30000 and 50000, while the button moves 95
		// units right per level.
		case 1 : prices[0].text="20.000"; prices[1].text="20.000"; price=20000; break;
		case 2 : prices[0].text="30.000"; prices[1].text="30.000"; price=30000; break;
		case 3 : prices[0].text="50.000"; prices[1].text="50.000"; price=50000; break;
		default : prices[0].text="10.000"; prices[1].text="10.000"; price=10000; break;
		}
	}

	public void TakedxDis(){
		int mymon=PlayerPrefs.GetInt("money");
		// Without enough money nothing changes; e.g. 25000 at level 1 buys it and leaves 5000.
		if (mymon>=price){
			mymon=mymon-price;
			PlayerPrefs.SetInt("money",mymon);
			mymny.SendMessage("SetUi",mymon);
			liquids[secid].gameObject.SetActive(true);
			liquids[secid].SendMessage("FillInBar");
			filing.Play();
			secid++;
			PlayerPrefs.SetInt("xdistime",secid);
			if (secid==4){
				Destroy(take.gameObject);
				Destroy(prices[0].gameObject);
			}else{
				SetTakePos();
			}
		}
	}

}
