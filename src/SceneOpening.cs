/*
 * Opening scene that loads "Demo4" on the first touch release or when Complete or OnDisbale is
 * called.
 */
using UnityEngine;

public class SceneOpening : MonoBehaviour {
	void OnEnable(){
		EasyTouch.On_TouchUp +=On_TouchUp;
	}
	void OnDisable(){
		EasyTouch.On_TouchUp -=On_TouchUp;
	}
	public void OnDisbale(){
		Log.Debug("enable opening");
		Application.LoadLevel ("Demo4");
	}
	public void Complete(){
		Log.Debug("enable opening");
		Application.LoadLevel ("Demo4");
	}

	void OnOpeningFinish(){
		SceneMgr.instance.SwitchScene (SceneType.SceneLogin);
	}

	void On_TouchUp(Gesture gesture){
		// Unsubscribes first, so only the first touch starts a load.
		EasyTouch.On_TouchUp -=On_TouchUp;
		Log.Debug("skip opening");
		Application.LoadLevel ("Demo4");
	}
}
