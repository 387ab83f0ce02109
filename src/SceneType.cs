/// <summary>
/// Scene ids numbered 0 to 10 with no gaps, starting with SceneLogin.
/// </summary>
public enum SceneType
{
	SceneLogin = 0,
	SceneHome = 1,
	SceneCity = 2,
	SceneGeneral = 3,
	SceneTrade = 4,
	SceneDiplomatic = 5,
	SceneTechnology = 6,
	SceneOverView = 7,
	SceneShop = 8,
	SceneBattle = 9,
	SceneOpening = 10
}
