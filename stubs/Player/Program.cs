// Stand-in for the Unity player (not part of the game): builds what the start scene holds
// (GameBase with NetInit, HK_ResManager with HK_ResLoader whose Res are the prefabs), runs
// frames at ~30 per second and reads a person's actions from standard input:
//   click <path>        NGUI tap on the object (OnPress true/false, OnClick, UIEventListener)
//   type <path> <text>  sets the UIInput's value
//   wait <seconds>      lets frames run
//   show [path]         prints the active tree under the path (labels, sprites, inputs)
//   quit
// A path is "Name" or "Name/Child/..."; the first name is searched anywhere in the active tree;
// "Name#2" picks the second child of that name.
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using UnityEngine;

public static class Player
{
    const float Frame = 1f / 30;

    public static void Main()
    {
        BuildStartScene();
        var lines = new BlockingCollection<string>();
        new Thread(() =>
        {
            string l;
            while ((l = Console.ReadLine()) != null) lines.Add(l);
            lines.CompleteAdding();
        }) { IsBackground = true }.Start();

        var clock = Stopwatch.StartNew();
        double waitUntil = 0;
        while (!Engine.QuitRequested)
        {
            double now = clock.Elapsed.TotalSeconds;
            if (now >= waitUntil)
            {
                string line;
                if (lines.TryTake(out line))
                {
                    Console.WriteLine("> " + line);
                    double w = Run(line.Trim());
                    if (w < 0) break;
                    waitUntil = now + w;
                }
                else if (lines.IsCompleted) break;
            }
            Engine.Step(Frame);
            Thread.Sleep(TimeSpan.FromSeconds(Frame));
        }
    }

    public static void BuildStartScene()
    {
        GameObject res = new GameObject("HK_ResManager");
        res.AddComponent<HK_ResLoader>().Res = Resources.LoadAll<GameObject>("UI").Select(p => p.transform).ToArray();
        new GameObject("GameBase").AddComponent<NetInit>();
    }

    // Runs one command; returns seconds to wait before the next, or -1 to quit.
    public static double Run(string line)
    {
        string[] parts = line.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        if (parts.Length == 0) return 0;
        string rest = line.Substring(parts[0].Length).Trim();   // click and show: the whole path, spaces and all
        try
        {
            switch (parts[0])
            {
                case "quit": return -1;
                case "wait": return double.Parse(parts[1]);
                case "show":
                    if (parts.Length > 1) Dump(Resolve(rest));
                    else foreach (GameObject root in Engine.SceneRoots) Dump(root);
                    return 0;
                case "click":
                    Engine.Click(Resolve(rest));
                    return Frame;
                case "type":
                    Resolve(parts[1]).GetComponent<UIInput>().value = parts.Length > 2 ? parts[2] : string.Empty;
                    return 0;
            }
            Console.WriteLine("unknown command: " + parts[0]);
        }
        catch (Exception e)
        {
            Console.WriteLine("error: " + e.Message);
        }
        return 0;
    }

    static void Dump(GameObject go)
    {
        if (go == null) { Console.WriteLine("(not found)"); return; }
        Engine.Dump(go, Console.Out);
    }

    // First path segment anywhere in the active tree (breadth first), the rest below it;
    // "Name#2" is the second child of that name (rooms in the carousel are all "areaRoom(Clone)").
    public static GameObject Resolve(string path)
    {
        string[] names = path.Split('/', StringSplitOptions.RemoveEmptyEntries);
        var queue = new System.Collections.Generic.Queue<Transform>(Engine.SceneRoots.Where(r => r.activeInHierarchy).Select(r => r.transform));
        while (queue.Count > 0)
        {
            Transform t = queue.Dequeue();
            if (t.name == names[0])
            {
                Transform found = t;
                for (int i = 1; i < names.Length && found != null; i++) found = Child(found, names[i]);
                if (found != null) return found.gameObject;
            }
            for (int i = 0; i < t.childCount; i++)
                if (t.GetChild(i).gameObject.activeSelf) queue.Enqueue(t.GetChild(i));
        }
        throw new ArgumentException("no active object at " + path);
    }

    static Transform Child(Transform t, string name)
    {
        int n = 1, hash = name.LastIndexOf('#');
        if (hash > 0 && int.TryParse(name.Substring(hash + 1), out n)) name = name.Substring(0, hash);
        for (int i = 0; i < t.childCount; i++)
            if (t.GetChild(i).name == name && --n == 0) return t.GetChild(i);
        return null;
    }
}
