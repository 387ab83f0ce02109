/*
 * Registers with GameMgr on construction and unregisters in Destroy; each Update adds frame time
 * and fires the callback per elapsed interval. Non-real-time timers skip while paused and scale by
 * game speed.
 */
using UnityEngine;

public class Timer {
	public delegate void OnTimerEvent();
	
	private float _time;
	private float _interval;

	public bool isRealTime;

	public OnTimerEvent OnTimer;

	public Timer(OnTimerEvent timer, float intervalTime){
		_interval = intervalTime;
		_time = 0;

		isRealTime = false;

		OnTimer += timer;

		GameMgr.instance.AddTimer(this);
	}

	public Timer(OnTimerEvent timer, float intervalTime, bool isRealTime){
		_interval = intervalTime;
		_time = 0;

        this.isRealTime = isRealTime;

		OnTimer += timer;

		GameMgr.instance.AddTimer(this);
	}

	public float time{
		get{
			return _time;
		}
	}

	public float interval{
		get{
			return _interval;
		}
	}

	public void Update(){
		if(isRealTime){
			_time += Time.deltaTime;
		}else{
            if (GameMgr.instance.gameData.isPaused)
            {
                return;
            }
            _time += Time.deltaTime * GameMgr.instance.gameData.timeSpeed;
        }

		// Looping keeps the remainder after a long frame, e.g. interval 1 and time 2.5 fires
		// twice, leaving 0.5.
		while(_time >= _interval){
            _time -= _interval;
			if(OnTimer != null){
				OnTimer();
			}
		}
	}

	public void Destroy(){
		GameMgr.instance.RemoveTimer(this);
		OnTimer = null;
	}
}
