/*
 * Bobs obje gently around its start position, captured in Start. It moves 0.3 units a frame upward
 * until more than 12 above the start, then down until within 4.
 */
using UnityEngine;

public class MissionGiftMove : MonoBehaviour 
{
	public RectTransform obje;

	private int direction=0;
	private Vector2 first;
	private Vector2 current;

	void Start()
	{
		first=obje.anchoredPosition;
		current=first;
	}

	// Update is called once per frame
	void Update () 
	{
		if(direction==0)
		{
			current.y+=0.3f;
			obje.anchoredPosition=current;
			if(Mathf.Abs(current.y-first.y)>12f)
			{
				direction=1;
			}
		}
		else if(direction==1)
		{
			current.y-=0.3f;
			obje.anchoredPosition=current;
			if(Mathf.Abs(current.y-first.y)<4f)
			{
				direction=0;
			}
		}
	}
}
