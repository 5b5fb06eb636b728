// Stand-in for the Unity engine: assets, the sprite renderer and the serialization attribute.
using System;
using System.IO;

namespace UnityEngine {
    public class TextAsset : Object {
        public string text { get; private set; }

        public TextAsset(string text) {
            this.text = text;
        }
    }

    public static class Resources {
        /// <summary>
        /// Finds Resources/&lt;path&gt;.png beside the program and returns an asset holding a T;
        /// an unknown path gives null.
        /// </summary>
        public static T Load<T>(string path) where T : Component, new() {
            if (!File.Exists(Path.Combine(AppContext.BaseDirectory, "Resources", path + ".png"))) {
                return null;
            }
            return Engine.ToAsset(new GameObject(Path.GetFileName(path)).AddComponent<T>());
        }
    }

    public class SpriteRenderer : Component {
        public Color color { get; set; } = new Color(1f, 1f, 1f, 1f);
    }

    /// <summary>
    /// Marks a field the scene fills; no target restriction, as the scripts put it on an enum too.
    /// </summary>
    public class SerializeField : Attribute {
    }
}
