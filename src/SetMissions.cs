/*
 * Builds a mission map from six template markers, then marks progress from the saved missionid.
 * Start clones the templates onto later screens, enables animators around the current mission, and
 * gives the current and every earlier marker the selected sprite. It also removes gifts already
 * passed and parks a hidden arrow on the current marker. Update reveals that arrow 90 frames
 * later.
 */
using UnityEngine;
using UnityEngine.UI;

public class SetMissions : MonoBehaviour {

	public Sprite selected;

	RectTransform arrow;

	int time;

	void Start () {
		CreateMissions();
		SetFocusMission();
	}
	
	void Update () {
		// Counts down the frames set in SetFocusMission; the arrow appears and is positioned only
		// on the frame time reaches zero.
		if (time>0){
			time--;
			if (time==0){
				arrow.gameObject.SetActive(true);
				arrow.SendMessage("FirstPos");
			}
		}
	}

	void CreateMissions(){
		int lokid=5;
		int absid=11;
		// Makes nine copies of templates "5" to "10", each row one more 960-unit screen to the
		// right; e.g. j=0, i=0 clones "5" as "11" at x+960.
		for (int j=0;j<9;j++){
			for (int i=0;i<6;i++){
				RectTransform template=(RectTransform)transform.Find(string.Empty+(lokid+i));
				RectTransform mission=(RectTransform)Instantiate(template);
				mission.transform.name=string.Empty+(11+(j*6+i));
				mission.parent=template.parent;
				mission.anchoredPosition=new Vector2(template.anchoredPosition.x+(960*(j+1)),template.anchoredPosition.y);

				Text dig=mission.transform.Find("Text").gameObject.GetComponent<Text>();
				// The label is the name plus one, so marker "11" reads 12.
				dig.text=string.Empty+(12+(j*6+i));

				absid++;
				// absid reaches 60 after the clone named 59 (j=8, i=0); the break leaves only the
				// inner loop, and that row is the last one.
				if (absid>=60) break;
			}
		}
		SetMissionAnim();
	}

	void SetMissionAnim(){
		int misid=Mathf.Min(PlayerPrefs.GetInt("missionid"),56);
		int i=0;
		// Near the start the first eight markers animate; otherwise the nine markers from misid-5
		// to misid+3, up to the last marker 59.
		if (misid<5){
			for (i=0;i<8;i++){
				RectTransform marker=(RectTransform)transform.Find(string.Empty+(i));
				Animator anim=marker.gameObject.GetComponent<Animator>();
				anim.enabled=true;
			}
		}else{
			int id=-5;
			for (i=0;i<9;i++){
				RectTransform marker=(RectTransform)transform.Find(string.Empty+(misid+(id)));
				Animator anim=marker.gameObject.GetComponent<Animator>();
				anim.enabled=true;
				id++;
			}
		}
	}

	void SetFocusMission(){
		// Missions past the last marker (59) focus on it.
		int misid=Mathf.Min(PlayerPrefs.GetInt("missionid"),59);
		RectTransform marker=(RectTransform)transform.Find(string.Empty+misid);
		Image image=marker.gameObject.GetComponent<Image>();
		image.sprite=selected;
		// The arrow is reparented to the current marker, 48 units above it, and hidden until
		// Update's countdown from 90 ends.
		arrow=(RectTransform)transform.Find("arrow");
		arrow.transform.parent=marker.transform;
		arrow.anchoredPosition=new Vector2(0,48);
		arrow.gameObject.SetActive(false);

		Button button=marker.gameObject.GetComponent<Button>();
		button.enabled=true;

		time=90;

		int i=0;
		// Every marker below the current one also gets the selected sprite.
		for (i=0;i<misid;i++){
			marker=(RectTransform)transform.Find(string.Empty+i);
			image=marker.gameObject.GetComponent<Image>();
			image.sprite=selected;
		}

		GiftControll();
	}

	void GiftControll(){
		int misid=PlayerPrefs.GetInt("missionid");
		// Each gift is destroyed once the saved mission passes its threshold; e.g. missionid 13
		// removes gift0 and gift1.
		if (misid>4) Destroy(transform.Find("gift0").gameObject);
		if (misid>12) Destroy(transform.Find("gift1").gameObject);
		if (misid>21) Destroy(transform.Find("gift2").gameObject);
		if (misid>37) Destroy(transform.Find("gift3").gameObject);
		if (misid>47) Destroy(transform.Find("gift4").gameObject);
		if (misid>59) Destroy(transform.Find("gift6").gameObject);
	}
}
