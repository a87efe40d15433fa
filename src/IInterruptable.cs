/// <summary>
/// Declares a single Interrupt method for interruptable objects.
/// </summary>
internal interface IInterruptable
{
	void Interrupt();
}
