/*
 * OnClick prints a fixed console message; SetPosX changes nothing for any type.
 */
using UnityEngine;

public class SetPlusButton : MonoBehaviour {
	
    void SetPosX(int type)
    {
        switch(type)
        {
            case 0: 
            case 1:
                break;
        }
    }

    void OnClick()
    {
        print("ShiledClicked");
    }

	
}
