/*
 * Shield upgrade row of the shop for one craft. SetItems reads that craft's level from the key cp1
 * followed by the id and redraws through the chain SetPlus, SetPrice, SetPriceText: the lit
 * segments, the position of the plus button and the cost of the next level. ShiledOnClick buys one
 * level when the stored money covers that cost, saves both values and asks the root to refresh the
 * money text.
 */
using UnityEngine;
using UnityEngine.UI;

public class SetShield : MonoBehaviour {
	
    public AudioSource taken;
    public UnityEngine.UI.Image left;
    public UnityEngine.UI.Image middle;
    public UnityEngine.UI.Image right;
    public RectTransform plus;
    public UnityEngine.UI.Text price;
    /// <summary>
    /// Craft id whose cp1 key is written on purchase.
    /// </summary>
    private int choosen;
    private int shieldcount;
    private int monpri;

    public void SetItems(int id)
    {
        choosen=id;
        int level=PlayerPrefs.GetInt("cp1"+id);
        SetPlus(level);
    }

    void SetPlus(int level)
    {
        
        shieldcount=level;
        // Levels 1 to 3 light that many segments from left to right; level 0 or any other value
        // lights none.
        switch(level)
        {
            case 1:
               left.gameObject.SetActive(true);
               middle.gameObject.SetActive(false);
               right.gameObject.SetActive(false);
                break;
            case 2:
                left.gameObject.SetActive(true);
               middle.gameObject.SetActive(true);
               right.gameObject.SetActive(false);
                break;
            case 3:
               left.gameObject.SetActive(true);
               middle.gameObject.SetActive(true);
               right.gameObject.SetActive(true);
                break;
            default:
               left.gameObject.SetActive(false);
               middle.gameObject.SetActive(false);
               right.gameObject.SetActive(false);
                break;
        }
        SetPrice(level);
    }
    void SetPrice(int level)
    {
            switch(level)
            {
                // The plus button sits over the next unlit segment, at x -96, 0 or 96 for levels
                // 0, 1 and 2; from level 3 on it is hidden.
                case 0:
                    plus.anchoredPosition=new Vector2(-96,32);
                    plus.gameObject.SetActive(true);
                    break;
                case 1:
                    plus.anchoredPosition=new Vector2(0,32);
                    plus.gameObject.SetActive(true);
                    break;
                case 2:
                    plus.anchoredPosition=new Vector2(96,32);
                    plus.gameObject.SetActive(true);
                    break;
                default:
                    plus.gameObject.SetActive(false);
                    break;
            }
        SetPriceText(level);
    }

    void SetPriceText(int level)
    {
        // monpri is the cost of the next level and is what ShiledOnClick charges.
        switch(level)
        {
            case 0:
                price.text ="10.000";
                monpri=10000;
                break;
            case 1:
                price.text="20.000";
                 monpri=20000;
                break;
            case 2:
                price.text="50.000";
                monpri= 50000;
                break;
            default:
                 price.text="10.000";
                  monpri=10000;
                break;
        }
    }


    public void ShiledOnClick()
    {
        int monet=PlayerPrefs.GetInt("money");
        // Example: at level 1 with 35000 money the player pays 20000 and keeps 15000, the level
        // becomes 2, the plus button moves to x 96 and the next cost is 50000.
        if(monet>=monpri)
        {
            monet-=monpri;
            PlayerPrefs.SetInt("money",monet);
           
            shieldcount++;
            // Redrawing here also updates monpri for the next click before the new level is saved.
            SetPlus(shieldcount);
            taken.Play();
           PlayerPrefs.SetInt("cp1"+choosen,shieldcount);

           transform.root.SendMessage("SetMoneyText");
        }
    }

	
}
