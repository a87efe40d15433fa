// Stand-in for the device's screen-recording service (not available here): it only keeps the start/stop state.
namespace ScreenRecording
{
    /// <summary>
    /// Always available; StartRecording and StopRecording just switch IsRecording.
    /// </summary>
    public class ScreenRecorder
    {
        public bool IsAvailable { get { return true; } }
        public bool IsRecording { get; private set; }
        public bool WithMicrophone { get; private set; }

        public void StartRecording(bool withMicrophone)
        {
            IsRecording = true;
            WithMicrophone = withMicrophone;
        }

        public void StopRecording()
        {
            IsRecording = false;
        }
    }
}
