/// <summary>
/// Declares paired Pause and Resume methods for pausable objects.
/// </summary>
internal interface IPausable
{
	void Pause();
	void Resume();
}
