/*
 * Caches prefabs loaded from Resources under a base path given at construction, and looks them up
 * by name before loading again.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
public class MyResourcesManager
{
    public static readonly string MyPath = "jar:file://" + Application.dataPath + "!/" + "assets/";
    private List<GameObject> LoadListObj = new List<GameObject>();
    private string myLoadPath = string.Empty;
    public MyResourcesManager(string PathName)
    {
        myLoadPath = PathName;
    }
    public GameObject GetObj(string ObjName)
    {
        foreach (GameObject Obj in LoadListObj)
        {
            if (Obj.name == ObjName)
            {
                return Obj;
            }
        }
        return Load(ObjName);
    }
    public GameObject GetObj(string UsePath, string ObjName)
    {
        foreach (GameObject Obj in LoadListObj)
        {
            // Matching is by name alone, so this overload returns an earlier cached object with
            // the same name even if it came from a different UsePath.
            if (Obj.name == ObjName)
            {
                return Obj;
            }
        }
        return Load(UsePath, ObjName);
    }
    public GameObject Load(string LoadPath)
    {
        GameObject obj = Resources.Load(myLoadPath + LoadPath) as GameObject;
        // Renaming to the requested path lets later GetObj lookups find it. If Resources.Load
        // finds nothing, obj is null and this line throws.
        obj.name = LoadPath;
        LoadListObj.Add(obj);
        return obj;
    }
    public GameObject Load(string UsePath, string LoadPath)
    {
        GameObject obj = Resources.Load(myLoadPath + UsePath + LoadPath) as GameObject;
        obj.name = LoadPath;
        LoadListObj.Add(obj);
        return obj;
    }

    public void Upload(GameObject Cobj)
    {
        // Removal only drops the cached reference; UnloadUnusedAssets then frees the asset if
        // nothing else uses it.
        LoadListObj.Remove(Cobj);
        Resources.UnloadUnusedAssets();
    }
    public void UploadAll()
    {
        LoadListObj.Clear();
        Resources.UnloadUnusedAssets();
        GC.Collect();
    }
}
