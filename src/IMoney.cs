/// <summary>
/// Declares a read-only integer Worth for money objects.
/// </summary>
public interface IMoney
{
	int Worth { get; }
}
