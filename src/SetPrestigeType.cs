/*
 * Shows and advances the player's prestige rank. Labels show the saved pregtype and missionid plus
 * one, and the icon comes from textures/prestige/<pregtype>. The icon stays hidden until firstpreg
 * is set. NewPrestige and FirstPrestige each reveal and animate the icon, play a sound and ask the
 * manager for a prestige pack.
 */
using UnityEngine;
using UnityEngine.UI;

public class SetPrestigeType : MonoBehaviour {

	public Transform manager;
	public AudioSource piehit;
	public Image picon;
	public Text[] prestige;
	public Text[] level;

	void Start () {
		SetDefaults();
		if (PlayerPrefs.GetInt("firstpreg")==0) picon.gameObject.SetActive(false);
	}

	void SetDefaults(){
		int preid=PlayerPrefs.GetInt("pregtype");
		Image image=picon.gameObject.GetComponent<Image>();
		image.sprite=Resources.Load<Sprite>("textures/prestige/"+preid);
		prestige[0].text="Prestige "+(preid+1);
		prestige[1].text="Prestige "+(preid+1);

		int misid=PlayerPrefs.GetInt("missionid");
		level[0].text="Lvl "+(misid+1);
		level[1].text="Lvl "+(misid+1);
	}

	public void NewPrestige(){
		int preg=PlayerPrefs.GetInt("pregtype");
		// The rank is saved before it is displayed; e.g. a stored 0 becomes 1 and the labels read
		// Prestige 2.
		preg=preg+1;
		PlayerPrefs.SetInt("pregtype",preg);
		prestige[0].text="Prestige "+(preg+1);
		prestige[1].text="Prestige "+(preg+1);
		picon.gameObject.SetActive(true);
		Image image=picon.gameObject.GetComponent<Image>();
		image.sprite=Resources.Load<Sprite>("textures/prestige/"+preg);
		picon.SendMessage("PlayAnim");
		piehit.Play();
		manager.SendMessage("GetPresPack");
	}

	/// <summary>
	/// Only marks the first prestige as earned; pregtype is unchanged, so the icon keeps the sprite
	/// SetDefaults loaded.
	/// </summary>
	public void FirstPrestige(){
		PlayerPrefs.SetInt("firstpreg",1);
		picon.gameObject.SetActive(true);
		picon.SendMessage("PlayAnim");
		piehit.Play();
		manager.SendMessage("GetPresPack");
	}

}
