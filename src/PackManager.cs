/*
 * Switches menu canvases after a short delay. Each Open method plays a sound and sets a frame
 * countdown plus a target. When the countdown ends, Update shows the play canvas for 2, loads a
 * game scene for 9, or shows the default canvases otherwise. The scene pick fixes the early
 * missions and draws a random scene for later ones. It saves the pick as "previous" so one scene
 * is not drawn twice in a row.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class PackManager : MonoBehaviour
{
	public RectTransform nitronim;
	public RectTransform commoncvs;
	public RectTransform missioncvs;
	public RectTransform defcvs;
	public RectTransform playcvs;
	public AudioSource pcome;
	public AudioSource pgo;
	public Text nitrom;
	public Text pmymny;

	/// <summary>
	/// Frames left before the pending switch in cvsstate happens.
	/// </summary>
	private int opentime=0;
	private int cvsstate;
	private int nitrocnt;

	// Update is called once per frame
	void Update () 
	{
		if(opentime>0)
		{
			opentime--;
			if(opentime==0)
			{
				switch(cvsstate)
				{
				case 2:
					SetPlayCvs();
					break;
				case 9:
					SetGameScene();
					break;
				default:
					SetDefaultCvs();
					break;
				}
			}
		}
	}
	public void SetNext()
	{
		SetPlayCvs();
	}
	public void SetDefaultCvs()
	{
		missioncvs.gameObject.SetActive(true);
		commoncvs.gameObject.SetActive(true);
		defcvs.gameObject.SetActive(true);
		playcvs.gameObject.SetActive(false);
		missioncvs.SendMessage("SetDef");
		commoncvs.SendMessage("SetMoneyText");
	}
	public void SetPlayCvs()
	{
		missioncvs.gameObject.SetActive(false);
		commoncvs.gameObject.SetActive(false);
		defcvs.gameObject.SetActive(false);
		playcvs.gameObject.SetActive(true);
		playcvs.SendMessage("SetMissionId");
		// AddToNitro counts up from the value loaded here.
		nitrocnt=PlayerPrefs.GetInt("nitrocnt");
		nitrom.text="x"+nitrocnt;
		pgo.Play();
	}

	public void OpenDefaults()
	{
		opentime=16;
		cvsstate=1;
		pcome.Play();
	}
	public void OpenPlayCvs()
	{
		opentime=16;
		cvsstate=2;
		pcome.Play();
	}
	public void OpenGameScene()
	{
		// The scene switch waits 24 frames, the canvas switches 16.
		opentime=24;
		cvsstate=9;
		pcome.Play();
	}
	/// <summary>
	/// Buys one nitro for 5000 coins and saves the new count to nitrocnt.
	/// </summary>
	public void AddToNitro()
	{
		int mymny=PlayerPrefs.GetInt("money");
		if(mymny>=5000)
		{
			mymny-=5000;
			PlayerPrefs.SetInt("money",mymny);
			// pmymny is asked to redraw through SetUi with the new balance.
			pmymny.SendMessage("SetUi",mymny);
			nitrocnt++;
			PlayerPrefs.SetInt("nitrocnt",nitrocnt);
			nitrom.text="x"+nitrocnt;
			nitronim.gameObject.SetActive(true);
			nitronim.SendMessage("PlayAnim");
		}

	}
	public void SetNewMoney()
	{
	}
	private void SetGameScene()
	{
		int misid=PlayerPrefs.GetInt("missionid");
		int prev=PlayerPrefs.GetInt("previous");
		// Missions 0 to 3 load scene 1, 4 and 6 load 2, 5 loads 3, and 7 loads 4.
		switch(misid)
		{
		case 0:
		case 1:
		case 2:
		case 3:
			PlayerPrefs.SetInt("previous",1);
			Application.LoadLevel(1);
			break;
		case 4:
		case 6:
			PlayerPrefs.SetInt("previous",2);
			Application.LoadLevel(2);
			break;
		case 5:
			PlayerPrefs.SetInt("previous",3);
			Application.LoadLevel(3);
			break;
		case 7:
			PlayerPrefs.SetInt("previous",4);
			Application.LoadLevel(4);
			break;
		default:
			// The int overload of Random.Range excludes its max, so this draws from 1 to 4 and
			// retries while it equals the previous scene. A previous value outside 1 to 4 never
			// forces a retry.
			int rand=Random.Range(1,5);
			while(rand == prev)
				rand=Random.Range(1,5);
			PlayerPrefs.SetInt("previous",rand);
			Application.LoadLevel(rand);
			break;
		}
	}
}
