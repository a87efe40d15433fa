/*
 * Holds the ordered layer entries whose offsets ZOffsetManager sums.
 */
using UnityEngine;

public class ZOrderDescriptor : MonoBehaviour
{
	public ZOrderEntry[] zOffsets;
}
