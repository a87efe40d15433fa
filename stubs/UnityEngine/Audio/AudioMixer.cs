// Stand-in for UnityEngine.Audio.AudioMixer and AudioMixerGroup (engine not available here): named
// groups and exposed float parameters, nothing is mixed.
using System.Collections.Generic;

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        [SerializeField] List<AudioMixerGroup> groups = new List<AudioMixerGroup>();
        readonly Dictionary<string, float> exposed = new Dictionary<string, float>();

        public AudioMixer() { }
        /// <summary>Stand-in's own constructor for the host: a mixer with groups at these paths
        /// (e.g. "Master", "Master/Music", "Master/SFX").</summary>
        public AudioMixer(string name, params string[] groupPaths)
        {
            this.name = name;
            foreach (var p in groupPaths) groups.Add(new AudioMixerGroup(this, p));
        }

        /// <summary>Groups whose path contains subPath (case-insensitive).</summary>
        public AudioMixerGroup[] FindMatchingGroups(string subPath)
        {
            return groups.FindAll(g => g.path.IndexOf(subPath, System.StringComparison.OrdinalIgnoreCase) >= 0).ToArray();
        }

        /// <summary>Sets an exposed parameter (the stand-in exposes any name on first set).</summary>
        public bool SetFloat(string name, float value) { exposed[name] = value; return true; }
        public bool GetFloat(string name, out float value) => exposed.TryGetValue(name, out value);
    }

    public class AudioMixerGroup : Object
    {
        [SerializeField] AudioMixer mixer;
        internal readonly string path;
        public AudioMixerGroup() { }
        internal AudioMixerGroup(AudioMixer mixer, string path)
        {
            this.mixer = mixer; this.path = path;
            name = path.Substring(path.LastIndexOf('/') + 1);
        }
    }
}
