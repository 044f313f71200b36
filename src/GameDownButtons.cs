/*
 * Component with no fields and an empty constructor, so no behaviour.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameDownButtons : MonoBehaviour
{

    public GameDownButtons()
    {

    }
}
