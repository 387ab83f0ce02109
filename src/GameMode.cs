/// <summary>
/// Build modes numbered from debug test at 0 to release at 2.
/// </summary>
public enum GameMode
{
	DEBUG_TEST = 0,
	RELEASE_TEST = 1,
	RELEASE = 2
}
