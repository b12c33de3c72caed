using System.Collections.Generic;
using UnityEngine;

namespace HappyBubble
{
    // Every saved context in use, each a record kept as JSON under its key, so that all are loaded or saved at once.
    public static class ContextPool
    {
        public static IJsonFileSystem fileSystem = new ResourceFileSystem();

        static readonly Dictionary<string, object> contexts = new Dictionary<string, object>();

        // The context saved under the key, loaded on first use and shared afterwards.
        public static T Get<T>(string key) where T : new()
        {
            object context;
            if (!contexts.TryGetValue(key, out context))
            {
                context = new T();
                Load(key, context);
                contexts[key] = context;
            }
            return (T)context;
        }

        public static void LoadAllContext()
        {
            foreach (KeyValuePair<string, object> pair in contexts)
                Load(pair.Key, pair.Value);
        }

        public static void SaveAllContext()
        {
            foreach (KeyValuePair<string, object> pair in contexts)
                fileSystem.SaveContext(pair.Key, JsonUtility.ToJson(pair.Value));
            PlayerPrefs.Save();
        }

        public static void Reset()
        {
            contexts.Clear();
        }

        static void Load(string key, object context)
        {
            string json = fileSystem.LoadContext(key);
            if (!string.IsNullOrEmpty(json))
                JsonUtility.FromJsonOverwrite(json, context);
        }
    }
}
