/*
 * Counts the shown number from 0 up to the target that SetNumber gives. Each frame adds about one
 * sixty-fourth of the target, then it shows the exact value and destroys burst. For 2400 the step
 * is 37: after 64 frames it shows 2368, and on the 65th 2400.
 */
using UnityEngine;
using UnityEngine.UI;

public class NumberCounter : MonoBehaviour 
{
	public Transform burst;
	public Text show;

	private int current;
	private int final;
	private int piece;

	// Use this for initialization
	void Start () 
	{
		show.text=string.Empty;	
	}
	// Update is called once per frame
	void Update () 
	{
		if(current + piece < final)
		{
			current+=piece;
			show.text=string.Empty+current;
		}
		else if(current != final)
		{
			current=final;
			show.text=string.Empty+current;
			Destroy(burst.gameObject);
		}
	}
	public void SetNumber(int num)
	{
		final=num;
		// Small targets still move at least 1 a frame. Before SetNumber runs, current and final
		// are both 0, so nothing changes.
		piece=Mathf.Max(1,final/64);
		current=0;
	}
}
