/*
 * Keeps one current scene. SwitchScene destroys the old scene's GameObject, makes a new one named
 * after the type, adds the matching scene component and calls its Init. The instance lives on the
 * shared _Controller object.
 */
using UnityEngine;

/// <summary>
/// 场景管理器 切换时销毁当前场景
/// </summary>
public class SceneMgr : MonoBehaviour
{
    private static SceneMgr _instance;

    public static SceneMgr instance
    {
        get
        {
            if (_instance == null)
            {
                GameObject g = GameObject.Find("_Controller");
                if (g == null)
                {
                    g = new GameObject("_Controller");
                }
                _instance = g.AddComponent<SceneMgr>();
            }
            return _instance;
        }
    }

    public SceneBase mCurrentScene;

    public void SwitchScene(SceneType type)
    {
        if (mCurrentScene != null)
        {
            // Unity defers Destroy to the end of the frame, so the old scene still exists while
            // the new scene's Init runs.
            Destroy(mCurrentScene.gameObject);
        }
        GameObject go = new GameObject(type.ToString());
        switch (type)
        {
            case SceneType.SceneLogin:
                mCurrentScene = go.AddComponent<SceneLogin>();
                break;
            case SceneType.SceneHome:
                mCurrentScene = go.AddComponent<SceneHome>();
                break;
        }
        mCurrentScene.Init();
    }
}
