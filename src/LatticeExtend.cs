/*
 * Answers board-logic questions about one lattice by scanning its layers and reading the GameItem
 * component on each layer's object. Most scans run from the highest index down to 0. Several scans
 * stop at the first layer that decides the answer: a wanted flag returns true, while a stop-pop or
 * stop-match layer hides every lower-index layer and returns false. The comparison helpers build
 * on GetStandardItemLayer and GetFirstMatchItem, and they treat an expand-match item as equal to
 * its current expand item. Only IsFullLattice and GetItemLayer also read layers whose object
 * carries a plain Item instead of a GameItem.
 */
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Lattice類擴展方法
/// </summary>
public static class LatticeExtend
{
    /// <summary>
    /// 檢查格子中是否有放置格子內容物
    /// </summary>
    public static bool IsHaveItemLattice(this Lattice thisLattice)
    {
        // A null lattice reports no items rather than throwing.
        if (Lattice.IsNull(thisLattice))
        {
            return false;
        }

        // This counts layers, not objects, so a layer with a null object still makes this true.
        if (thisLattice.layerCount > 0)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// 檢查指定格子中(由上往下層)的道具中是否有爆破檢測點道具
    /// </summary>
    public static bool IsHitPopLattice(this Lattice thisLattice)
    {
        if (Lattice.IsNull(thisLattice))
        {
            return false;
        }

        // Scans from the highest index down. With layer 0 a hit-pop item and layer 1 a stop-pop
        // item, the scan meets index 1 first and returns false, so the hit-pop item is shielded.
        for (int a = thisLattice.layerCount - 1; a >= 0; a--)
        {
            Lattice.LatticeLayer layer = thisLattice.GetLayer(a);
            // Layers whose object has no GameItem are passed over and do not block the scan.
            GameItem gameItem = layer == null ? null : layer.layerObject.GetComponent<GameItem>();
            if (gameItem != null)
            {
                // isHitPop is tested before isStopPop, so a single item carrying both flags still
                // counts as a hit.
                if (gameItem.isHitPop)
                {
                    return true;
                }

                if (gameItem.isStopPop)
                {
                    return false;
                }
            }
        }
        return false;
    }
    /// <summary>
    /// 檢查指定格子中(由上往下層)的道具中是否有爆破周圍檢測點道具
    /// </summary>
    public static bool IsAroundPopLattice(this Lattice thisLattice)
    {
        if (Lattice.IsNull(thisLattice))
        {
            return false;
        }

        // Same shielding order as IsHitPopLattice, with isAroundPop as the wanted flag.
        for (int a = thisLattice.layerCount - 1; a >= 0; a--)
        {
            Lattice.LatticeLayer layer = thisLattice.GetLayer(a);      // 取回第N格子
            GameItem gameItem = layer == null ? null : layer.layerObject.GetComponent<GameItem>();// 用GameItem檢查是否有第N格子性質
            if (gameItem != null)
            {
                // 如果是周遭爆破道具
                if (gameItem.isAroundPop)
                {
                    return true;
                }

                if (gameItem.isStopPop)
                {
                    return false;
                }
            }
        }
        return false;
    }
    /// <summary>
    /// 檢查指定格子中(由上往下層)的道具中是否有固定性道具
    /// </summary>
    public static bool IsFixedLattice(this Lattice thisLattice)
    {
        if (Lattice.IsNull(thisLattice))
        {
            return false;
        }

        // Unlike the pop checks, no stop flag ends this scan, so a fixed item at any index makes
        // the whole lattice fixed.
        for (int a = thisLattice.layerCount - 1; a >= 0; a--)
        {
            Lattice.LatticeLayer layer = thisLattice.GetLayer(a);
            GameItem gameItem = layer == null ? null : layer.layerObject.GetComponent<GameItem>();
            if (gameItem != null)
            {//道具往底部移動時無法跨越道具跟放置道具的格子
                if (gameItem.isFixed)
                {
                    return true;
                }   
            }
        }
        return false;
    }

    /// <summary>
    /// 檢查指定格子中(由上往下層)的道具中是否有往底掉落爆破檢測點
    /// </summary>
    public static bool IsDropPopLattice(this Lattice thisLattice)
    {
        if (Lattice.IsNull(thisLattice))
        {
            return false;
        }

        // Mirrors IsHitPopLattice using isDropPop. A stop-pop layer at a higher index hides a
        // drop-pop item at a lower one, and an item with both flags counts as drop-pop.
        for (int a = thisLattice.layerCount - 1; a >= 0; a --)
        {
            Lattice.LatticeLayer layer = thisLattice.GetLayer(a);
            GameItem gameItem = layer == null ? null : layer.layerObject.GetComponent<GameItem>();
            if (gameItem != null)
            {
                if (gameItem.isDropPop)
                {
                    return true;
                }
                if (gameItem.isStopPop)
                {
                    return false;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// 檢查指定格子中(由上往下層)的道具中是否有Fly(飛行)
    /// </summary>
    public static bool IsFlyLattice(this Lattice thisLattice)
    {
        if (Lattice.IsNull(thisLattice))
        {
            return false;
        }

        // A fly item at any index counts, and no stop flag is consulted.
        for (int a = thisLattice.layerCount - 1; a >= 0; a--)
        {
            Lattice.LatticeLayer layer = thisLattice.GetLayer(a);
            GameItem gameItem = layer == null ? null : layer.layerObject.GetComponent<GameItem>();
            //道具往底部移動時無法跨越Fly道具(有飛行性質的道具),但可以落在有飛行性質的格子上
            if (gameItem != null && gameItem.isFly)
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// 檢查指定格子中的道具中是否有Full(塞滿格子)的道具
    /// </summary>
    public static bool IsFullLattice(this Lattice thisLattice)
    {
        if (Lattice.IsNull(thisLattice))
        {
            return false;
        }
        // Scans upward from index 0 and checks every layer, because any full item decides the
        // result whatever its position. Layers with a null object are skipped.
        for (int a = 0; a < thisLattice.layerCount; a++)
        {
            Lattice.LatticeLayer layer = thisLattice.GetLayer(a);
            if (layer.layerObject != null)
            {
                GameItem gameItem = layer.layerObject.GetComponent<GameItem>();
                if (gameItem != null)
                {
                    if (gameItem.isFull)
                    {
                        return true;
                    }
                }
                else
                {
                    // A layer holding a data Item instead of a GameItem is read through
                    // itemBoolean.isFull.booleanValue, so both kinds of layer object can fill the
                    // cell.
                    Item item = layer.layerObject.GetComponent<Item>();
                    // 確認不為NULL
                    if ((item != null))
                    {
                        // 如果物件道具中的遊戲道具為塞滿版面道具
                        if (item.itemBoolean.isFull.booleanValue)
                        {
                            return true;
                        }
                    }
                }
            }
        }
        return false;
    }

    /// <summary>
    /// 檢查指定格子中(由上往下層)的道具是否都是Standard標準道具類型
    /// </summary>
    public static bool IsStandardLattice(this Lattice thisLattice)
    {
        if (Lattice.IsNull(thisLattice))
        {
            return false;
        }

        // Returns true only if every layer's GameItem has item type Standard. A lattice with zero
        // layers returns true because the loop never runs.
        for (int a = thisLattice.layerCount - 1; a >= 0; a--)
        {
            Lattice.LatticeLayer layer = thisLattice.GetLayer(a);
            GameItem gameItem = layer.layerObject.GetComponent<GameItem>();
            if (gameItem.item.itemType != ItemType.Standard)
            {
                return false;
            }
        }

        return true;
    }
    /// <summary>
    /// 檢查指定格子中(由上往下層)的道具中是否有Match單消道具
    /// </summary>
    public static bool IsMatchLattice(this Lattice thisLattice)
    {
        // thisLattice must not be null here. Layers without a GameItem are skipped, the first
        // layer flagged isMatch wins, and a stop-match layer at a higher index blocks any match
        // beneath it.
        for (int a = thisLattice.layerCount - 1; a >= 0; a--)
        {
            Lattice.LatticeLayer layer = thisLattice.GetLayer(a);
            GameItem gameItem = layer.layerObject == null ? null : layer.layerObject.GetComponent<GameItem>();
            if (gameItem == null)
            {
                continue;
            }

            if (gameItem.isMatch)
            {
                return true;
            }

            if (gameItem.isStopMatch)
            {
                return false;
            }
        }

        return false;
    }     
    /// <summary>
    /// 檢查指定格子中(由上往下層)的道具中是否有魔法道具
    /// </summary>
    public static bool IsMagicItemLattice(this Lattice thisLattice)
    {
        if (Lattice.IsNull(thisLattice))
        {
            return false;
        }

        // Any layer whose GameItem reports MagicItem counts. Unlike the match scan, there is no
        // stop flag.
        for (int a = thisLattice.layerCount - 1; a >= 0; a--)
        {
            Lattice.LatticeLayer layer = thisLattice.GetLayer(a);
            GameItem gameItem = layer.layerObject.GetComponent<GameItem>();
            if (gameItem.itemType == ItemType.MagicItem)
            {
                return true;
            }
        }

        return false;
    }
   
    /// <summary>
    /// 取回指定格子中(由上往下層)的道具中是否有個相同的格子中(由上往下層)的道具都是標準類型，
    /// 屬於相同道具物件類型的檢察方式
    /// </summary>
    public static bool IsSameStandardItemLattice(this Lattice thisLattice, Lattice targetLattice)
    {
        // Each side resolves to its highest-index Standard layer. The result is true only when
        // both layers exist and their GameItems reference the same Item, so a null lattice on
        // either side yields false.
        Lattice.LatticeLayer from = thisLattice.GetStandardItemLayer();
        Lattice.LatticeLayer target = targetLattice.GetStandardItemLayer();

        if ((from != null) && (target != null))
        {
            if (from.layerObject.GetComponent<GameItem>().item == target.layerObject.GetComponent<GameItem>().item)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// 取回指定格子中(由上往下層)的道具中是否有個相同的格子中(由上往下層)的消除道具，依照消除組的檢查方式
    /// </summary>
    public static bool IsSameMatchLattice(this Lattice thisLattice, Lattice targetLattice)
    {
        // Compares the first match items that GetFirstMatchItem finds. The target is looked up
        // only when the source has one, and a stop-match layer on either side makes the result
        // false.
        GameItem from = thisLattice.GetFirstMatchItem();
        if (from != null)
        {
            GameItem target = targetLattice.GetFirstMatchItem();
            if (target != null)
            {
                // Expand-match items compare by their current expand item. If both expand, their
                // expand items are compared. If one expands, its expand item is compared with the
                // other's plain item. If neither expands, the plain items are compared. For
                // example, a source expanding into X and a plain X target give true.
                if (from.haveExpandMatch)
                {
                    if (target.haveExpandMatch)
                    {
                        if (from.getExpandMatch.curExpandItem == target.getExpandMatch.curExpandItem)
                        {
                            return true;
                        }
                    }
                    else if (from.getExpandMatch.curExpandItem == target.item)
                    {
                        return true;
                    }
                }
                else if (target.haveExpandMatch)
                {
                    if (target.getExpandMatch.curExpandItem == from.item)
                    {
                        return true;
                    }
                }
                else if (from.item == target.item)
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// 取回指定格子是否可以行走
    /// </summary>
    public static bool IsWalkalbeLattice(this Lattice thisLattice)
    {
        if (Lattice.IsNull(thisLattice))
        {
            return false;
        }

        // Walkable means no layers at all. A null lattice is not walkable, and even one layer with
        // a null object blocks walking.
        if (thisLattice.layerCount == 0)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// 取回格子內容物中(由上往下層)的道具中的標準層
    /// </summary>
    public static Lattice.LatticeLayer GetStandardItemLayer(this Lattice thisLattice)
    {
        if (thisLattice == null)
        {
            return null;
        }

        // Returns the Standard layer with the highest index and skips layers with no object. No
        // stop flag applies, so a Standard item at any depth is found.
        for (int a = thisLattice.layerCount - 1; a >= 0; a--)
        {
            // 確認是否有標準類型的道具
            if (thisLattice.GetLayer(a).layerObject != null)
            {
                if (thisLattice.GetLayer(a).layerObject.GetComponent<GameItem>().item.itemType == ItemType.Standard)
                {
                    return thisLattice.GetLayer(a);
                }
            }
        }

        return null;
    }

    /// <summary>
    /// 取回指定格子中(由上往下層)的道具中的特殊道具層
    /// </summary>
    public static Lattice.LatticeLayer GetMagicItemLayer(this Lattice thisLattice)
    {
        // Same search as GetStandardItemLayer but for MagicItem, and thisLattice must not be null.
        for (int a = thisLattice.layerCount - 1; a >= 0; a--)
        {
            // 確認是否有魔法類型的道具
            Lattice.LatticeLayer layer = thisLattice.GetLayer(a);
            if (layer.layerObject != null)
            {
                if (layer.layerObject.GetComponent<GameItem>().item.itemType == ItemType.MagicItem)
                {
                    return layer;
                }
            }
        }

        return null;
    }


    /// <summary>
    /// 取回（遊戲道具物件池遊戲道具）物件在格子容器中的格子內容物中的格子
    /// </summary>
    /// <param name="thisItem">道具（遊戲道具物件池遊戲道具）</param>
    public static Lattice.LatticeLayer GetGameItemLayer(this Lattice thisLattice, GameItem thisItem)
    {
        // Matches by GameItem component reference and returns the highest-index layer holding that
        // instance, or null when none does.
        for (int a = thisLattice.layerCount - 1; a >= 0; a--)
        {
            Lattice.LatticeLayer layer = thisLattice.GetLayer(a);
            if ((layer.layerObject != null) && (layer.layerObject.GetComponent<GameItem>() == thisItem))
            {
                return layer;
            }
        }

        return null;
    }

    /// <summary>
    /// 取回（資料道具）物件在格子容器中的格子內容物中的格子
    /// </summary>
    public static Lattice.LatticeLayer GetItemLayer(this Lattice thisLattice, Item thisItem)
    {
        // Accepts both kinds of layer object. With a GameItem, its item is compared; otherwise a
        // plain Item component on the object is compared directly with thisItem.
        for (int a = thisLattice.layerCount - 1; a >= 0; a--)
        {
            Lattice.LatticeLayer layer = thisLattice.GetLayer(a);
            if (layer.layerObject != null)
            {
                GameItem gameitem = layer.layerObject.GetComponent<GameItem>();
                if (gameitem != null)
                {
                    if (gameitem.item == thisItem)
                    {
                        return layer;
                    }
                }
                else
                {
                    Item item = layer.layerObject.GetComponent<Item>();
                    if ((item != null) && (item == thisItem))
                    {
                        return layer;
                    }
                }
            }
        }

        return null;
    }

    /// <summary>
    /// 取回呼叫者的格子容器中第一個塞滿性質格子內容物
    /// </summary>
    public static GameItem GetFirstFullItemFromLattice(this Lattice thisLattice)
    {
        if (Lattice.IsNull(thisLattice))
        {
            return null;
        }

        // An empty lattice returns null early. The loop below would also return null, so this is
        // only a shortcut.
        if (thisLattice.layerCount <= 0)
        {
            return null;
        }

        // Scans from the highest index, so with two full items the one at the larger index is
        // returned. No stop flag applies.
        for (int a = thisLattice.layerCount - 1; a >= 0; a--)
        {
            Lattice.LatticeLayer layer = thisLattice.GetLayer(a);
            if (layer.layerObject != null)
            {
                GameItem gameitem = layer.layerObject.GetComponent<GameItem>();
                if (gameitem != null && gameitem.isFull)
                {
                    return gameitem;
                }
            }
        }
        return null;
    }

    /// <summary>
    /// 取回此格子中第一個消除道具
    /// </summary>
    public static GameItem GetFirstMatchItem(this Lattice thisLattice)
    {
        // Same order and stop rule as IsMatchLattice, but returns the GameItem so
        // IsSameMatchLattice can compare it. A stop-match layer returns null at once, and
        // thisLattice must not be null.
        for (int a = thisLattice.layerCount - 1; a >= 0; a--)
        {
            Lattice.LatticeLayer layer = thisLattice.GetLayer(a);
            GameItem gameItem = layer.layerObject == null ? null : layer.layerObject.GetComponent<GameItem>();
            if (gameItem != null)
            {
                // 確認格子中的道具是否有消除點
                if (gameItem.isMatch)
                {
                    return gameItem;
                }
                else if (gameItem.isStopMatch)
                {
                    return null;
                }
            }
        }
        return null;
    }
}
