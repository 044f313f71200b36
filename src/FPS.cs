/*
 * Counts the frames in windows of just over one second and draws the last count as a label 64
 * points high near the bottom of the screen.
 */
using UnityEngine;
public class FPS : MonoBehaviour
{
    float timeA;
    public int fps;
    public int lastFPS;
    public GUIStyle textStyle;
    // Use this for initialization
    void Start()
    {
        timeA = Time.timeSinceLevelLoad;
    }

    // Update is called once per frame
    void Update()
    {
        if (Time.timeSinceLevelLoad - timeA <= 1)
        {
            fps++;
        }
        else
        {
            // The +1 counts the frame that closes the window before fps restarts at 0.
            lastFPS = fps + 1;
            timeA = Time.timeSinceLevelLoad;
            fps = 0;
        }
    }

    void OnGUI()
    {
        textStyle.fontSize = 64;
        GUI.Label(new Rect(300, Screen.height - 60, 30, 30), string.Empty + lastFPS, textStyle);
    }
}
