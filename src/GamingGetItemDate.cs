/*
 * Keeps a running count per Item of collected game items. AddGetItem adds each item's itemCount,
 * creating the entry on first use and ignoring null. Lookups give 0 or null for an Item never
 * added.
 */
using System.Collections.Generic;

public class GamingGetItemDate
{
    Dictionary<Item, GetDate> GetItemDate = new Dictionary<Item, GetDate>();

    public GamingGetItemDate()
    {
    }

    public bool ContainsKey(Item keyItem)
    {
        return GetItemDate.ContainsKey(keyItem);
    }

    public int GetItemCount(Item keyItem)
    {
        if (GetItemDate.ContainsKey(keyItem))
        {
            return GetItemDate[keyItem].count;
        }
        return 0;
    }

    public GetDate GetItemGetDate(Item keyItem)
    {
        if (GetItemDate.ContainsKey(keyItem))
        {
            return GetItemDate[keyItem];
        }
        return null;
    }

    public void AddGetItem(GameItem addItem)
    {
        if (addItem == null)
        {
            return;
        }
        if (GetItemDate.ContainsKey(addItem.item))
        {
            // An Item that is already tracked only adds to its count; nothing is put into
            // getItemUI here.
            GetItemDate[addItem.item].count += addItem.itemCount;
        }
        else
        {
            GetDate getDate = new GetDate();
            getDate.count += addItem.itemCount;
            GetItemDate.Add(addItem.item, getDate);
        }
    }

    public class GetDate
    {
        public int count;
        public List<GameItem> getItemUI = new List<GameItem>();
        public GetDate()
        {
        }
    }
}
