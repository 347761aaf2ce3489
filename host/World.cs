// A fresh game world as a new process would have it: engine reset, scripts' statics fresh, options applied,
// scenes and prefabs registered, the Logo scene's kept objects built, the start scene loaded.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;

namespace Host
{
    public class HostOptions
    {
        public string DataDir = "save";
        public RuntimePlatform Platform = RuntimePlatform.Android;
        public string Scene = "Logo";
        public int Gate = -1;        // -1: keep GameManager's own choice
        public int? Seed;

        // --data DIR --platform NAME --scene NAME --gate N --seed N
        public static HostOptions Parse(string[] args)
        {
            HostOptions o = new HostOptions();
            for (int i = 0; i < args.Length; i++)
            {
                string v = i + 1 < args.Length ? args[i + 1] : null;
                if (v == null) throw new ArgumentException("missing value for " + args[i]);
                switch (args[i])
                {
                    case "--data": o.DataDir = v; break;
                    case "--platform": o.Platform = (RuntimePlatform)Enum.Parse(typeof(RuntimePlatform), v, true); break;
                    case "--scene": o.Scene = v; break;
                    case "--gate": o.Gate = int.Parse(v); break;
                    case "--seed": o.Seed = int.Parse(v); break;
                    default: throw new ArgumentException("unknown option " + args[i]);
                }
                i++;
            }
            if (Array.IndexOf(Scenes, o.Scene) < 0) throw new ArgumentException("unknown scene " + o.Scene);
            return o;
        }

        public static readonly string[] Scenes = { "Logo", "Menu", "LoveMachine", "ArmCreateTest" };
    }

    public static class World
    {
        // First values of the scripts' static fields, taken before any script runs, so every world starts as a new process.
        static List<KeyValuePair<FieldInfo, object>> statics;

        public static void Start(HostOptions o, Action<string> log)
        {
            EngineHost.Reset();
            // As a process exit would, close what the last world left open: off Android, ReadGameConstantInfo
            // opens the sheet unshared and never closes it.
            GC.Collect();
            GC.WaitForPendingFinalizers();
            EngineHost.LogSink = log;
            AdsStandIn.Reset();
            ResetStatics();

            string data = Path.GetFullPath(o.DataDir);
            Directory.CreateDirectory(data);
            Application.persistentDataPath = data;
            EngineHost.PrefsFile = Path.Combine(data, "PlayerPrefs.txt");
            Application.platform = o.Platform;
            Application.streamingAssetsPath = FindStreamingAssets();
            if (o.Seed.HasValue) UnityEngine.Random.InitState(o.Seed.Value);

            FrontScenes.Register();
            GameScenes.Register();
            FrontScenes.BuildKept();

            if (o.Scene != "Logo")
            {
                // In the Logo scene the sheets are read while the logo shows; elsewhere let them load first.
                for (int i = 0; i < 120 && ReadGameConstantInfo.allDataList.Count == 0; i++) EngineHost.Frame(1 / 60f);
                if (o.Gate >= 0) GameManager.GetInstance().curGateIndex = o.Gate;
            }
            EngineHost.LoadScene(o.Scene);
        }

        static void ResetStatics()
        {
            if (statics == null)
            {
                statics = new List<KeyValuePair<FieldInfo, object>>();
                foreach (Type t in typeof(GameManager).Assembly.GetTypes())
                {
                    if (t.ContainsGenericParameters) continue;
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (f.IsLiteral || f.IsInitOnly) continue;
                        statics.Add(new KeyValuePair<FieldInfo, object>(f, f.GetValue(null)));
                    }
                }
            }
            foreach (KeyValuePair<FieldInfo, object> s in statics)
            {
                object v = s.Value;
                // Collections start again empty; objects of the old world are gone.
                if (v != null && !(v is string) && !v.GetType().IsValueType)
                {
                    if (v is UnityEngine.Object || v is Delegate) v = null;
                    else if (v.GetType().GetConstructor(Type.EmptyTypes) != null) v = Activator.CreateInstance(v.GetType());
                }
                s.Key.SetValue(null, v);
            }
        }

        static string FindStreamingAssets()
        {
            string p = Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
            if (Directory.Exists(p)) return p;
            for (DirectoryInfo d = new DirectoryInfo(Directory.GetCurrentDirectory()); d != null; d = d.Parent)
            {
                p = Path.Combine(d.FullName, "StreamingAssets");
                if (Directory.Exists(p)) return p;
            }
            return p;
        }
    }
}
