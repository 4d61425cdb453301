/*
 * Asset for a place that dialogue lines add to the visited areas.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "Option", menuName = "Scenes/Area")]
public class Area : ScriptableObject
{
    public string areaName;
    public Sprite background;

}
