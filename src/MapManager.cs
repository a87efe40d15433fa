/*
 * Sets up the level map. It shifts the map left when the last loaded level comes after A15 and
 * shows the stop-recording button only while recording. It also tracks objects still playing a
 * reveal, so clicks can be held off until none remain.
 */
using UnityEngine;
using System.Collections.Generic;

using CodeStage.AntiCheat.ObscuredTypes;
using ObscuredString = CodeStage.AntiCheat.ObscuredTypes.ObscuredString;
using ObscuredInt = CodeStage.AntiCheat.ObscuredTypes.ObscuredInt;
using ObscuredFloat = CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat;


public class MapManager : MonoBehaviour {

	public GameObject buttonStopRec;

	void Start ()
	{
		LevelIDs lastLevel = (LevelIDs)Singleton<GameLogic>.Instance.profileManager.GetInteger("LastLoadedLevel");
		// Compares enum underlying values, so the result depends on the order of LevelIDs members.
		if (lastLevel > LevelIDs.A15)
		{
			RectTransform rt = GameObject.Find("Map").GetComponent<RectTransform>();
			Vector2 pos = rt.anchoredPosition;
			pos.x = -212.0f;
			rt.anchoredPosition = pos;
		}
		buttonStopRec.SetActive(Singleton<GameLogic>.Instance.recordManager.isRecording);
	}

	private List<GameObject> inAnimation = new List<GameObject>();
    /// <summary>
    /// Duplicates are not checked, and List.Remove takes out one occurrence, so an object added
    /// twice keeps IsAnimating true until it is removed twice.
    /// </summary>
    public void AddAnimatedObject(GameObject go)
    {
        inAnimation.Add(go);
    }

    public void RemoveAnimatedObject(GameObject go)
    {
        inAnimation.Remove(go);
    }

    public bool IsAnimating
    {
        get { return inAnimation.Count > 0; }
    }

	public void StopRecording(){
		buttonStopRec.SetActive(false);
		Singleton<GameLogic>.Instance.recordManager.StopRecording();
	}
}
