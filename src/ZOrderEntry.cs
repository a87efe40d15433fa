/// <summary>
/// Pairs a layer name with its z offset; array order sets accumulation.
/// </summary>
[System.Serializable]
public struct ZOrderEntry
{
	public string layerName;
	public float offset;
}
