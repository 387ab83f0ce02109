/*
 * Tracks one scenario run: game clock, finish time, phase, speed, pause flag, ads left, level and
 * a running id counter. It is either built new, or rebuilt from a SaveGameProfile whose string
 * fields are parsed one by one, so a malformed field makes its Parse call throw. OnTimer feeds
 * timer.interval into AddGameTime. AddGameTime checks the finish time, saves periodically, and
 * then the home scene's time view is refreshed.
 */
using UnityEngine;

public class GameModel:ModelBase
{
	public int leftAds;
	/// <summary>
	/// The scenario identifier.
	/// </summary>
	public uint scenarioId;
	private float _gameTime;
	/// <summary>
	/// The start days.
	/// </summary>
	public int startDays;
	/// <summary>
	/// The end days.
	/// </summary>
	public int endDays;

	public float gameFinishTime;

	private int _phase;

    private float _timeSpeed;

    private bool _isPaused;

	private long _uidIndex;

	private int _level;

	private Timer timer;
	public GameModel(uint id, int level)
	{
		_gameTime = 0;
		_isPaused = true;
		_uidIndex = 0;
		_timeSpeed = 1;
		_level = level;
		_phase = 1;
		scenarioId = id;
		// GetFinishTime reads the scenario template from DBMgr, so scenario data must be loaded
		// before this constructor runs.
		GetFinishTime ();
		// A new game starts with 3 ads.
		leftAds = 3;
		timer = new Timer (OnTimer, 0.1f);
	}

	public GameModel(SaveGameProfile data)
	{
		scenarioId = uint.Parse (data.scenarioId);
		level = int.Parse (data.level);
		gameTime = float.Parse (data.gameTime);
		GetFinishTime ();
		// The saved finish time replaces the computed one; GetFinishTime still fills startDays and
		// endDays.
		gameFinishTime = float.Parse (data.gameFinishTime);
		phase = int.Parse (data.gamePhase);
		timeSpeed = float.Parse (data.timeSpeed);
		isPaused = bool.Parse (data.isPaused);
		uidIndex = long.Parse (data.uidIndex);
		// A loaded game always starts paused, whatever flag was saved.
		isPaused = true;
		timer = new Timer (OnTimer, 0.1f);
		leftAds = int.Parse (data.leftAds);
	}

	public float gameTime
	{
		get {
			return _gameTime;
		}
		set {
			_gameTime = value;
		}
	}

	public int phase
	{
		get {
			return _phase;
		}
		set {
			_phase = value;
		}
	}

	public void AddGameTime(float time)
	{
		_gameTime += time;
		// The lose panel is shown on each call made at or past the finish time.
		if (_gameTime >= gameFinishTime)
		{
			PanelMgr.Instance.ShowPanel(PanelType.PanelLose);
		}
		// Uses the whole part of the time: 120.3 truncates to 120, a positive multiple of 60, so
		// data is saved.
		if ((int)gameTime > 0 && (int)gameTime % 60 == 0)
		{
			DBMgr.instance.SaveData ();
		}
	}

	public float timeSpeed
	{
		get {
			return _timeSpeed;
		}
		set {
			_timeSpeed = value;
		}
	}

	public void SetTimeSpeed(float speed)
	{
		_timeSpeed = speed;
	}

	public bool isPaused {
		get {
			return _isPaused;
		}
		set {
			_isPaused = value;
		}
	}

	public void PauseGame()
	{
		_isPaused = true;
	}

	public void RestoreGame()
	{
		_isPaused = false;
	}

	public long uidIndex {
		get {
			// Returns the current value, then increments it, so every read yields the next id.
			return _uidIndex ++;
		}
		set {
			_uidIndex = value;
		}
	}

	public int level {
		get {
			return _level;
		}
		set {
			_level = value;
		}
	}

	private void GetFinishTime()
	{
		int y0 = DBMgr.instance.mScenarioData.mScenarioTemplate.startDate [0];
		int m0 = DBMgr.instance.mScenarioData.mScenarioTemplate.startDate [1];
		int d0 = DBMgr.instance.mScenarioData.mScenarioTemplate.startDate [2];

		int y1 = DBMgr.instance.mScenarioData.mScenarioTemplate.endDate[0];
		int m1 = DBMgr.instance.mScenarioData.mScenarioTemplate.endDate[1];
		int d1 = DBMgr.instance.mScenarioData.mScenarioTemplate.endDate[2];
		// Uses 365-day years with no leap days: a start of 2000-03-01 gives 2000*365+59+1, an end
		// of 2000-04-01 gives 2000*365+90+1, so the finish time is 31.
		startDays = y0 * 365 + GetDaysOnMonth (m0) + d0;
		endDays = y1 * 365 + GetDaysOnMonth (m1) + d1;
		gameFinishTime = endDays - startDays;
	}

	/// <summary>
	/// Gets the days on month.
	/// </summary>
	/// <returns>The days on month.</returns>
	/// <param name="month">Month.</param>
	public int GetDaysOnMonth(int month)
	{
		// Returns the days before the month in a non-leap year; months outside 1 to 12 give 0,
		// like January.
		int ret;
		switch (month)
		{
		case 1:
			ret = 0;
			break;
		case 2:
			ret = 31;
			break;
		case 3:
			ret = 59;
			break;
		case 4:
			ret = 90;
			break;
		case 5:
			ret = 120;
			break;
		case 6:
			ret = 151;
			break;
		case 7:
			ret = 181;
			break;
		case 8:
			ret = 212;
			break;
		case 9:
			ret = 243;
			break;
		case 10:
			ret = 273;
			break;
		case 11:
			ret = 304;
			break;
		case 12:
			ret = 334;
			break;
		default:
			ret = 0;
			break;
		}
		return ret;
	}

	public void OnDestroyCountry()
	{
		// Each destroyed country advances the phase by one.
		phase += 1;
	}

	public void OnTimer()
	{
		AddGameTime (timer.interval);
		SceneHome.instance.UpdateTimeView (gameTime);
	}

	public void OnFinishGame()
	{

	}
}
