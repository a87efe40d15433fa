/// <summary>
/// Declares OnInitLevel, which takes a level index, and OnStartLevel.
/// </summary>
internal interface ILevelManager
{
	void OnInitLevel(int levelIndex);
	void OnStartLevel();
}
