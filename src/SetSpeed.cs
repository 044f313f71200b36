/*
 * Shows and sells speed upgrades for one craft, up to three levels stored under "cp2" plus the
 * craft id. SetItems loads the level. SetPlus then lights one pip per level, SetPrice moves the
 * plus button to the next empty slot, and SetPriceText sets the cost, each calling the next.
 * SpeedOnClick spends money from PlayerPrefs, raises the level, reruns this chain and asks the
 * root object to refresh its money text.
 */
using UnityEngine;
using UnityEngine.UI;

public class SetSpeed : MonoBehaviour 
{
	public AudioSource taken;
	public Image left;
	public Image middle;
	public Image right;

	public RectTransform plus;
	public Text price;
	private int choosen;
	private int speedcount;
	/// <summary>
	/// Cost of the next level, set by SetPriceText.
	/// </summary>
	private int monpri;



	public void SetItems(int id)                                                                 
	{
		choosen = id;
		int level = PlayerPrefs.GetInt ("cp2" + id);
		SetPlus (level);
	}



	private void SetPlus(int level)
	{
		speedcount = level;

		switch (level) 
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

		SetPrice (level);

	}



	private void SetPrice(int level)
	{
		switch (level) 
		{
		case 0:
			// Slots at x -96, 0 and 96 line up with the left, middle and right pips; at level 3 or
			// above the plus button is hidden.
			plus.anchoredPosition = new Vector2(-96f,32f);			
			plus.gameObject.SetActive(true);
			break;
		case 1:
			plus.anchoredPosition = new Vector2(0f,32f);
			plus.gameObject.SetActive(true);
			break;
		case 2:
			plus.anchoredPosition = new Vector2(96f,32f);
			plus.gameObject.SetActive(true);
			break;
		default:
			plus.gameObject.SetActive(false);
			break;
		}

		SetPriceText (level);
	}


	private void SetPriceText(int level)
	{
		switch (level) 
		{
		case 0:
			price.text = "10.000";
			monpri = 10000;
			break;
		case 1:
			price.text = "20.000";
			monpri = 20000;
			break;
		case 2:
			price.text = "50.000";
			monpri = 50000;
			break;
		default:
			price.text = "10.000";
			monpri = 10000;
			break;
		}
	}



	public void SpeedOnClick()
	{
		int lid = PlayerPrefs.GetInt ("money");

		// Example: level 1 costs 20000, so with 25000 money the balance becomes 5000 and the level
		// becomes 2.
		if (lid >= monpri) 
		{
			lid -= monpri;
			PlayerPrefs.SetInt("money",lid);

			speedcount ++;
			SetPlus(speedcount);
			taken.Play();

			PlayerPrefs.SetInt ("cp2" + choosen,speedcount);

			transform.root.SendMessage ("SetMoneyText");
		}		
	}



}
