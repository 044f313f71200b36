/*
 * On Start or a call to Initilaze, resets the circle with NewState, sends FillInStart eight frames
 * later, and stops at frame 16.
 */
using UnityEngine;
using UnityEngine.UI;

public class ContinueManager : MonoBehaviour
{
	public RectTransform circle;
	private int managetype;
	private int timemanage;

	void Start()
	{
		Initilaze ();
	}

	void Update()
	{
		if (this.managetype == 1)
		{
			this.timemanage++;
			if (this.timemanage == 8) {
				this.circle.SendMessage ("FillInStart");
			} else if (this.timemanage == 16) {
				this.managetype = 2;
			}
		}
	}

	public void Initilaze()
	{
		this.managetype = 1;
		this.timemanage = 0;
		this.circle.SendMessage ("NewState");
	}
}
