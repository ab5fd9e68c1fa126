/*
 * Lazily created, scene-persistent clock. Init resets the run counters, and Load reads two
 * timestamps stored as strings in PlayerPrefs. The last open time sets isNewDay when a day or more
 * has passed since it. The last lives time is what getLastLivesTimeSpace measures against now in
 * whole seconds. Load then stores the current time as the new open time, and Update counts whole
 * seconds of run time and the last frame's duration.
 */
using UnityEngine;
using System;

public class TimeManager : MonoBehaviour
{
    static TimeManager _inter = null;
    public static TimeManager inter
    {
        get
        {
            if(_inter == null)
            {
                GameObject go = new GameObject();
                go.name = "TimeManger";
                _inter = go.AddComponent<TimeManager>();
                GameObject.DontDestroyOnLoad(go);
            }

            return _inter;
        }
    }
    
    static DateTime lastCloseAppTime;
    static DateTime lastGetLivesTime;
    

    static int curRunAppTime;
    
    float time;

    float fpsTimeNote;

    public int getLastLivesTimeSpace
    {

        get
        {
            // Uses local DateTime.Now; the cast truncates, so 90.9 s gives 90.
            System.TimeSpan timeSpace = new TimeSpan(System.DateTime.Now.Ticks) - new TimeSpan(lastGetLivesTime.Ticks);
            return (int)timeSpace.TotalSeconds;
        }
    }
    
    float _fpsTime;
    public float getFpsTime
    {
        get
        {
            return _fpsTime;
        }
    }             

    static bool _isNewDay;
    public static bool isNewDay
    {
        get
        {
            return _isNewDay;
        }
    }

    public void Init()
    {
        time = 0;
        curRunAppTime = 0;
        Load();
    }

    void Load()
    {
        string lastAppTime = PlayerPrefs.GetString("LastOpenAppTime");

        // On first run there is no stored time, so now is used, which gives a zero span and no new
        // day.
        if (string.IsNullOrEmpty(lastAppTime))
        {
            lastAppTime = System.DateTime.Now.ToString();
        }
        // Stored strings come from DateTime.ToString and are read with DateTime.Parse, both using
        // the current culture.
        lastCloseAppTime = DateTime.Parse(lastAppTime);

        //计算时间间隔
        System.TimeSpan timeSpace = new TimeSpan(System.DateTime.Now.Ticks) - new TimeSpan(lastCloseAppTime.Ticks);
        if(timeSpace.TotalDays >= 1)
        {
            //是新的一天
           
            Debug.Log("New Day!  CurTime:" + System.DateTime.Now.ToString() + "  LastTime:" + lastCloseAppTime.ToString() + "   DaySpan:" + timeSpace.TotalDays);
            // Only ever set to true in the code shown.
            _isNewDay = true;
        }
        
        string getLivesTime = PlayerPrefs.GetString("LastGetLivesTime");
        // A missing lives time is stamped with now and stored right away.
        if (string.IsNullOrEmpty(getLivesTime))
        {
            getLivesTime = System.DateTime.Now.ToString();
            SaveGetLivesTime();
        }
        lastGetLivesTime = DateTime.Parse(getLivesTime);


        // Written after the comparison so the next launch measures from this one.
        PlayerPrefs.SetString("LastOpenAppTime", System.DateTime.Now.ToString());

        long timeToInt64 = DateTime.Now.ToFileTime();

        Debug.Log("Time"+timeToInt64+"   " + System.DateTime.FromFileTime(timeToInt64));
    }

    void Save()
    {
    }

    void Update()
    {
        // Adds one to curRunAppTime for each full second of Time.time.
        if(Time.time - time >= 1)
        {
            time = Time.time;
            curRunAppTime ++;
        }

        // Seconds between this Update and the previous one.
        _fpsTime = Time.time - fpsTimeNote;
        fpsTimeNote = Time.time;
    }

    void OnApplicationFocus()
    {
        
    }

    void OnApplicationPause()
    {
        Save();
    }

    void OnApplicationQuit()
    {
        Save();
    }

    void OnDisable()
    {
        Save();
    }

    void OnDestroy()
    {
        Save();
    }

    /// <summary>
    /// Static so it can be called without the instance, as the lives logic does; it updates both
    /// the cached time and the stored string.
    /// </summary>
    public static void SaveGetLivesTime()
    {
        lastGetLivesTime = System.DateTime.Now;
        PlayerPrefs.SetString("LastGetLivesTime", lastGetLivesTime.ToString());
    }
}
