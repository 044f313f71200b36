/*
 * Leads the camera's parent through child waypoints named way0, way1 and so on. Each FollowPoint
 * call sends a rotate message chosen by the waypoint's tag, then the waypoint's position. It may
 * also send a stone's position, and then it moves pointId on by one. Start makes the first call
 * and, 64 frames later, activates every direct child.
 */
using UnityEngine;

public class SetSectors : MonoBehaviour {

	private int timer;
	private int pointId;
	private int sectorId;
	public Transform[] rastones;
	private int stoneid;

	private Transform otherobj;

	// Use this for initialization
	void Start () {
		timer = 64;

		FollowPoint ();	// plane follow
	}
	
	// Update is called once per frame
	void Update () {
		if (timer > 0) {
			timer--;
			if(timer == 0){
				SetActivetion();
			}
		}
	}

	void FollowPoint(){
		// A direct child with this name must exist for every pointId reached.
		Transform waypoint = transform.Find("way"+pointId);

		// Tags rotate0 to rotate7 each send the message with the same number, and any other tag
		// sends none.
		if (waypoint.transform.tag.Equals ("rotate0")) {
			Camera.main.transform.parent.SendMessage("Rotate0");
		} else if (waypoint.transform.tag.Equals ("rotate1")) {
			Camera.main.transform.parent.SendMessage("Rotate1");
		} else if (waypoint.transform.tag.Equals ("rotate2")) {
			Camera.main.transform.parent.SendMessage("Rotate2");
		} else if (waypoint.transform.tag.Equals ("rotate3")) {
			Camera.main.transform.parent.SendMessage("Rotate3");
		} else if (waypoint.transform.tag.Equals ("rotate4")) {
			Camera.main.transform.parent.SendMessage("Rotate4");
		} else if (waypoint.transform.tag.Equals ("rotate5")) {
			Camera.main.transform.parent.SendMessage("Rotate5");
		} else if (waypoint.transform.tag.Equals ("rotate6")) {
			Camera.main.transform.parent.SendMessage("Rotate6");
		} else if (waypoint.transform.tag.Equals ("rotate7")) {
			Camera.main.transform.parent.SendMessage("Rotate7");
		}

		Camera.main.transform.parent.SendMessage ("PointPlace", waypoint.transform.position);

		if (rastones.Length > 0) {
			
			// At waypoints 14, 15, 57 and 58, the matching stone's position is sent. stoneid
			// records which stone it was, for FallStone.
			if (pointId == 14 && rastones [0] != null) {
				Camera.main.transform.parent.SendMessage ("StoneFollow", rastones [0].transform.position);
				stoneid = 0;
			} else if (pointId == 15 && rastones [1] != null) {
				Camera.main.transform.parent.SendMessage ("StoneFollow", rastones [1].transform.position);
				stoneid = 1;
			} else if (pointId == 57 && rastones [2] != null) {
				Camera.main.transform.parent.SendMessage ("StoneFollow", rastones [2].transform.position);
				stoneid = 2;
			} else if (pointId == 58 && rastones [3] != null) {
				Camera.main.transform.parent.SendMessage ("StoneFollow", rastones [3].transform.position);
				stoneid = 3;
			}
		}		
		pointId++;
		// At the waypoint tagged lastway, the route starts again at way0 and every child tagged
		// sector is sent AgainActive.
		if (waypoint.transform.tag.Equals ("lastway")) {
			pointId = 0;

			SetAgainActivetion();
		}
	}

	void SetActivetion(){
		foreach (Transform sector in transform) {
			sector.gameObject.SetActive(true);
		}
	}

	void SetAgainActivetion(){
		foreach (Transform sector in transform) {
			if(sector.tag.Equals("sector")){
				sector.SendMessage("AgainActive");
			}
		}
	}

	public void FallStone(){

		// Uses the stone recorded by the last stone waypoint, which is stone 0 until then.
		rastones [stoneid].SendMessage ("StoneFall");
	}

	public void OtherObje(Transform other){
		otherobj = other;
	}

	public void DeactiveOther(){
		if (otherobj != null) {
			otherobj.gameObject.SetActive(false);
		}
		// ActiveCraft is sent whether or not an object was stored.
		Camera.main.transform.parent.SendMessage ("ActiveCraft");
	}
}
