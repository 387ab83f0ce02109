/*
 * Models a timed effect on a country, created from a skill, restored from a saved profile, or
 * created from a history event. Every constructor subscribes the country's OnReceiveData to this
 * buff's ValueUpdateEvent and starts a one-second Timer. Skill buffs spread their damage over the
 * duration as per-second stability damage and add attention. History buffs apply their feature
 * results to the country. OnTimer checks each tick whether the end time or end phase is reached,
 * then OnFinish reverses the effect and removes the buff from country.buffs. OnDestroy dispatches
 * Event_Buff_End and releases the subscription, map effect, timer and country reference.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class BuffModel : ModelBase {
	
	public bool isDestroying;

	private CountryModel _country;
	private int _buffType;
	private float[] _args;

	private Timer timer;

	/// <summary>
	/// Set by ShowMapEffect and destroyed in OnDestroy.
	/// </summary>
	public GameObject effectMapElement;

	private float _finishTime;                    //历史带来的时间限制
	private float _finishPhase;                     //历史带来的时间限制
	private string _spyDesc;                    //间谍事件
	private string _spyIcon;                    //间谍事件图标
	private List<uint> _featureList;          //buff列表

	public BuffModel(CountryModel country ,SkillModel skillData){
		ValueUpdateEvent += country.OnReceiveData;
		_country = country;
		_buffType = (int)BuffType.Skill;
		_finishTime = GameMgr.instance.gameData.gameTime + skillData.templateData.duration;
		_featureList = new List<uint> ();
		_args = new float[2];
		// Total damage becomes a per-second rate, e.g. 100 damage over a duration of 10 gives 10,
		// and OnFinish subtracts this same value.
		_args [0] = country.GetFinalDamage (skillData);
		_args [0] = _args [0] / skillData.templateData.duration;
		country.AddStabilityDamage (_args[0],0);
		_args [1] = skillData.templateData.skillAttention;
		country.AddAttention (_args[1]);
		spyDesc = string.Empty;
		spyIcon = string.Empty;
		timer = new Timer (OnTimer, GlobalDefine.TIMER_INTERVAL_1S);
		DispatchValueUpdateEvent (EventMessage.Event_Buff_Start);
	}

	/// <summary>
	/// Restores the saved values only; it does not call AddStabilityDamage or AddFeatureResult and
	/// dispatches no start event.
	/// </summary>
	public BuffModel(CountryModel country, SaveBuffProfile profile) {
		ValueUpdateEvent += country.OnReceiveData;
		_country = country;
		_buffType = Int32.Parse(profile.buffType);
		_finishTime = Single.Parse(profile.finishTime);
		_featureList = new List<uint> ();
		foreach (string feature in profile.featureList) {
			_featureList.Add (uint.Parse(feature));
		}
		_args = new float[2];
		_args[0] = Single.Parse(profile.args[0]);
		_args[1] = Single.Parse(profile.args[1]);
		spyDesc = profile.spyDesc;
		spyIcon = profile.spyIcon;
		timer = new Timer (OnTimer, GlobalDefine.TIMER_INTERVAL_1S);
	}

	public BuffModel(CountryModel country ,HistoryTemplate historyData){
		ValueUpdateEvent += country.OnReceiveData;
		_country = country;
		_buffType = (int)BuffType.History;
		_args = new float[2];
		// Durations below 10000 are in game-time units; from 10000 up they count phases, e.g.
		// 10002 at phase 5 gives finishPhase 7 with finishTime -1.
		if (historyData.duration < 10000) {
			_finishTime = GameMgr.instance.gameData.gameTime + historyData.duration;
			_finishPhase = -1;
		} else {
			_finishTime = -1;
			_finishPhase = historyData.duration - 10000 + GameMgr.instance.gameData.phase;
		}
		_featureList = new List<uint> ();
		foreach (uint feature in historyData.featureIdList) {
			_featureList.Add (feature);
			// Logs the country and feature id before the lookup on the next line.
			if (!DBMgr.instance.mScenarioData.mFeatureTemplates.ContainsKey(feature)) {
				Log.Error("county "+country.templateData.typeId + "  feature " + feature);
			}
			country.AddFeatureResult (DBMgr.instance.mScenarioData.mFeatureTemplates[feature]);
		}
		spyDesc = historyData.spyDesc;
		spyIcon = historyData.icon;
		timer = new Timer (OnTimer, GlobalDefine.TIMER_INTERVAL_1S);
		DispatchValueUpdateEvent (EventMessage.Event_Buff_Start);
		// The spy event is sent only when the description is non-empty, not "0", and the history
		// entry's hint flag is set.
		if (spyDesc != string.Empty && spyDesc!="0" && historyData.hint) {
			DispatchValueUpdateEvent (EventMessage.Event_Add_Spy);
		}
	}

	public CountryModel country {
		get{
			return _country;
		}
	}

	public int buffType{
		get {
			return _buffType;
		}
	}

	public float[] args{
		get	{
			return _args;
		}
	}

	public float finishTime {
		get {
			return _finishTime;
		}
	}

	public float finishPhase {
		get {
			return _finishPhase;
		}
	}

	public string spyDesc{
		get{
			return _spyDesc;
		}
		set {
			_spyDesc = value;
		}
	}

	public string spyIcon{
		get{
			return _spyIcon;
		}
		set {
			_spyIcon = value;
		}
	}

	public List<uint> featureList{
		get {
			return _featureList;
		}
	}

	public void ShowUIEffect(string uiEffect, string sound){

	}

	public void ShowMapEffect(string effect){
		if (country == null) {
			return;
		}
		// An effect name of "0" means no map effect is created.
		if (!country.isDestroyed && effect != "0") {
			effectMapElement = MapMgr.instance.CreateEffectMapElement (country.typeId,effect);
		}
	}

	/// <summary>
	/// Time-based buffs end one tick early, e.g. a finishTime of 50 ends once gameTime reaches 49.
	/// A finishTime of -1 switches the check to phase.
	/// </summary>
	public void OnTimer() {
		if ((finishTime > 0   && GameMgr.instance.gameData.gameTime >= finishTime - 1)
			|| (finishTime == -1 && GameMgr.instance.gameData.phase >= finishPhase)){
			OnFinish ();
		}
	}

	public void OnFinish() {
		isDestroying = true;
		// Skill buffs undo the per-second stability damage; every other type subtracts the feature
		// results it added.
		if (buffType == (int)BuffType.Skill) {
			country.SubStabilityDamage(_args[0],0);
		} else {
			foreach(uint feature in featureList){
				country.SubFeatureResult (DBMgr.instance.mScenarioData.mFeatureTemplates[feature]);
			}
		}
		country.buffs.Remove (this);
		OnDestroy ();
	}


	public void OnDestroy(){
		DispatchValueUpdateEvent (EventMessage.Event_Buff_End);
		// This must run before _country is set to null below, because it reads country.
		ValueUpdateEvent -= country.OnReceiveData;
		MonoBehaviour.Destroy (effectMapElement);
		timer.Destroy ();
		_country = null;
		if ( _featureList != null) {
			_featureList.Clear ();
			_featureList = null;
		}
	}

}
