/// <summary>
/// Four stage advance modes: TouchInput, Immediate, TweenBased and Duration.
/// </summary>
public enum StageAdvanceType
{
	TouchInput,
	Immediate,
	TweenBased,
	Duration
}
