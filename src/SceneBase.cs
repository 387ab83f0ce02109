/// <summary>
/// Empty base that lets SceneMgr hold any scene as one type.
/// </summary>
public class SceneBase : UIBase
{
}
