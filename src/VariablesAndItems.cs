/*
 * Holds game-wide state such as the held item and the item, key and area lists; DontDestroyOnLoad
 * keeps it across scene loads.
 */
using System.Collections.Generic;
using UnityEngine;

public class VariablesAndItems : MonoBehaviour
{
    public GameObject itemHoldSprite;
    public Item itemHold;
    public Option[] genericOptions;

   
    public List<Item> items;
    public List<Key> keys;

    public List<Area> areas;

    private void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }
}
