/*
 * Serializable holder of one item kind, defaulting to NOITEM.
 */
using UnityEngine;

[System.Serializable]
public class Item
{
    public ITEM itemType;

    public enum ITEM
    {
        NOITEM,
        BONE,
        CARROT,
        PESCADO
    }
}
