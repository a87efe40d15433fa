/// <summary>
/// Five scene kinds: None, Title, Map, Outro and Level.
/// </summary>
public enum SceneType
{
	None,
	Title,
	Map,
	Outro,
	Level
}
