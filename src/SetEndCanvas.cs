using UnityEngine;

public class SetEndCanvas : MonoBehaviour 
{
	public RectTransform goldcvs;

	// Use this for initialization
	void Start () 
	{
		// The gold counter is told by message to count up to a fixed 2400.
		goldcvs.SendMessage("SetGoldCounter",2400);
	}
	

}
