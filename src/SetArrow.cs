/*
 * Moves larrow between two parents: this object or this object's own parent.
 */
using UnityEngine;

public class SetArrow : MonoBehaviour {
    public UnityEngine.RectTransform larrow;
    public void SetLeftArrowLoc0()
    {
       larrow.transform.parent=this.transform;
    }

    public void SetLeftArrowLoc1()
    {
        larrow.transform.parent=this.transform.parent;
    }
}
