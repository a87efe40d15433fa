// Stand-in for UnityEngine.AudioClip (engine not available here): a name and a length, no samples.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        [SerializeField] float clipLength;
        public float length => clipLength;

        /// <summary>A blank clip of lengthSamples / frequency seconds, e.g. Create("shot", 44100, 1, 44100, false) lasts 1 s.</summary>
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, clipLength = frequency > 0 ? (float)lengthSamples / frequency : 0f };
        }
    }
}
