/*
 * Drives the pause menu's recording controls from the record manager. Only the panel that matches
 * whether recording is available stays active. One of the start and stop buttons shows, matching
 * the current recording state. Record swaps the two buttons and starts or stops recording.
 */
using UnityEngine;

public class CanvasPauseMenuRecord : MonoBehaviour {

	public GameObject withRecord;
	public GameObject noRecord;
	public GameObject buttonStartRec;
	public GameObject buttonStopRec;

	void Start () {
		if (Singleton<GameLogic>.Instance.recordManager.isAvailable == true)
		{
			noRecord.SetActive(false);
		}
		else
		{
			withRecord.SetActive(false);
		}
		// The start and stop buttons always take opposite states, so only one of them shows at a
		// time.
		buttonStopRec.SetActive(Singleton<GameLogic>.Instance.recordManager.isRecording);
		buttonStartRec.SetActive(!Singleton<GameLogic>.Instance.recordManager.isRecording);
	}

	public void Record(bool start)
	{
		buttonStartRec.SetActive(!start);
		buttonStopRec.SetActive(start);
		if (start == true)
		{
			Singleton<GameLogic>.Instance.recordManager.StartRecording();
		}
		else
		{
			Singleton<GameLogic>.Instance.recordManager.StopRecording();
		}
	}

	public void SetRecordWithMic(bool b)
	{
		Singleton<GameLogic>.Instance.recordManager.recordWithMic = b;
	}
}
