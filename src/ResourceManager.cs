/*
 * Loads assets from Resources at once and hands them to a callback. When the asset is missing, or
 * is not a GameObject for LoadGameObject, the callback is never called.
 */
using UnityEngine;
using System;


public class ResourceManager  
{

    public static void LoadGameObject(string path, Action<GameObject> callback)
    {
        GameObject prefab = Resources.Load(path) as GameObject;
        if (prefab != null)
        {
            callback(prefab);
        }

    }


    public static void LoadRes(string path, Action<object[]> callback)
    {
        object go = Resources.Load(path);

        if (go != null)
        {
            callback(new object[] { go });
        }

    }







}
