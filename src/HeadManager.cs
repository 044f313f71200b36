/*
 * Drives the main menu. It loads audio and first-run settings from PlayerPrefs, then switches
 * between the menu, hangar, mission, shop, options, multiplayer and more-games screens by toggling
 * cameras, canvases and panels. Each Open or Get method only records a target sceneid and a frame
 * countdown in opentime, and plays pcome. Update counts that delay down and, on reaching zero,
 * calls the matching Set method and usually plays pgo. A separate gametime countdown, started by
 * the level methods, loads a scene by build index once no screen switch is pending.
 */
using UnityEngine;
using UnityEngine.UI;

public class HeadManager : MonoBehaviour 
{
	public GameObject misscene;
	public GameObject shopscene;
	public GameObject oppsscene;
	public GameObject multiplayer;
	public RectTransform ourgames;

	public Camera menucam;
	public Camera hangarcam;
	public Transform crafts;
	public RectTransform canvas;
	public RectTransform maincanvas;

	public AudioSource pcome;
	public AudioSource pgo;
	public AudioSource music;

	public Text levelid;
	public Text mymoney;
	
	private int scenestate;
	/// <summary>
	/// Pending screen switch, chosen by an Open or Get method and read by Update when opentime
	/// reaches zero.
	/// </summary>
	private int sceneid;
	/// <summary>
	/// Frames left before the pending switch applies; 0 means nothing is pending.
	/// </summary>
	private int opentime;
	private int pageid;

	/// <summary>
	/// Frames left before loading level walleyid; it only counts down while opentime is 0.
	/// </summary>
	private int gametime;
	/// <summary>
	/// Build index passed to Application.LoadLevel; it stays 0 until DeadWalley, WinterisComing or
	/// OceanWalley sets it.
	/// </summary>
	private int walleyid;



	void Start () 
	{
		// Seeds first-run PlayerPrefs, then may jump straight to the mission panel.
		SetDefaultSkills ();
		ControllNext ();
	}

	/// <summary>
	/// Runs before Start, so the volumes and the level and money texts are set before any screen
	/// switch. GetInt returns 0 for a missing key, and 0 maps to audible music and effects.
	/// </summary>
	void Awake()
	{
		Application.targetFrameRate = 60;
		int state = PlayerPrefs.GetInt ("msc");
		SetMusic (state);

		state = PlayerPrefs.GetInt ("sfx");
		SetSfx (state);

		SetTextAreas ();
	}

	private void ControllNext()
	{
		// A stored Next flag of 1 opens the mission panel directly; the flag is cleared first so
		// the jump happens only once.
		int next = PlayerPrefs.GetInt ("Next");

		if (next == 1) 
		{
			PlayerPrefs.SetInt("Next",0);
			SetNextMission();
		}
	}
	
	private void SetDefaultSkills()
	{
		// With defskills at 0 (first run or cleared prefs), money and the item counters are reset
		// to 0, cps0 is set to 2, and the flag is set so this runs once.
		if (PlayerPrefs.GetInt ("defskills") == 0) 
		{
			PlayerPrefs.SetInt("defskills", 1);
			PlayerPrefs.SetInt("money",0);
			PlayerPrefs.SetInt("nitrotime",0);
			PlayerPrefs.SetInt("bultime",0);
			PlayerPrefs.SetInt("xcointime",0);
			PlayerPrefs.SetInt("xdistime",0);
			PlayerPrefs.SetInt("nitrocnt",0);
			PlayerPrefs.SetInt("crfselid",0);
			PlayerPrefs.SetInt("cps0",2);
		}
	}

	private void SetTextAreas()
	{
		// The stored missionid is zero-based, so the display shows one more.
		int lid = PlayerPrefs.GetInt ("missionid") + 1;
		levelid.text = string.Empty + lid;

		int mn = PlayerPrefs.GetInt ("money");
		mymoney.text = string.Empty + SetIntText (mn);
	}


