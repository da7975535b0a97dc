/*
 * Keeps a name-keyed table of prefab Transforms and spawns or despawns their instances through
 * PathologicalGames SpawnPools. Init must run first: it finds the "HK_ResManager" scene object,
 * keeps it across scene loads, and hashes each Transform in its HK_ResLoader Res array by
 * GameObject name. LoadRes(Path, Name) spawns a prefab by name from the pool registered under
 * Path, while the other overload and UnLoadeRes use the "UI/" pool.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;

public class HK_ResManager 
{
    private SpawnPool Pool;

    private Transform ResMain;

    private static HK_ResManager Self;

    public HK_ResManager()
	{
	}

    /// <summary>
    /// Static, so the table outlives any single instance; keys are GameObject names and values are
    /// the prefab Transforms.
    /// </summary>
    private static Hashtable ResHash = new Hashtable();

    public static HK_ResManager Instance()
    {
        if (Self == null)
        {
            Self = new HK_ResManager();
        }

        return Self;
    }

    public void Init()
    {
        ResMain = GameObject.Find("HK_ResManager").transform;
        GameObject.DontDestroyOnLoad(ResMain.gameObject);
        HashAllRes();
    }

    private void HashAllRes()
    {
        HK_ResLoader resLoader = ResMain.gameObject.GetComponent<HK_ResLoader>();
        for (int i = 0; i < resLoader.Res.Length; i++)
        {
            HashResByName(resLoader.Res[i], resLoader.Res[i].gameObject.name);
        }
    }

    //HashTable添加资源
    void HashResByName(Transform Res, string Name)
    {
        // Removing first lets a later Res entry with the same name replace the earlier one, where
        // Hashtable.Add would throw on the duplicate key.
        if (ResHash.Contains(Name))
        {
            ResHash.Remove(Name);
        }
        ResHash.Add(Name, Res);
    }

    //HashTable获取资源
    Transform FindRes(string Name)
    {
        if (ResHash.Contains(Name))
        {
            return (Transform)ResHash[Name];
        }
        return null;
    }

    //更加实例名字加载资源 实例会以第一个实例的prefab为自己的prefab
    public static GameObject LoadRes(Transform InsObject)
    {
        SpawnPool pool = PoolManager.Pools["UI/"];
        Transform ss = pool.Spawn(InsObject);
        return ss.gameObject;
    }


    //从池中载入资源
    public static Transform LoadRes(string Path, string Name)
    {
        SpawnPool pool = PoolManager.Pools[Path];
        // Goes through Instance() because FindRes is an instance method, although it reads the
        // static table.
        return pool.Spawn(Instance().FindRes(Name));
    }

    //卸载资源
    public static void UnLoadeRes(GameObject Obj)
    {
        if (Obj == null)
            return;
        SpawnPool pool = PoolManager.Pools["UI/"];
        pool.Despawn(Obj.transform);
    }
}
