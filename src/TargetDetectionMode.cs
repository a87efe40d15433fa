/// <summary>
/// Four target detection modes: ONE_ROW, THREE_ROWS, BOARD and FIXED.
/// </summary>
public enum TargetDetectionMode
{
	ONE_ROW,
	THREE_ROWS,
	BOARD,
	FIXED
}
