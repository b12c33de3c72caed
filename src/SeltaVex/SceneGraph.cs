/*
 * Loads the scene graph JSON from the Resources asset named SceneGraph and deserializes it into an
 * array of UnityScene entries, each holding a name and lists of scene and popup names.
 */
using UnityEngine;
using JsonFx.Json;

namespace SeltaVex
{
    public class SceneGraph
    {
        public class UnityScene
        {
            public string name;
            public string[] scenes;

            // Scene 의 동작과 팝업의 동작을 동일하게 해줌.
            public string[] popups;
        }

        public UnityScene[] uScenes;

        public static SceneGraph Get
        {
            // Reloads and parses the asset on every access with no caching. It returns null when
            // the asset is missing, and also when parsing fails, after logging the line and column
            // of the error.
            get
            {
                SceneGraph graph = default(SceneGraph);
                TextAsset txt = Resources.Load("SceneGraph", typeof(TextAsset)) as TextAsset;
                if (txt == null)
                {
                    Debug.LogError("SceneGraph.txt is not exist");
                    return null;
                }

                try
                {
                    graph = JsonReader.Deserialize<SceneGraph>(txt.text);
                    return graph;
                }
                catch (JsonDeserializationException e)
                {
                    int line, col;

                    e.GetLineAndColumn(txt.text, out line, out col);

                    Debug.LogError("SceneGraph JsonDeserializationException : " + e.Message + " on Line:" + line + "  Col:" + col);
                    return graph;
                }
            }
        }
    }


}
