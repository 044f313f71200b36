/*
 * Plays a timed prestige intro: it loads the saved prestige icon, shows lines and text 16 frames
 * in, and after 128 frames notifies the manager and hides itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class SetNewAge : MonoBehaviour {

	public Transform manager;
	public Transform liness;
	public RectTransform text;
	public Image pimge;
	public AudioSource hit;

	int times;

	void Start () {
		times=128;
		hit.Play();
		int preid=PlayerPrefs.GetInt("pregtype");
		Image image=pimge.gameObject.GetComponent<Image>();
		image.sprite=Resources.Load<Sprite>("textures/prestige/"+preid);
	}

	void Update () {
		if (times>0){
			times--;
			if (times==112){
				liness.gameObject.SetActive(true);
				text.gameObject.SetActive(true);
			}
			if (times==0){
				manager.SendMessage("GetPresOfCom");
				gameObject.SetActive(false);
			}
		}
	}

}
