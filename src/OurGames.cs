/*
 * Counts down 128 frames after Awake, then activates ocon. DestroyOurs removes both panels and
 * this component.
 */
using UnityEngine;
using UnityEngine.UI;

public class OurGames : MonoBehaviour {

	public RectTransform ocon;

	public RectTransform our;

	int time;

	void Awake()
	{
		time = 128;
	}

	void Update()
	{

		if(time > 0)
		{
			time -= 1;

			// time reaches 0 only once, so ocon is activated a single time.
			if(time == 0)
			{
				ocon.gameObject.SetActive(true);
			}
		}
	}


	public void DestroyOurs()
	{
		Destroy(ocon.gameObject);
		Destroy(our.gameObject);

		Destroy(GetComponent("OurGames"));
	}
}
