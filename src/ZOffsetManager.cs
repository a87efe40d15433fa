/*
 * Returns a layer's z offset as the sum of offsets of the entries before it; OnInitGame must run
 * first to create the descriptor copy.
 */
using UnityEngine;

public class ZOffsetManager : MonoBehaviour, IGameManager {

	private ZOrderDescriptor descriptor;

	public float GetLayerOffset(string layerName)
	{
		var accumulatedOffset = 0f;

		// Example: entries A=2, B=3, C=1 give C 5; unknown names give 0.
		for (int i = 0; i < this.descriptor.zOffsets.Length; i++)
		{
			if (this.descriptor.zOffsets[i].layerName == layerName)
			{
				return accumulatedOffset;
			}
			accumulatedOffset += this.descriptor.zOffsets[i].offset;   
		}

		return 0f;
	}

	public void OnInitGame()
	{
		descriptor = Instantiate(GameLogic.Instance.zOrderDescriptor);
		descriptor.transform.SetParent(transform, false);
	}

	
}
