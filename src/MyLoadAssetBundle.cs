/*
 * Loads Unity asset bundles and instantiates each bundle's main asset, as coroutines that yield
 * their WWW requests. One path reads a bundle packed under assets/ inside the application archive
 * and keeps a static reference so Unload can free it later. The other fetches a version number
 * from the server, then loads a cached or downloaded bundle at that version.
 */
using System.Collections;
using UnityEngine;
using System;
using System.Collections.Generic;

public class MyLoadAssetBundle
{
    public static readonly string MyPath = "jar:file://" + Application.dataPath + "!/" + "assets/";
    public static readonly string PathURL = GameServerSetting.Url() + "MyTetris/Resources/";
    public static readonly string Path_Version = GameServerSetting.Url() + "MyTetris/version.jsp";
    private static MyLoadAssetBundle mInstrance = null;
    public static MyLoadAssetBundle Instance
    {
        get
        {
            if (mInstrance == null)
                mInstrance = new MyLoadAssetBundle();
            return mInstrance;
        }
    }
    private static AssetBundle assetBundle = null;
    public IEnumerator LoadMainGameObject(string path)
    {
        WWW bundle = new WWW(MyPath + path);
        yield return bundle;
        yield return GameObject.Instantiate(bundle.assetBundle.mainAsset);
        // Unload(false) drops the bundle's own data but keeps the instantiated object alive.
        bundle.assetBundle.Unload(false);
        assetBundle = bundle.assetBundle;
    }
    public void Unload()
    {
        if (assetBundle != null)
        {
            // Passing true also destroys objects loaded from the bundle.
            assetBundle.Unload(true);
            assetBundle = null;
            GC.Collect();
        }
    }
    public static IEnumerator LoadMainCacheGameObject(string path, int version, GameObject Obj)
    {
        // The caller's version is the fallback when the version request fails.
        int VersionId = version;
        WWW www_version = new WWW(Path_Version);
        yield return www_version;
        if (www_version.error != null)
        {
            Debug.Log(www_version.error);
        }
        else
        {
            // int.Parse throws if the server reply is not a plain integer.
            VersionId = int.Parse(www_version.text);
        }
        // The same version reuses the cached copy, while a different number downloads again.
        WWW bundle = WWW.LoadFromCacheOrDownload(path, VersionId);
        yield return bundle;
        GameObject Cobj = GameObject.Instantiate(bundle.assetBundle.mainAsset) as GameObject;
        yield return Cobj;
        Cobj.transform.localPosition = CTools.getVector3(0, 0, 1100);
        GameMainMenuControler main = Cobj.GetComponent<GameMainMenuControler>();
        bundle.assetBundle.Unload(false);
    }
}
