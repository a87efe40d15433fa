/// <summary>
/// Declares a read-only integer Worth for coffee objects.
/// </summary>
public interface ICoffee
{
	int Worth { get; }
}
