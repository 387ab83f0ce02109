/*
 * Shows an achievement's icon and name, then after a real-time delay hands itself back to the
 * victory panel.
 */
using UnityEngine;

public class AchievementElement : MonoBehaviour {

	public Timer timer;
	public AchievementModel achieveData;

    public void Init(AchievementModel achieve, float duration)
	{
		achieveData = achieve;
		// Real-time mode ignores pause and game speed.
		timer = new Timer (OnTimer,duration,true);
		transform.Find ("Icon").GetComponent<UISprite> ().spriteName = achieve.templateData.icon;
		transform.Find ("Name").GetComponent<UILabel> ().text = achieve.templateData.name;
	}

	public void OnTimer()
	{
		timer.Destroy ();
		PanelVictory.instance.FinishAchieve (this);
		Destroy (this);
	}	
}
