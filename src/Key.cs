/*
 * Asset for a key a line grants; choices and options test possession.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "DialogueRoadblocks", menuName = "Roadblocks/Key")]
public class Key : ScriptableObject
{
    public string keyName;

}
