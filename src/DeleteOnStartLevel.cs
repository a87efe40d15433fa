/*
 * Destroys this object when the level starts. It unsubscribes on destroy so the GameLogic event
 * keeps no handler for a dead object.
 */
using UnityEngine;

public class DeleteOnStartLevel : MonoBehaviour
{
	private void Start()
	{
		Singleton<GameLogic>.Instance.onLevelStartedEvent += OnLevelStarted;
	}

	private void OnLevelStarted()
	{
		Destroy(gameObject);
	}

	private void OnDestroy()
	{
		if (Singleton<GameLogic>.Instance != null)
		{
			Singleton<GameLogic>.Instance.onLevelStartedEvent -= OnLevelStarted;
		}
	}
}
