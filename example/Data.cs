using System;
using System.IO;
using System.Reflection;
using System.Text.Json;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Example
{
    /// <summary>The game's data: data/info.json into sc_info ("Info"), data/language.json into sc_language ("Language"),
    /// both kept across scene loads. Each JSON property fills the public field of the same name.</summary>
    public static class Data
    {
        static readonly JsonSerializerOptions Opt = new JsonSerializerOptions { IncludeFields = true };

        /// <summary>The repo folder holding data/, found by walking up from the program's folder.</summary>
        public static readonly string Root = FindRoot();

        static string FindRoot()
        {
            DirectoryInfo d = new DirectoryInfo(AppContext.BaseDirectory);
            while (!Directory.Exists(Path.Combine(d.FullName, "data"))) d = d.Parent ?? throw new DirectoryNotFoundException("data/");
            return d.FullName;
        }

        /// <summary>A file of data/ read into T.</summary>
        public static T Load<T>(string file) => JsonSerializer.Deserialize<T>(File.ReadAllText(Path.Combine(Root, "data", file)), Opt);

        /// <summary>Creates "Info" and "Language" unless the scene already has them; a saved game is loaded into the new Info.</summary>
        public static void Persistent()
        {
            if (GameObject.Find("Info") == null)
            {
                sc_info info = Make<sc_info>("Info", "info.json");
                info.hand = Models("hand", 2);
                info.hair = Models("hair", 3);
                info.head = Models("head", 3);
                info.Load();
            }
            if (GameObject.Find("Language") == null) Make<sc_language>("Language", "language.json");
        }

        static T Make<T>(string name, string file) where T : Component
        {
            GameObject go = new GameObject(name);
            T c = go.AddComponent<T>();
            using JsonDocument doc = JsonDocument.Parse(File.ReadAllText(Path.Combine(Root, "data", file)));
            foreach (JsonProperty p in doc.RootElement.EnumerateObject())
            {
                FieldInfo f = typeof(T).GetField(p.Name);
                f.SetValue(c, f.FieldType == typeof(ClassObject[]) ? Objects(p.Value) : p.Value.Deserialize(f.FieldType, Opt));
            }
            Object.DontDestroyOnLoad(go);
            return c;
        }

        /// <summary>Items are a map id → item; the array runs to the highest id, the other ids being empty items
        /// (info {0,0}, value {false}). Every item gets three placeholder models.</summary>
        static ClassObject[] Objects(JsonElement map)
        {
            int n = 1;
            foreach (JsonProperty p in map.EnumerateObject()) n = Math.Max(n, int.Parse(p.Name) + 1);
            ClassObject[] a = new ClassObject[n];
            Transform[] blank = Models("item", 3);
            for (int i = 0; i < n; i++) a[i] = new ClassObject { objects = blank };
            foreach (JsonProperty p in map.EnumerateObject())
            {
                int id = int.Parse(p.Name);
                a[id] = p.Value.Deserialize<ClassObject>(Opt);
                a[id].objects = Models("item" + id + "_", 3);
            }
            return a;
        }

        static Transform[] Models(string name, int count)
        {
            Transform[] m = new Transform[count];
            for (int i = 0; i < count; i++) m[i] = Build.Model(name + i);
            return m;
        }
    }
}
