using UnityEngine;


//this class holds the options of the current screen

public class ScreenMenu : MonoBehaviour
{
    /// <summary>
    /// This is swapped by ChangeLocation; DrawOptions reads it each time it runs.
    /// </summary>
    public SceneOptions sceneOptions;

}
