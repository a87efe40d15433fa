/// <summary>
/// Three binocular options: HasBinoculars, NoBinoculars and BinocularsTutorial.
/// </summary>
public enum BinocularsOptions
{
	HasBinoculars,
	NoBinoculars,
	BinocularsTutorial
}
