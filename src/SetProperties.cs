/*
 * Fills the craft details panel for one craft id. Awake uses the stored selection crfselid. TakeId
 * sends the id as SetItems to the children named power, shield and speed, then SetNames writes the
 * name and price texts, swaps the logo sprite and passes the stored purchase state on to paybuy.
 * The children are found by name with Transform.Find, so if one of those names is missing the
 * lookup returns null and the SendMessage on it throws.
 */
using UnityEngine;
using UnityEngine.UI;

public class SetProperties : MonoBehaviour {
	
    public Sprite[] images;
    /// <summary>
    /// name and price each need at least two Text elements, and both elements always receive the
    /// same string.
    /// </summary>
    public UnityEngine.UI.Text[] name;
    public UnityEngine.UI.Text[] price;
    public UnityEngine.UI.Image logo;
    public RectTransform paybuy;

    void Awake()
    {
        TakeId(PlayerPrefs.GetInt("crfselid"));
    }

    public void TakeId(int id)
    {
        //Power
        transform.Find("power").SendMessage("SetItems",id);
        //Shield
        transform.Find("shield").SendMessage("SetItems",id);
        //Speed
        transform.Find("speed").SendMessage("SetItems",id);

        //Texts
        SetNames(id);
    }

    void SetNames(int id)
    {
        // Example: id 5 writes its name, the price text "120.000", sprite images[1] and the state
        // stored under cps5; ids 0 to 3 use images[0] and ids 4 to 7 use images[1].
        switch(id)
        {
            case 0:
                name[0].text="SKY FIRE";
                name[1].text="SKY FIRE";
                // The prices are display strings with a dot grouping the thousands; nothing here
                // compares them with money.
                price[0].text="0";
                price[1].text="0";
                // img and state are declared in case 0 and reused by the later cases, because all
                // sections of a switch share one scope.
                Image img=logo.gameObject.GetComponent<Image>();
                img.sprite=images[0];
                // PlayerPrefs.GetInt returns 0 for a key that was never stored, so a craft without
                // a saved state sends 0 to SetPayBuy.
                int state=PlayerPrefs.GetInt("cps0");
                paybuy.SendMessage("SetPayBuy",state);
                break;
            case 1:
                name[0].text="BLUE STAR";
                name[1].text="BLUE STAR";
                price[0].text="10.000";
                price[1].text="10.000";
                img=logo.gameObject.GetComponent<Image>();
                img.sprite=images[0];
                state=PlayerPrefs.GetInt("cps1");
                paybuy.SendMessage("SetPayBuy",state);
                break;
            case 2:
                name[0].text="OLD BOY";
                name[1].text="OLD BOY";
                price[0].text="20.000";
                price[1].text="20.000";
                img=logo.gameObject.GetComponent<Image>();
                img.sprite=images[0];
                state=PlayerPrefs.GetInt("cps2");
                paybuy.SendMessage("SetPayBuy",state);
                break;
            case 3:
                name[0].text="SKY TIGER";
                name[1].text="SKY TIGER";
                price[0].text="40.000";
                price[1].text="40.000";
                img=logo.gameObject.GetComponent<Image>();
                img.sprite=images[0];
                state=PlayerPrefs.GetInt("cps3");
                paybuy.SendMessage("SetPayBuy",state);
                break;
            case 4:
                name[0].text="COMMANDER 77";
                name[1].text="COMMANDER 77";
                price[0].text="100.000";
                price[1].text="100.000";
                img=logo.gameObject.GetComponent<Image>();
                img.sprite=images[1];
                state=PlayerPrefs.GetInt("cps4");
                paybuy.SendMessage("SetPayBuy",state);
                break;
            case 5:
                name[0].text="RED SKULL";
                name[1].text="RED SKULL";
                price[0].text="120.000";
                price[1].text="120.000";
                img=logo.gameObject.GetComponent<Image>();
                img.sprite=images[1];
                state=PlayerPrefs.GetInt("cps5");
                paybuy.SendMessage("SetPayBuy",state);
                break;
            case 6:
                name[0].text="AIR SHARK";
                name[1].text="AIR SHARK";
                price[0].text="150.000";
                price[1].text="150.000";
                img=logo.gameObject.GetComponent<Image>();
                img.sprite=images[1];
                state=PlayerPrefs.GetInt("cps6");
                paybuy.SendMessage("SetPayBuy",state);
                break;
            case 7:
                name[0].text="THUNDER";
                name[1].text="THUNDER";
                price[0].text="250.000";
                price[1].text="250.000";
                img=logo.gameObject.GetComponent<Image>();
                img.sprite=images[1];
                state=PlayerPrefs.GetInt("cps7");
                paybuy.SendMessage("SetPayBuy",state);
                break;
            // Any id outside 0 to 7 shows the first craft's name, price, sprite and cps0 state.
            default:
                name[0].text="SKY FIRE";
                name[1].text="SKY FIRE";
                price[0].text="0";
                price[1].text="0";
                img=logo.gameObject.GetComponent<Image>();
                img.sprite=images[0];
                state=PlayerPrefs.GetInt("cps0");
                paybuy.SendMessage("SetPayBuy",state);
                break;
        }
    }
}
