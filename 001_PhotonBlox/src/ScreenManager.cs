/*
 * Asset that maps screen IDs to UIScreen templates and their persistent flag. UIScreen.Show looks
 * a template up here by ID before it instantiates the screen.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using System;

public class ScreenManager : ScriptableObject
{
    [Serializable]
    public struct Screen
    {
        public string Id;
        public bool Persistent;
        public UIScreen Object;
    }

    public List<Screen> list = new List<Screen>();

    /// <summary>
    /// Cached on the first access to instance. Resources.Load returns null if no asset named
    /// ScreenManager exists in a Resources folder.
    /// </summary>
    private static ScreenManager mInstance;

    public static ScreenManager instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = Resources.Load<ScreenManager>("ScreenManager");
            }

            return mInstance;
        }
    }

    public Dictionary<string, ScreenManager.Screen> screens;

    public static string[] GetIds()
    {
        var list = new List<string>();
        
        for (int i = 0, count = instance.list.Count; i < count; i++)
        {
            list.Add(instance.list[i].Id);
        }

        return list.ToArray();
    }

    public static Screen Get(string Id)
    {
        // The lookup is built from list on the first Get and is not rebuilt here once set, so
        // later edits to list are not seen. A duplicate ID makes Add throw.
        if(instance.screens == null)
        {
            instance.screens = new Dictionary<string, Screen>();

            for (int i = 0, count = instance.list.Count; i < count; i++)
            {
                instance.screens.Add(instance.list[i].Id, instance.list[i]);
            }
        }

        // An ID that is missing from the list throws KeyNotFoundException.
        return instance.screens[Id];
    }
}
