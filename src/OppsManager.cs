/*
 * Toggles music and sound effects between 0 and 1. Each state is saved as "msc" or "sfx", shown
 * with the sprite at that index in choses and passed to manager through SendMessage. SetDefaults
 * loads the saved states and their icons.
 */
using UnityEngine;
using UnityEngine.UI;

public class OppsManager : MonoBehaviour 
{
	public GameObject manager;
	public RectTransform music;
	public RectTransform sfx;
	public Sprite[] choses;

	private int sfxstate;
	private int mscstate;

	void SetDefaults()
	{
		mscstate=PlayerPrefs.GetInt("msc");
		sfxstate=PlayerPrefs.GetInt("sfx");
		Image image=music.gameObject.GetComponent<Image>();
		image.sprite=choses[mscstate];

		image=sfx.gameObject.GetComponent<Image>();
		image.sprite=choses[sfxstate];
	}	


	public void SetMusic()
	{
		// Any value other than 0 or 1 is left as it is, and choses must hold a sprite at that
		// index.
		if(mscstate==0)
			mscstate=1;
		else if(mscstate==1)
			mscstate=0;

		Image image=music.gameObject.GetComponent<Image>();
		image.sprite=choses[mscstate];
		PlayerPrefs.SetInt("msc",mscstate);
		manager.SendMessage("SetMusic",mscstate);
	}
	public void SetSfx()
	{
		if(sfxstate==0)
			sfxstate=1;
		else if(sfxstate==1)
			sfxstate=0;
		
		Image image=sfx.gameObject.GetComponent<Image>();
		image.sprite=choses[sfxstate];
		PlayerPrefs.SetInt("sfx",sfxstate);
		manager.SendMessage("SetSfx",sfxstate);
	}
}
