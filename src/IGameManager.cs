/// <summary>
/// Declares OnInitGame, an initialization hook for game managers.
/// </summary>
internal interface IGameManager
{
	void OnInitGame();
}
