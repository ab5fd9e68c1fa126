/*
 * One item level's sprite data; it adds nothing to ItemSprite.
 */
using UnityEngine;

[System.Serializable]
public class ItemLevelData : ItemSprite
{
}
