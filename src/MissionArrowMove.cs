/*
 * Bobs obje vertically around the position FirstPos records. It moves 1 unit a frame upward until
 * more than 32 above that position, then down until within 8. Until FirstPos runs, both vectors
 * are zero.
 */
using UnityEngine;

public class MissionArrowMove : MonoBehaviour 
{
	public RectTransform obje;

	private int direction=0;
	private Vector2 first;
	private Vector2 current;

	public void FirstPos()
	{
		first=obje.anchoredPosition;
		current=first;
	}

	// Update is called once per frame
	void Update () 
	{
		if(direction==0)
		{
			current.y+=1f;
			obje.anchoredPosition=current;
			if(Mathf.Abs(current.y-first.y)>32f)
			{
				direction=1;
			}
		}
		else if(direction==1)
		{
			current.y-=1f;
			obje.anchoredPosition=current;
			if(Mathf.Abs(current.y-first.y)<8f)
			{
				direction=0;
			}
		}
	}
}
