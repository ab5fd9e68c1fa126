/*
 * Keeps a list of GameBooster components without duplicates and forwards Load and Save to each one
 * in list order. Lookup and removal by index return null or do nothing when the index is at or
 * past the end of the list.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameBoosterManager : MonoBehaviour
{    
    [HideInInspector]
    [SerializeField]    
    List<GameBooster> boosters = new List<GameBooster>();

    public int boosterCount
    {
        get
        {
            return boosters.Count;
        }
    }

    public void AddBooster(GameBooster thisBooster)
    {
        // The Contains check makes adding the same booster twice a no-op.
        if (!(boosters.Contains(thisBooster)))
        {
            boosters.Add(thisBooster);
        }
    }

    public void Remove(GameBooster removeBooster)
    {        
        if (boosters.Contains(removeBooster))
        {
            boosters.Remove(removeBooster);                                      
        }
    }

    public void RemoveAt(int index)
    {
        if (index < boosterCount)
        {
            boosters.RemoveAt(index);
        }        
    }

    public GameBooster GetBooster(int index)
    {
        if(index < boosterCount)
        {
            return boosters[index];
        }
        return null;
    }

    public void Load()
    {
        for(int i = 0; i < boosters.Count; i ++)
        {
            boosters[i].Load();
        }
    }

    public void Save()
    {
        for(int i = 0; i < boosters.Count; i ++)
        {
            boosters[i].Save();
        }
    }

}
