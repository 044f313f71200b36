/*
 * Shows a three-segment bar for a craft id: left and middle are always on, and right is on only
 * for ids 4 to 7. Awake draws the layout for id 0, and later ids arrive through the public
 * SetItems, for example as a SendMessage from a parent panel. Each call sets all three segments,
 * so the result depends only on the latest id and not on earlier calls.
 */
using UnityEngine;
using UnityEngine.UI;

public class SetPower : MonoBehaviour {

	
    public UnityEngine.UI.Image left;
    public UnityEngine.UI.Image middle;
    public UnityEngine.UI.Image right;

    void Awake()
    {
        SetItems(0);
    }

    public void SetItems(int id)
    {
        // Ids 0 to 3 show two segments and ids 4 to 7 show three, the same split
        // CraftController.SetDefaults uses for crashlim 2 and 3.
        switch(id)
        {
            case 0:
                left.gameObject.SetActive(true);
                middle.gameObject.SetActive(true);
                right.gameObject.SetActive(false);
                break;
            case 1:
                left.gameObject.SetActive(true);
                middle.gameObject.SetActive(true);
                right.gameObject.SetActive(false);
                break;
            case 2:
                left.gameObject.SetActive(true);
                middle.gameObject.SetActive(true);
                right.gameObject.SetActive(false);
                break;
            case 3:
                left.gameObject.SetActive(true);
                middle.gameObject.SetActive(true);
                right.gameObject.SetActive(false);
                break;
            // From this case on, the right segment is turned on as well.
            case 4:
                left.gameObject.SetActive(true);
                middle.gameObject.SetActive(true);
                right.gameObject.SetActive(true);
                break;
            case 5:
                left.gameObject.SetActive(true);
                middle.gameObject.SetActive(true);
                right.gameObject.SetActive(true);
                break;
            case 6:
                left.gameObject.SetActive(true);
                middle.gameObject.SetActive(true);
                right.gameObject.SetActive(true);
            break;
            case 7:
                left.gameObject.SetActive(true);
                middle.gameObject.SetActive(true);
                right.gameObject.SetActive(true);
            break;
            // Negative ids and ids above 7 fall here and draw like id 0.
            default:
                left.gameObject.SetActive(true);
                middle.gameObject.SetActive(true);
                right.gameObject.SetActive(false);
                break;
        }
    }
}