	void Update () 
	{
		// Example: OpenShop sets sceneid 7 and opentime 16; sixteen frames later SetShopping runs
		// and pgo plays.
		if (opentime > 0) 
		{
			opentime --;

			if(opentime == 0)
			{
				switch(sceneid)
				{
				case 3:
					crafts.gameObject.SendMessage("SceneState1");
					SetSelectScene();
					pgo.Play();
					break;
				case 4:
					crafts.gameObject.SendMessage("SceneState0");
					SetMainOfSelect();
					pgo.Play();
					SetTextAreas();
					break;
				// The mission panel opens without the pgo sound.
				case 5:
					SetMissScene();
					break;
				case 6:
					SetMainOfMiss();
					pgo.Play();
					SetTextAreas();
					break;
				case 7:
					SetShopping();
					pgo.Play();
					break;
				case 8:
					SetMainOfShop();
					pgo.Play();
					SetTextAreas();
					break;

				case 11:
					SetOptionScene();
					pgo.Play();
					break;
				case 12:
					SetMainOfOpps();
					pgo.Play();
					break;
				case 13:
					SetMultiPlayer();
					pgo.Play();
					break;
				case 14:
					SetMainOfMulti();
					pgo.Play();
					break;
				case 15:
					SetOurGames();
					pgo.Play();
					break;
				// Any other sceneid returns to the main menu like case 4, but without refreshing
				// the texts.
				default:
					crafts.gameObject.SendMessage("SceneState0");
					SetMainOfSelect();
					pgo.Play();
					break;
				}	
			}									
		}

		else if (gametime > 0) 
		{
			gametime --;

			if(gametime <= 0)
			{
				Application.LoadLevel(walleyid);
			}
		}



		// Checked every frame, even while a countdown runs.
		if (Input.GetKeyDown (KeyCode.Escape) || Input.GetKeyDown (KeyCode.Backspace)) 
		{
			BackStage ();
		}


	}




	private void BackStage()
	{
		// Quits only when pageid is 0; other values ignore the back key.
		switch (pageid) 
		{
		case 0:
			Application.Quit();
			break;
		default:
			break;
		}
	}




	public void OpenSelectScene()
	{
		sceneid = 3;
		opentime = 16;
		pcome.Play ();
	}




	public void SetSelectScene()
	{
		menucam.gameObject.SetActive (false);
		hangarcam.gameObject.SetActive (true);
		canvas.gameObject.SetActive (true);
		maincanvas.gameObject.SetActive (false);

		// Moves the craft set in front of the hangar camera; SetMainOfSelect and SetMainOfMiss put
		// it back in the menu pose.
		crafts.localPosition = new Vector3 (1027f, 0f, 142f);
		crafts.transform.localEulerAngles = new Vector3 (0f, 180f, 0f);

		canvas.SendMessage ("SetMoneyText");
		crafts.SendMessage ("SetReBuy");
	}




	public void OpenMainOfSelect()
	{
		sceneid = 4;
		opentime = 24;
		pcome.Play ();
	}



	public void SetMainOfSelect()
	{
		menucam.gameObject.SetActive (true);
		hangarcam.gameObject.SetActive (false);
		canvas.gameObject.SetActive (false);
		maincanvas.gameObject.SetActive (true);

		crafts.SendMessage("SetNonSelect");

		crafts.localPosition = new Vector3 (-4f, -6f, -32f);
		crafts.transform.localEulerAngles = new Vector3 (0f, 55f, 0f);
	}



	public void OpenMissionScene()
	{
		sceneid = 5;
		opentime = 24;
		pcome.Play ();
	}



	private void SetMissScene()
	{
		menucam.gameObject.SetActive (false);
		maincanvas.gameObject.SetActive (false);
		misscene.SetActive (true);
		// Transform.Find returns null if no PackController child exists under misscene, so this
		// line would then throw.
		misscene.transform.Find ("PackController").SendMessage ("SetDefaultCvs");
	}



	public void OpenMainOfMiss()
	{
		sceneid = 6;
		opentime = 16;
		pcome.Play ();
	}



	public void SetMainOfMiss()
	{
		menucam.gameObject.SetActive (true);
		maincanvas.gameObject.SetActive (true);
		misscene.SetActive (false);

		crafts.localPosition = new Vector3 (-4f, -6f, -32f);
		crafts.transform.localEulerAngles = new Vector3 (0f, 55f, 0f);
	}



	private void SetNextMission()
	{
		menucam.gameObject.SetActive (false);
		maincanvas.gameObject.SetActive (false);
		misscene.SetActive (true);
		misscene.transform.Find ("PackController").SendMessage ("SetNext");
	}



	public void OpenShop()
	{
		sceneid = 7;
		opentime = 16;
		pcome.Play ();
	}



	private void SetShopping()
	{
		menucam.gameObject.SetActive (false);
		maincanvas.gameObject.SetActive (false);
		hangarcam.gameObject.SetActive (true);
		shopscene.SetActive (true);
	}



	public void OpenMainOfShop()
	{
		sceneid = 8;
		opentime = 16;
		pcome.Play ();
	}



