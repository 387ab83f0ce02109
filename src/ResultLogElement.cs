/*
 * Shows text on a UI label, tweens it up 30 local units per move, and hands OnTimer, which
 * destroys the object, to a Timer.
 */
using UnityEngine;
using DG.Tweening;
public class ResultLogElement : MonoBehaviour {
	private Timer timer;
	private float moveTime;
	public void Init(string content, float time)
	{
		// MoveUp reuses this duration, so Init must run first.
		moveTime = time;
		transform.GetComponent<UILabel>().text = content;
		transform.DOLocalMoveY(transform.localPosition.y + 30, moveTime).OnComplete(CheckComplete);
		timer = new Timer(OnTimer, 3);
	}
	public void OnTimer()
	{
		Destroy(gameObject);
	}
	private void CheckComplete()
	{
		if (transform.localPosition.y >= -50)
		{
			
		}
	}

	public void MoveUp()
	{
		// Once local y reaches -50, further MoveUp calls do nothing.
		if (transform.localPosition.y >= -50)
		{
			return;
		}
		transform.DOLocalMoveY(transform.localPosition.y + 30, moveTime).OnComplete(CheckComplete);
	}

	public void Destroy()
	{
		
	}

	public void OnDestroy()
	{
		timer.Destroy();
	}
}
