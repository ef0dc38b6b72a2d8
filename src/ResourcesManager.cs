/*
 * Lazily created singleton that loads GUI prefabs from Resources under GUI/ and caches them by
 * name for reuse.
 */
using UnityEngine;
using System.Collections.Generic;

public class ResourcesManager
{
	public static readonly string MyPath = "jar:file://" + Application.dataPath + "!/assets/";
	private static ResourcesManager mInstrance = null;

	public static ResourcesManager Instance
	{
		get
		{
			if (mInstrance == null)
			{
				mInstrance = new ResourcesManager();
			}
			return mInstrance;
		}
	}
	
	List<GameObject> LoadListObj = new List<GameObject>();

	public GameObject GetObj(string ObjName)
	{
		foreach(GameObject obj in LoadListObj)
		{
			// Matching relies on Load renaming each loaded asset to its load path.
			if(obj.name == ObjName)
			{
				return obj;
			}
		}
		return Load(ObjName);
	}
	
	public void LoadAll()
	{
		for (int i = 0; i < GameGUIControler.GameGUIName.Length; i++) 
		{
			Load(GameGUIControler.GameGUIName[i]);
		}
	}
	
	public GameObject Load(string LoadPath)
	{
		// Returns the prefab asset itself, not an instance. Load does not check the cache, so
		// calling it again adds another entry.
		GameObject obj = Resources.Load("GUI/"+ LoadPath ) as GameObject;
		obj.name = LoadPath;
		LoadListObj.Add(obj);
		return obj;
	}
}
