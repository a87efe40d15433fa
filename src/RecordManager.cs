using ScreenRecording;

/// <summary>
/// Screen recording from the options and pause menus, over the device's recording service.
/// A plain object made by GameLogic, so the recording state lives as long as the game.
/// </summary>
public class RecordManager
{
    public bool recordWithMic;

    ScreenRecorder recorder = new ScreenRecorder();

    public bool isAvailable { get { return recorder.IsAvailable; } }

    public bool isRecording { get { return recorder.IsRecording; } }

    public void StartRecording()
    {
        recorder.StartRecording(recordWithMic);
    }

    public void StopRecording()
    {
        recorder.StopRecording();
    }
}
