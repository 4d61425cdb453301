/*
 * Asset for an item that a dialogue line adds to the inventory once.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "Item", menuName = "Objects/items")]
public class Item : ScriptableObject
{
    public string itemName;
    public Sprite itemSprite;
}
