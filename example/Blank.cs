using System.Reflection;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// Blank placeholders for the art and sound a scene would hold: named, empty (nothing is drawn or heard).
    /// </summary>
    public static class Blank
    {
        public static AudioClip Clip(string name, float seconds = 0.5f) => AudioClip.Create(name, (int)(seconds * 44100), 1, 44100, false);

        public static Texture2D Texture(string name) => new Texture2D(4, 4) { name = name };

        public static Sprite Sprite(string name)
        {
            Sprite s = UnityEngine.Sprite.Create(Texture(name), new Rect(0, 0, 4, 4), new Vector2(0.5f, 0.5f));
            s.name = name;
            return s;
        }

        public static Material Material(string name) => new Material(Shader.Find("Sprites/Default")) { name = name };

        /// <summary>Gives every unset AudioClip field of a sound group a blank clip named after the field.</summary>
        public static void Clips(object group)
        {
            foreach (FieldInfo f in group.GetType().GetFields())
                if (f.FieldType == typeof(AudioClip) && f.GetValue(group) == null)
                    f.SetValue(group, Clip(f.Name));
        }
    }
}
