/// <summary>
/// Declares OnBackKeyPressed for objects that react to the back key.
/// </summary>
public interface IBackKeyListener
{
	void OnBackKeyPressed();
}
