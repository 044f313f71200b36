/*
 * Fills the pause panel from cnts: element 0 is the level, elements 1 and 2 show as "x / y", and
 * element 3 is a one-based task type.
 */
using UnityEngine;
using UnityEngine.UI;

public class PauseManager : MonoBehaviour 
{
	public Text levelid;
	public Text counts;
	public RectTransform tabela;


	public void SetParameters(int[] cnts)
	{
		levelid.text="Level "+cnts[0];
		counts.text=cnts[1]+" / "+cnts[2];

		// Images are zero-based, so cnts[3] = 4 loads "textures/mimage/3".
		int gmid=cnts[3]-1;
		Image mimage=tabela.gameObject.GetComponent<Image>();
		mimage.sprite=Resources.Load<Sprite>("textures/mimage/"+gmid);
	}

}