	private void SetMainOfShop()
	{
		shopscene.SetActive (false);
		hangarcam.gameObject.SetActive (false);
		menucam.gameObject.SetActive (true);
		maincanvas.gameObject.SetActive (true);
	}



	public void OpenOptionScene()
	{
		sceneid = 11;
		opentime = 16;
		pcome.Play ();
	}



	public void SetOptionScene()
	{
		menucam.gameObject.SetActive (false);
		maincanvas.gameObject.SetActive (false);
		oppsscene.gameObject.SetActive (true);
		hangarcam.gameObject.SetActive (true);
		oppsscene.SendMessage ("SetDefaults");
	}



	public void OpenMainOfOpps()
	{
		sceneid = 12;
		opentime = 24;
		pcome.Play ();
	}

	
	
	public void SetMainOfOpps()
	{
		hangarcam.gameObject.SetActive (false);
		oppsscene.gameObject.SetActive (false);
		maincanvas.gameObject.SetActive (true);
		menucam.gameObject.SetActive (true);
	}






	/// <summary>
	/// Starts the level-load countdown without changing walleyid, so it loads whichever index was
	/// last set, or 0 if none was.
	/// </summary>
	public void SetMissionGame()
	{
		gametime = 24;
	}
	
	public void DeadWalley()
	{
		// DeadWalley, WinterisComing and OceanWalley each pick a build index and start a 24-frame
		// countdown that Update finishes.
		walleyid = 1;
		gametime = 24;
	}
	
	public void WinterisComing()
	{
		walleyid = 2;
		gametime = 24;
	}
	
	public void OceanWalley()
	{
		walleyid = 3;
		gametime = 24;
	}



	/// <summary>
	/// Type 0 sets an audible volume and 1 mutes; any other value leaves the volume unchanged.
	/// </summary>
	public void SetMusic(int type)
	{
		switch (type) 
		{
		case 0:
			music.volume = 0.15f;
			break;
		case 1:
			music.volume = 0f;
			break;
		default:
			break;
		}
	}

	public void SetSfx(int type)
	{
		switch (type) 
		{
		case 0:
			pcome.volume = 0.25f;
			pgo.volume = 0.25f;
			break;
		case 1:
			pcome.volume = 0f;
			pgo.volume = 0f;
			break;
		default:
			break;
		}
	}



	public void GetMultiPlayer()
	{
		sceneid = 13;
		opentime = 16;
		pcome.Play ();
	}
	
	public void SetMultiPlayer()
	{
		multiplayer.gameObject.SetActive (true);
	}
	
	public void OpenMainOfMulti()
	{
		sceneid = 14;
		opentime = 16;
		pcome.Play ();
	}
	
	
	
	public void SetMainOfMulti()
	{
		multiplayer.gameObject.SetActive (false);
	}



	public void GetOurGames()
	{
		sceneid = 15;
		opentime = 16;
		pcome.Play ();
	}

	
	public void SetOurGames()
	{
		ourgames.gameObject.SetActive (true);
	}

	/// <summary>
	/// Closes the panel at once with no countdown, unlike the other return methods.
	/// </summary>
	public void SetMainOfOur()
	{
		ourgames.gameObject.SetActive (false);
		pcome.Play ();
	}





	public void ClickedOurGame()
	{
		// Opens the store page, hides the panel and sends DestroyOurs to maincanvas.
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.examplestudio.sampleapp");
		ourgames.gameObject.SetActive (false);
		maincanvas.gameObject.SendMessage ("DestroyOurs");
	}





	/// <summary>
	/// Formats a non-negative amount with dots as thousands separators. Example: 1234567 gives
	/// millions 1 and digits "1234567", whose last six characters split into "234" and "567",
	/// producing "1.234.567"; 45000 gives "45.000" and 999 gives "999". The substrings need digits
	/// to be at least six or three characters long, which holds whenever millions or thousands is
	/// positive.
	/// </summary>
	private string SetIntText(int num)
	{
		string text = string.Empty;
		
		string digits = string.Empty + num;
		int millions = num / 1000000;
		int thousands = (num % 1000000) / 1000;
		int units = (num % 1000);
		
		if (millions > 0) 
		{
			text = text + millions + "." + digits.Substring(digits.Length-6,3) + "." + digits.Substring(digits.Length-3,3);
		}
		else if(thousands > 0)
		{
			text = text + thousands + "." + digits.Substring(digits.Length-3,3);
		}
		else
		{
			text = text + units;
		}
		
		return text;
	}
}
